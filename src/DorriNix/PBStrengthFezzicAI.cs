/*
 * Drives Fezzik's side of the fight as a coroutine on the controller. It runs either one scripted
 * tutorial step or the endless attack loop. StartAI picks the routine and StopAI cancels it.
 * PBStrengthInput stops the AI while a player move plays out and starts it again afterwards, so
 * each StartAI begins a fresh routine. The attack loop pulls actions from the current difficulty
 * level held by PBStrengthGameLogic, and this class keeps the per-round counters that speed up
 * punches. Tutorial progress lives in TutorialStateCount, which the tutorial routine and
 * TryShowFezzikTapTutorial share.
 */
using UnityEngine;
using System.Collections;
using Rentavel;
using System.Collections.Generic;

namespace DorriNix {

    public class PBStrengthFezzicAI {
        /// <summary>
        /// Tutorial states 0 to 2 are swipe steps run by FezzikTutorialAction, and state 3 is the
        /// tap step shown by TryShowFezzikTapTutorial. At 4 the tutorial is done.
        /// </summary>
        private const int NUM_TUTORIAL_STATES = 4;

        // Runs the ai
        private GBCoroutine Runner;

        // Cached references
        private PBStrengthGameController Controller;
        private PBStrengthFezzik Fezzik;
        private PBStrengthWestley Westley;

        // Track what happened so the ai is consistent
        private int TutorialStateCount;
        /// <summary>
        /// Counts openings given this round. Once it reaches the level's
        /// AttackOpeningsBeforeRampingUpDifficulty, punch reaction times start shrinking.
        /// </summary>
        private int AttackOpeningsGiven;
        /// <summary>
        /// Number of speed-up steps already applied this round; each ramped punch uses the current
        /// value and then adds one.
        /// </summary>
        private int PunchSpeedIncrease;

        public PBStrengthFezzicAI(PBStrengthGameController controller) {
            Controller = controller;
            Fezzik = Controller.Fezzik;
            Westley = Controller.Westley;
        }

        /// <summary>
        /// Only a new game rewinds the tutorial; new rounds keep its progress.
        /// </summary>
        public void ResetAIForNewGame() {
            TutorialStateCount = 0;
            ResetAIForNewRound();
        }

        public void ResetAIForNewRound() { 
            AttackOpeningsGiven = 0;
            PunchSpeedIncrease = 0;
        }

        public void StartAI() {
            // Stopping first keeps a single AI coroutine running even if StartAI is called twice
            // in a row.
            StopAI();

            // The tutorial runs only on the first game started, with instructions enabled, and
            // only until all four states are used.
            if (TutorialStateCount < NUM_TUTORIAL_STATES && 
                PBSaveData.Instance.Globals.ShowInstructions.Value && 
                GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.GameStartCount == 1) {
            
                // A tutorial routine runs one step and stops, so the next step comes only when
                // input calls StartAI again after the player's swipe.
                Runner = new GBCoroutine(FezzikTutorialAction);  
            }
            else {
                Runner = new GBCoroutine(FezzicAction);
            }
            Controller.StartCoroutine(Runner, GBCoroutineStartCycle.Update);
        }

        public void StopAI() {
            if (Runner != null) {
                Runner.Stop();
                Runner = null;    
            }
        }


