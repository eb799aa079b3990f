/*
 * Keeps the cliff game's rules and running counters in one singleton that scene controllers and
 * waves share. StartGame clears the counters and draws the first free-heart threshold and chase
 * countdown. Each spawned wave calls SpawningWave, which raises WaveCount and lowers the chase
 * countdown, and IsTimeForChase then reports whether this wave should be a chase. TimeAlive turns
 * time spent playing into the base score. The Avoided, Chased and Collected methods count events
 * and pass progress to achievements.
 */
using UnityEngine;
using Rentavel;
using System.Diagnostics;

namespace DorriNix
{
    #region -PBCliffGameLogic
    // singleton so can be used in level and staic spawn waves
    public class PBCliffGameLogic : GBSingletonMonoBehaviour<PBCliffGameLogic>
    {
        public const int STARTING_HEARTS = 1;
        /// <summary>
        /// First free heart comes at a random score in 25–50. After that the step is 125 for the
        /// first five hearts and 250 after that. Example: 40, 165, 290, 415, 540, 665, then 915.
        /// </summary>
        private const int FREE_HEARTS_POINTS_BEGIN_MIN = 25;
        private const int FREE_HEARTS_POINTS_BEGIN_MAX = 50;
        private const int FREE_HEARTS_POINTS_INCREMENT_EASY = 125;
        private const int FREE_HEARTS_POINTS_INCREMENT_HARD = 250;

        public enum EnemyType
        {
            Rock,
            Bird
        };

        public float Acceleration = 1f;

        int BirdAvoidCount;
        int FezzikChaseCount;
        int RockAvoidCount;
        int LedgeAvoidCount;
        int CoinCollectCount;

        /// <summary>
        /// Counts down by one per wave and is re-rolled to 7–10 when it reaches zero.
        /// </summary>
        int NextChaseTime;

        /// <summary>
        /// TimerPoints is total play time in seconds. TimerPointsDelta holds time not yet reported
        /// to the time achievement.
        /// </summary>
        float TimerPoints;
        float TimerPointsDelta;

        int NextHeartSpawnThreshold;
        int HeartSpawnCount;

        #region WaveTime
        public float WaveTime
        {
            get
            {
                // Example: 20 − 3 − 0 = 17 seconds for the first wave, and 20 − 3 − 3 = 14 for
                // later waves.
                return 20 - WaveEndDelay - WaveStartDelay;
            }
        }

        #region WaveStartDelay
        public float WaveStartDelay
        {
            get
            {
                // WaveCount is raised by SpawningWave, so the first wave gets no start delay.
                return WaveCount <= 1 ? 0 : 3;
            }
        }
        #endregion

        #region WaveEndDelay
        public float WaveEndDelay
        {
            get
            {
                return 3;
            }
        }
        #endregion
        #endregion

        #region CliffBaseSpeed
        public float CliffBaseSpeed
        {
            get
            {
                return 65;
            }
        }
        #endregion

        public int WaveCount { get; private set;}

        #region SpeedFactor
        public float SpeedFactor
        {
            get
            {
                // Example: with CliffExtraSpeed 13, ScrollSpeed is 78 and the factor is 78 / 65 =
                // 1.2.
                return ScrollSpeed / CliffBaseSpeed;
            }
        }
        #endregion SpeedFactor

        public float CliffExtraSpeed;

        #region ScrollSpeed
        public float ScrollSpeed
        {
            get
            {
                return CliffBaseSpeed + CliffExtraSpeed;
            }
        }
        #endregion

        #region StartGame
        public void StartGame()
        {
            BirdAvoidCount = 0;
            RockAvoidCount = 0;
            FezzikChaseCount = 0;
            LedgeAvoidCount = 0;
            CoinCollectCount = 0;

            TimerPoints = 0;
            TimerPointsDelta = 0;

            CliffExtraSpeed = 0;

            HeartSpawnCount = 0;

            WaveCount = 0;

            NextHeartSpawnThreshold = new GBRange(FREE_HEARTS_POINTS_BEGIN_MIN, FREE_HEARTS_POINTS_BEGIN_MAX).RandomInt();

            // Also re-rolls the chase countdown, so chases restart at 7–10 waves each game.
            SetNextChaseTime();
        }

        public int NextFreeHeartScore()
        {
            return NextHeartSpawnThreshold;
        }

        public bool CheckSpawnHeart()
        {
            // Only one step is added per call even when the score has passed several thresholds.
            // When hearts are full the threshold is not advanced, so the heart is given on a later
            // call once there is room.
            if (PBMetaGameLogic.Instance.Score >= NextHeartSpawnThreshold && !PBMetaGameLogic.Instance.AtMaxHearts())
            {
                int increment;
                // The count is checked before it is raised, so spawns 0–4 use the easy step.
                if (HeartSpawnCount > 4)
                {
                    increment = FREE_HEARTS_POINTS_INCREMENT_HARD;
                }
                else
                {
                    increment = FREE_HEARTS_POINTS_INCREMENT_EASY;
                }

                NextHeartSpawnThreshold += increment;
                HeartSpawnCount++;
                return true;
            }
            return false;
        }
        #endregion

        #region Chase Management
        private void SetNextChaseTime()
        {
            NextChaseTime = new GBRange(7, 10).RandomInt();
        }

        public void SpawningWave()
        {
            WaveCount++;
            NextChaseTime--;
        }

        public bool IsTimeForChase()
        {
            // True only when the countdown is exactly zero; the same call resets it.
            if (NextChaseTime == 0)
            {
                SetNextChaseTime();
                return true;
            }
            return false;
        }
        #endregion Chase Management

        // Total time alive impacts score
        #region TimeAlive
        public void TimeAlive(float deltaSeconds)
        {
            TimerPoints += deltaSeconds;
            TimerPointsDelta += deltaSeconds;
            
            // The score is whole seconds: 12.7 s of play gives a base score of 12.
            int newScore = (int)Mathf.Floor(TimerPoints);
            PBMetaGameLogic.Instance.SetBaseScore(newScore);

            // checkpoint every second
            int secondsPassed = (int)TimerPointsDelta;
            if (secondsPassed > 0)
            {
                PBAchievements.Instance.Game2_Achievements.Achievement02.Update(secondsPassed);
                TimerPointsDelta -= secondsPassed;
            }
        }
        #endregion

        #region Player Achievement Checking

        public void AvoidedBird()
        {
            BirdAvoidCount++;
        }

        public void AvoidedRock()
        {
            RockAvoidCount++;
            // Passes the running total, while CollectedCoin passes 1 for each coin.
            PBAchievements.Instance.Game2_Achievements.Achievement03.Update(RockAvoidCount);
        }

        public void AvoidedLedge()
        {
            LedgeAvoidCount++;
        }

        public void ChasedFezzik()
        {
            FezzikChaseCount++;
            PBAchievements.Instance.Game2_Achievements.Achievement04.Update(FezzikChaseCount);
        }

        public void CollectedCoin()
        {
            PBAchievements.Instance.Game2_Achievements.Achievement01.Update(1);
            CoinCollectCount++;
        }

        public void UpdateCliffScoreAchievement()
        {
            // Uses the current total score, not the time-based base score.
            PBAchievements.Instance.Game2_Achievements.Achievement05.Update(PBMetaGameLogic.Instance.Score);
        }

        #endregion Player Achievement Checking

        #region Reset
        [Conditional("UNITY_EDITOR")]
        void Reset()
        {
            if (EnforceOnePerGameScene()) return;
        }
        #endregion Reset
    }

    #endregion PBCliffGameLogic
}
