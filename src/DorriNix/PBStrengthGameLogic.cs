/*
 * Per-game state for the strength game, kept as a scene singleton. It holds Fezzik's health, the
 * round count, stat counters feeding achievements, the queue of difficulty levels, the chest award
 * queue and the movie dialog countdown. StartGame resets all of it. StartNextRound advances the
 * round and, from round two on, drops the current level and refills the queue. GetFezzikAIData
 * exposes the head of that queue, which the AI reads before every action. Awards and coin values
 * are built lazily by GetAward.
 */
using UnityEngine;
using System.Collections;
using Rentavel;
using System.Collections.Generic;

using Random = UnityEngine.Random;

namespace DorriNix {
    public class PBStrengthGameLogic : GBSingletonMonoBehaviour<PBStrengthGameLogic> {
        public const int STARTING_HEARTS = 1;
        public const int FEZZIK_MAX_HP = 30;
        public const int AVOID_POINTS = 1;
        public const int CHOKE_POINTS = 1;
        public const int PEANUT_POINTS = 35;
        /// <summary>
        /// Chest coin awards start at 10 and rise by 5 per award up to 40.
        /// </summary>
        private const int START_TREASURE_COINS = 10;
        private const int TREASURE_INCREMENT = 5;
        private const int MAX_TREASURE_COINS = 40;

        // references to save progress to the end of game stats
        public int FezzikHealth { get; private set; }
        /// <summary>
        /// Health resets to this fixed maximum at each round start.
        /// </summary>
        public int FezzikMaxHealth => FEZZIK_MAX_HP;
        private int AvoidedPunchesCount { get; set; }        
        private int PerformedRollsCount { get; set; }        
        private int HeartsEarnedCount { get; set; }        
        private int PeanutsEarnedCount { get; set; }        
        private int ChestsOpenedCount { get; set; }        
        private int DamagedFezzikCount { get; set; }

        // Number of rounds that have started this game
        public int RoundNumber { get; private set; }
        
        /// <summary>
        /// The head of the queue is the current level, and one level is removed per round after the
        /// first.
        /// </summary>
        private Queue<PBStrengthFezzikAIData> FezzikAILevels;
        
        /// <summary>
        /// Timings of the last scripted level, lowered by 0.01 for each generated level once the
        /// scripted ones run out.
        /// </summary>
        private float AIPunchTimeAutomatic;
        private float AIOpenTimeAutomatic;
        
        private Queue<PBStrengthAwardData> Awards;

        /// <summary>
        /// Number of TryPlayMovieDialog calls left before the next dialog clip plays.
        /// </summary>
        private int MissesForNextMoveDialog;
        private int NextDialogIdx;
        private int NextCoinValue;

        /// <summary>
        /// Nulling both queues makes TryRefillAILevels and GetAward rebuild them from scratch, so
        /// round one uses the first scripted level again.
        /// </summary>
        public void StartGame() { // called by controller
            FezzikAILevels = null;
            Awards = null;

            TryRefillAILevels();

            AvoidedPunchesCount = 0;
            PerformedRollsCount = 0;
            HeartsEarnedCount = 0;
            PeanutsEarnedCount = 0;
            ChestsOpenedCount = 0;
            DamagedFezzikCount = 0;

            RoundNumber = 0;
            // The first dialog comes sooner, after 5 to 10 calls, than later ones at 15 to 25.
            MissesForNextMoveDialog = new GBRange(5, 10).RandomInt();
            NextDialogIdx = 0;
            NextCoinValue = START_TREASURE_COINS;
        }

        void SetNextDialogTime() {
            MissesForNextMoveDialog = new GBRange(15, 25).RandomInt();
        }

        /// <summary>
        /// Counts down once per call. On reaching zero it plays the next unplayed clip, if any
        /// remain, and restarts the countdown. NextDialogIdx resets only in StartGame, so each clip
        /// plays at most once per game.
        /// </summary>
        public void TryPlayMovieDialog(PBStrengthGameController controller) {
            if (--MissesForNextMoveDialog == 0) {
                if (NextDialogIdx < controller.MovieDialog.Length) {
                    AudioSource.PlayClipAtPoint(controller.MovieDialog[NextDialogIdx++], Vector3.zero);
                }
                SetNextDialogTime();
            }
        }

        private void AddAILevel(GBRange PonderTime,
                               GBRange PunchReactionTime,
                               GBRange OpenForAttackReactionTime,
                               GBIntSet AttacksBeforeGivingOpening,
                               GBIntSet RagesBeforeGivingOpening,
                               GBRange RagePunchCount,
                               int NoPonderTimeBeforeGiveOpeningChance)
        {
            // Wraps the values in a new level object and appends it to the end of the level queue.
            PBStrengthFezzikAIData ai = new PBStrengthFezzikAIData();
            ai.PonderTime = PonderTime;
            ai.PunchReactionTime = PunchReactionTime;
            ai.OpenForAttackReactionTime = OpenForAttackReactionTime;
            ai.AttacksBeforeGivingOpening = AttacksBeforeGivingOpening;
            ai.RagesBeforeGivingOpening = RagesBeforeGivingOpening;
            ai.RagePunchCount = RagePunchCount;
            ai.NoPonderTimeBeforeGiveOpeningChance = NoPonderTimeBeforeGiveOpeningChance;
            
            FezzikAILevels.Enqueue(ai);
        }

