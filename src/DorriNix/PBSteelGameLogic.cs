/*
 * Tracks per-game counters for the sword mode and turns gameplay events into score, coin,
 * achievement and dialog effects. StartGame zeroes every counter and arms a countdown of 35 to 55
 * sword destructions before the first movie line. TryPlayMovieDialog counts that down; at zero it
 * plays the next clip from the controller's MovieDialog and re-arms the countdown with 55 to 70.
 * Slash, avoid and heart events pass their totals to the Game3 achievements, and OpenedChest draws
 * a coin payout from a fixed set. Other components reach this singleton through Instance.
 */
using Rentavel;
using System;
using System.Diagnostics;
using UnityEngine;

namespace DorriNix
{
    public class PBSteelGameLogic : GBSingletonMonoBehaviour<PBSteelGameLogic>
    {
        #region Constants
        public const int STARTING_HEARTS = 1;
        #endregion

        #region Private Fields
        /// <summary>
        /// Sword destructions left before the next dialog clip. Each TryPlayMovieDialog call
        /// decrements it once.
        /// </summary>
        private int SwordDestroyForNextDialog = 0;
        /// <summary>
        /// Index of the next MovieDialog clip. It never wraps, so once every clip has played the
        /// countdown keeps re-arming but nothing more plays.
        /// </summary>
        private int NextDialogIdx = 0;

        /// <summary>
        /// Payout choices for OpenedChest, passed exactly as listed, repeats included.
        /// </summary>
        private GBIntSet ChestCoinPayouts = new GBIntSet(10, 10, 15, 15, 25);
        #endregion

        #region Properties
        private int ChestsOpenedCount { get; set; }

        private int HeartsEarnedCount { get; set; }

        private int InigoSwordSlashes { get; set; }

        private int MaskAvoidCount { get; set; }
        public int RoundNumber { get; private set; }

        /// <summary>
        /// Public so meter goodies can add to it when a chest is collected. StartGame sets it back
        /// to zero.
        /// </summary>
        public int SpawnChestCount { get; set; }
        #endregion

        #region Class Methods
        public void StartGame()
        {
            ChestsOpenedCount = 0;
            HeartsEarnedCount = 0;
            InigoSwordSlashes = 0;
            MaskAvoidCount = 0;
            RoundNumber = 0;
            SpawnChestCount = 0;

            SwordDestroyForNextDialog = new GBRange(35f, 55f).RandomInt();
            NextDialogIdx = 0;
        }


        void SetNextDialogTime()
        {
            SwordDestroyForNextDialog = new GBRange(55f, 70f).RandomInt();
        }

        public void TryPlayMovieDialog(PBSteelGameController controller)
        {
            // The decrement comes before the test, so a countdown of 40 plays a clip on the 40th
            // call.
            SwordDestroyForNextDialog--;
            if (SwordDestroyForNextDialog == 0)
            {
                if (NextDialogIdx < controller.MovieDialog.Length)
                {
                    // The index advances only when a clip actually plays.
                    AudioSource.PlayClipAtPoint(controller.MovieDialog[NextDialogIdx++], Vector3.zero);
                }
                // The countdown is re-armed even after the clips run out, so it keeps cycling.
                SetNextDialogTime();
            }
        }

        public void AvoidedMask()
        {
            MaskAvoidCount++;
            // Achievement 02 receives the running avoid total, not an increment.
            PBAchievements.Instance.Game3_Achievements.Achievement02.Update(MaskAvoidCount);
        }

        public void SlashedStandardSword()
        {
            PBAchievements.Instance.Game3_Achievements.Achievement01.Update(1);
            PBMetaGameLogic.Instance.AddToBaseScore(1);
        }

        public void SlashedInigoSword()
        {
            PBAchievements.Instance.Game3_Achievements.Achievement01.Update(1);
            InigoSwordSlashes++;
            // Achievement 05 receives the running count of these slashes, while Achievement01 gets
            // the same increment of 1 that standard swords give.
            PBAchievements.Instance.Game3_Achievements.Achievement05.Update(InigoSwordSlashes);
            PBMetaGameLogic.Instance.AddToBaseScore(1);
        }

        public int OpenedChest()
        {
            ChestsOpenedCount++;
            // Coins are added to the meta score and also returned, so the caller can show the
            // amount.
            int coins = ChestCoinPayouts.Random();
            PBMetaGameLogic.Instance.AddToCoinPoints(coins);
            return coins;
        }

        public void EarnedHeart()
        {
            // Pre-increment, so the first earned heart reports 1.
            PBAchievements.Instance.Game3_Achievements.Achievement04.Update(++HeartsEarnedCount);
        }

        public void StartNextRound()
        {
            RoundNumber++;
        }

        /// <summary>
        /// Calls to this method are compiled only when UNITY_EDITOR is defined.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        void Reset()
        {
            if (EnforceOnePerGameScene())
                return;
        }
        #endregion
    }
}