        // Tries to show the fezzik tap tutorial, returns whether the tutorial was shown
        public bool TryShowFezzikTapTutorial() {
            // Input calls this once Fezzik starts struggling. Consuming state 3 here moves the
            // count to 4, so later StartAI calls go to the normal loop. Clearing the direction
            // limit lets every swipe through again.
            if (TutorialStateCount == 3) {
                ++TutorialStateCount;
                Controller.GameInput.LimitInputDirectionForTutorial = PBStrengthInput.PBStrengthSwipeDir.NONE;
                Controller.Tutorial.ShowTap();
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Before the ramp threshold the time is a plain draw from the level's range. After it,
        /// each call caps the draw at 0.5 s minus 0.05 s per earlier ramped call: the first gives
        /// min(0.5, draw), the second min(0.45, draw), the third min(0.4, draw).
        /// </summary>
        private float GetPunchReactionTime() {
            PBStrengthFezzikAIData settings = GBSingletonMonoBehaviour<PBStrengthGameLogic>.Instance.GetFezzikAIData();
            if (AttackOpeningsGiven >= settings.AttackOpeningsBeforeRampingUpDifficulty) {
                float increasePunchSpeedBy = PunchSpeedIncrease++ * 0.05f;
                float punchTimeMin = 0.5f - increasePunchSpeedBy;
                float realPunchReactionTime = settings.PunchReactionTime.Random();

                return Mathf.Min(punchTimeMin, realPunchReactionTime);
            }
            
            return settings.PunchReactionTime.Random();
        }
        
        /// <summary>
        /// Loops for normal play until StopAI, which input calls whenever it handles a swipe.
        /// </summary>
        private IEnumerator FezzicAction() {
            Controller.GameInput.LimitInputDirectionForTutorial = PBStrengthInput.PBStrengthSwipeDir.NONE;

            while (true) {

                // Each loop presents a new action to the player, or resumes
                // the avoid/attack window after some fail state.
                // Wait for a westly action to complete before trying to start a new one.
                // without this, it is possible that fezzik may switch arms during westly punches
                yield return new GBCoroutine(Westley.WaitForWestlyGetPunchedComplete);

                // Settings are fetched on every pass so a level change between rounds is picked
                // up; the action queue belongs to that level object.
                PBStrengthFezzikAIData settings = GBSingletonMonoBehaviour<PBStrengthGameLogic>.Instance.GetFezzikAIData();
                PBStrengthFezzikAction nextAction = settings.PopNextAction();
                if (nextAction != PBStrengthFezzikAction.Rage_Punch) {
                    
                    // Don't ponder before signaling an opening when the chance has rolled.
                    int diceRoll = new GBRange(1f, 100f).RandomInt();
                    // With a chance of 50, rolls of 50 or less skip pondering before an opening.
                    // Single punches always ponder.
                    if (nextAction == PBStrengthFezzikAction.Give_Opening && 
                        diceRoll <= settings.NoPonderTimeBeforeGiveOpeningChance) {
                        
                    }
                    else {
                        // Don't ponder at all for rage punch                    
                        yield return new GBWaitForSeconds(settings.PonderTime.Random());
                    }
                }

                // An opening counts toward the ramp-up and holds both arms up for the player to
                // attack. If nothing interrupts the routine, it then becomes a punch from a random
                // side.
                if (nextAction == PBStrengthFezzikAction.Give_Opening) {
                    AttackOpeningsGiven++;
                    Fezzik.PlayBothArmsUp();
                    yield return new GBWaitForSeconds(settings.OpenForAttackReactionTime.Random());
                    Fezzik.RaiseRandomHand();
                    yield return GBYieldInstructions.ContinueUpdate; // Let fezzik get in position
                    yield return Fezzik.PlayPunch(Controller);
                }
                else if (nextAction == PBStrengthFezzikAction.Single_Punch ||
                         nextAction == PBStrengthFezzikAction.Rage_Punch) {

                    // Raising the hand first shows the player which side to dodge before the
                    // reaction delay.
                    Fezzik.RaiseRandomHand();
                    yield return new GBWaitForSeconds(GetPunchReactionTime());
                    yield return Fezzik.PlayPunch(Controller);
                }   
            }
        }


        private IEnumerator FezzikTutorialAction() {
            float delay = 0.5f;
            // Post-increment: the step run matches the old value, and the count still advances
            // when no case matches, as with 3.
            switch (TutorialStateCount++) {
                case 0:
                    Controller.GameInput.LimitInputDirectionForTutorial = PBStrengthInput.PBStrengthSwipeDir.RIGHT;
                    yield return new GBWaitForSeconds(delay);
                    Controller.Tutorial.ShowSwipeRight();
                    Fezzik.RaiseLeftHand();
                    break;

                case 1:
                    Controller.GameInput.LimitInputDirectionForTutorial = PBStrengthInput.PBStrengthSwipeDir.LEFT;
                    yield return new GBWaitForSeconds(delay);
                    Controller.Tutorial.ShowSwipeLeft();
                    Fezzik.RaiseRightHand();
                    break;

                case 2:
                    Controller.GameInput.LimitInputDirectionForTutorial = PBStrengthInput.PBStrengthSwipeDir.UP;
                    yield return new GBWaitForSeconds(delay);
                    Controller.Tutorial.ShowSwipeUp();
                    Fezzik.PlayBothArmsUp();
                    break;   
            }

            // The routine ends after its single step instead of looping.
            yield return GBYieldInstructions.Stop;
        }
    }
}