        /// <summary>
        /// The first call after StartGame builds seven scripted levels and returns. Later calls add
        /// one generated level, and only when the queue is empty.
        /// </summary>
        private void TryRefillAILevels() {
            GBRange rageTime = new GBRange(1.0f, 3.0f);
            if (FezzikAILevels == null) {
                FezzikAILevels = new Queue<PBStrengthFezzikAIData>();

                float punchTime = 1f;
                float openTime = 1f;
                GBRange ponderTime = new GBRange(punchTime, punchTime);
                GBRange punchReactionTime = new GBRange(openTime, openTime);            
                // Level 1 has two or three single punches before each opening and no rages, since
                // the rage set holds only 0.
                GBIntSet attacksBeforeBothUp = new GBIntSet(2, 2, 3, 3, 3);
                GBIntSet ragesBeforeBothUp = new GBIntSet(0);
                GBRange ragePunchCount = new GBRange(0.0f);
                int noPonderTimeBeforeGiveOpeningChance = 0;
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);
                
                punchTime = 0.7f;
                openTime = 0.8f;
                ponderTime = new GBRange(punchTime, punchTime);
                punchReactionTime = new GBRange(openTime, openTime);
                attacksBeforeBothUp = new GBIntSet(1, 2, 2, 3, 3, 3);
                // Level 2 allows up to one rage; a rage count of 2 enqueues one Single_Punch
                // followed by one Rage_Punch.
                ragesBeforeBothUp = new GBIntSet(0, 1);
                ragePunchCount = new GBRange(2.0f, 2.0f);
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);

                punchTime = 0.6f;
                openTime = 0.7f;
                ponderTime = new GBRange(punchTime, punchTime);
                punchReactionTime = new GBRange(openTime, openTime);
                attacksBeforeBothUp = new GBIntSet(1, 2, 2, 3, 4, 4);
                ragesBeforeBothUp = new GBIntSet(0, 1, 1, 3);
                ragePunchCount = new GBRange(3.0f, 3.0f);
                // From level 3 on, half the rolls skip pondering before an opening.
                noPonderTimeBeforeGiveOpeningChance = 50;
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);
                
