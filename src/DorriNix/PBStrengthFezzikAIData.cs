// PBStrengthFezzikAIData.cs

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rentavel;

using Random = UnityEngine.Random;

namespace DorriNix {

    // A single level of the fezzik AI
    public class PBStrengthFezzikAIData {
        // How long to wait before acting.  (Ponder Time)
        public GBRange PonderTime;

        // How long to wait after a punch presented before playing the punch.  (Punch Reaction Time)
        public GBRange PunchReactionTime;

        // How long to wait after an opening before reacting to players input (Open Reaction Time)
        public GBRange OpenForAttackReactionTime;

        // How many times to cycle between punching from a left or right side, and opening the mat (Punches before Raise Both)
        public GBIntSet AttacksBeforeGivingOpening;

        // Like AttacksBeforeBothUp, except it causes fezzik to through multiple punches in succession (Rages Before Raise Both)
        public GBIntSet RagesBeforeGivingOpening;

        // Number of times to punch during a rage (Punches in Rage)
        public GBRange RagePunchCount;
        
        // The chance that GiveOpening action will not use ponder time before access
        public int NoPonderTimeBeforeGiveOpeningChance;
        
        // The punch difficulty will increase after giving this many openings
        public int AttackOpeningsBeforeRampingUpDifficulty = 4;

        // The sequence of actions fezzik will take in the battle
        private Queue<PBStrengthFezzikAction> ActionSequence = new Queue<PBStrengthFezzikAction>();


        /// <summary>
        /// The queue is refilled first, so this never dequeues from an empty queue.
        /// </summary>
        public PBStrengthFezzikAction PopNextAction() {
            TryRefillActionSequence();
            return ActionSequence.Dequeue();   
        }

        // Removes the rage punches waiting at the front of the action sequence
        public void PopCurrentRagePunches() {
            // This lets a rage be cut short while the remaining single punches and the final
            // opening stay queued.
            while (ActionSequence.Count > 0 && ActionSequence.Peek() == PBStrengthFezzikAction.Rage_Punch) {
                ActionSequence.Dequeue();
            }
        }

        /// <summary>
        /// A refill happens only when the queue is empty, so one full cycle of punches ending with
        /// an opening is used up before a new one is built.
        /// </summary>
        private void TryRefillActionSequence() {
            if (ActionSequence.Count == 0) {
                // Create a list and add the required number of regular attacks/punches
                List<bool> pattern = new List<bool>();
                // Each count is one draw from its set. The same is true for the rages loop below.
                for (int i = 0, attacks = AttacksBeforeGivingOpening.Random(); i < attacks; ++i) {
                    pattern.Add(true);
                }

                // Add the required number of rages to the list
                for (int i = 0, rages = RagesBeforeGivingOpening.Random(); i < rages; ++i) {
                    pattern.Add(false);
                }

                // Create a random sequence using the items added to the list
                pattern.Shuffle();
                for (int i = 0; i < pattern.Count; ++i) {
                    if (pattern[i] == true) {
                        ActionSequence.Enqueue(PBStrengthFezzikAction.Single_Punch);
                    }
                    else {
                        // Each rage begins with a Single_Punch so it gets a ponder pause, and the
                        // extra punches that follow skip it. For example, a RagePunchCount of 3
                        // gives one Single_Punch plus two Rage_Punch entries. A count of 0 or 1
                        // adds no extra punches.
                        ActionSequence.Enqueue(PBStrengthFezzikAction.Single_Punch);

                        // The punch count is drawn once for each rage.
                        for (int j = 0, punches = RagePunchCount.RandomInt(); j < punches - 1; ++j) {
                            ActionSequence.Enqueue(PBStrengthFezzikAction.Rage_Punch);   
                        }                                
                    }
                }

                // Always end with a reveal
                ActionSequence.Enqueue(PBStrengthFezzikAction.Give_Opening);
            }
        }



    }
}