                punchTime = 0.55f;
                openTime = 0.65f;
                ponderTime = new GBRange(punchTime, punchTime);
                punchReactionTime = new GBRange(openTime, openTime);
                // Level 4 reuses level 3's attack, rage and rage-punch settings; only the timings
                // drop.
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);

                punchTime = 0.525f;
                openTime = 0.625f;
                ponderTime = new GBRange(punchTime, punchTime);
                punchReactionTime = new GBRange(openTime, openTime);
                attacksBeforeBothUp = new GBIntSet(2, 2, 3, 3);
                ragesBeforeBothUp = new GBIntSet(0, 1, 1);
                ragePunchCount = new GBRange(4.0f, 4.0f);
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);
                
                punchTime = 0.5f;
                openTime = 0.6f;
                ponderTime = new GBRange(punchTime, punchTime);
                punchReactionTime = new GBRange(openTime, openTime);
                attacksBeforeBothUp = new GBIntSet(1, 2, 2, 3, 3, 4);
                ragesBeforeBothUp = new GBIntSet(0, 1, 3);
                ragePunchCount = new GBRange(2.0f, 4.0f);
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);

                punchTime = 0.49f;
                openTime = 0.59f;
                ponderTime = new GBRange(punchTime, punchTime);
                punchReactionTime = new GBRange(openTime, openTime);
                // Level 7 reuses level 6's sets with slightly shorter timings.
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);

                // Only used for infinite progression of difficulty
                AIPunchTimeAutomatic = punchTime;
                AIOpenTimeAutomatic = openTime;
                return;
            }

            // Example: after round seven drops the last scripted level the queue is empty, so this
            // adds a level timed 0.48 and 0.58. The next refill gives 0.47 and 0.57.
            if (FezzikAILevels.Count == 0) {
                AIPunchTimeAutomatic -= 0.01f;
                GBRange ponderTime = new GBRange(AIPunchTimeAutomatic, AIPunchTimeAutomatic);
                AIOpenTimeAutomatic -= 0.01f;
                GBRange punchReactionTime = new GBRange(AIOpenTimeAutomatic, AIOpenTimeAutomatic);
            
                GBIntSet attacksBeforeBothUp = new GBIntSet(1, 2, 2, 3, 3, 4, 5);
                GBIntSet ragesBeforeBothUp = new GBIntSet(0, 1, 2, 3);
                GBRange ragePunchCount = new GBRange(2.0f, 4.0f);
                int noPonderTimeBeforeGiveOpeningChance = 50;
                AddAILevel(rageTime,
                    ponderTime,
                    punchReactionTime,
                    attacksBeforeBothUp,
                    ragesBeforeBothUp,
                    ragePunchCount,
                    noPonderTimeBeforeGiveOpeningChance);
            }
        }

        public PBStrengthFezzikAIData GetFezzikAIData() {
            // Queue.Peek throws on an empty queue. StartGame fills the queue, and StartNextRound
            // refills right after dequeuing, so it stays non-empty during play.
            return FezzikAILevels.Peek();
        }

        /// <summary>
        /// Discards the pending rage punches of the current level, so the AI's next action is the
        /// following single punch or opening.
        /// </summary>
        public void ClearFezzikRage() {
            PBStrengthFezzikAIData ai = GetFezzikAIData();
            if (ai != null)
                ai.PopCurrentRagePunches();
        }

        public void HurtFezzik() {
            // DamagedFezzikCount is a game-long total, so the achievement receives the running
            // count rather than 1.
            --FezzikHealth;
            ++DamagedFezzikCount;
            PBAchievements.Instance.Game4_Achievements.Achievement04.Update(DamagedFezzikCount);
        }

        /// <summary>
        /// On the first call of a game it builds four awards, each coins or a heart by a draw from
        /// a set holding three 1s and two 0s, then a peanut. After those five are handed out, each
        /// empty refill adds coins and then a heart, so later awards alternate. Coin values are
        /// taken when an award is enqueued, not when it is handed out.
        /// </summary>
        public PBStrengthAwardData GetAward() {
            if (Awards == null) {
                Awards = new Queue<PBStrengthAwardData>();

                // Add the rewards for opening the treasure chest.
                // How many of each obtained depends on the shuffled pattern below
                GBIntSet treasurePattern = new GBIntSet(1, 0, 1, 0, 1);
                for (int i = 0; i < 4; ++i) {
                    if (treasurePattern.Random() == 1) {
                        Awards.Enqueue(new PBStrengthAwardData(PBStrengthAwardType.Coins, GetNextCoinValue()));
                    } else {
                        Awards.Enqueue(new PBStrengthAwardData(PBStrengthAwardType.Heart));
                    }
                }

                Awards.Enqueue(new PBStrengthAwardData(PBStrengthAwardType.Peanut));
            } else if (Awards.Count == 0) {
                Awards.Enqueue(new PBStrengthAwardData(PBStrengthAwardType.Coins, GetNextCoinValue()));
                Awards.Enqueue(new PBStrengthAwardData(PBStrengthAwardType.Heart));
            }

            return Awards.Dequeue();
        }

        /// <summary>
        /// Returns the current value, then raises the next one by 5 and caps it at 40, giving 10,
        /// 15, 20, 25, 30, 35, 40, 40 and so on.
        /// </summary>
        public int GetNextCoinValue() {
            int coins = NextCoinValue; 
            NextCoinValue += TREASURE_INCREMENT;
            if (NextCoinValue > MAX_TREASURE_COINS) {
                NextCoinValue = MAX_TREASURE_COINS;
            }
            return coins;
        }

        public void AvoidedPunch() {
            // Achievements 1 and 2 receive increments of 1, while 3, 4 and 5 receive running
            // totals.
            PBAchievements.Instance.Game4_Achievements.Achievement01.Update(1);
            ++AvoidedPunchesCount;
        }

        public void PerformedRoll() {
            PBAchievements.Instance.Game4_Achievements.Achievement02.Update(1);
            ++PerformedRollsCount;
        }

        public void EarnedHeart() {
            ++HeartsEarnedCount;
        }

        public void EarnedPeanut() {
            ++PeanutsEarnedCount;

            GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.AddToBaseScore(PEANUT_POINTS);
            PBAchievements.Instance.Game4_Achievements.Achievement05.Update(PeanutsEarnedCount);
        }

        public void OpenedChest() {
            ++ChestsOpenedCount;
            
            PBAchievements.Instance.Game4_Achievements.Achievement03.Update(ChestsOpenedCount);
        }

        /// <summary>
        /// Round 1 keeps the first level. Every later round drops the head, resets the AI's ramp
        /// counters and refills. Example: round 8 drops the seventh scripted level, which empties
        /// the queue, and the refill adds the first generated level.
        /// </summary>
        public void StartNextRound(PBStrengthGameController controller) {
            FezzikHealth = FezzikMaxHealth;
            ++RoundNumber;
            if (RoundNumber != 1) {
                FezzikAILevels.Dequeue();
                controller.FezzikAI.ResetAIForNewRound();

                TryRefillAILevels();
            }
        }

        /// <summary>
        /// Conditional removes calls to this method from builds without UNITY_EDITOR.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        private new void Reset() {
            if (EnforceOnePerGameScene()) {
                return;
            }
        }
    }
}
