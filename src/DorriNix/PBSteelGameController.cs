/*
 * Holds the scene references the sword-slashing mode uses (enemy and effect pools, spawn point
 * sets, trails, title text and audio clips) and starts the mode. Start records the camera
 * position, creates the PBSteelInput that reads swipes against this controller's Trails and
 * Swooshes, registers the Reset and NewGame states, and starts the state machine in Reset. The
 * pause and resume overrides only toggle that input object. End-of-game reporting saves
 * achievements, the high score and the leaderboard score, and a flag on PBMetaGameLogic keeps it
 * to one run per game.
 */
using Rentavel;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

namespace DorriNix
{
    public sealed class PBSteelGameController : PBGameController
    {
        #region Public Variables
        public GameObject SceneRoot;
        public PBSteelMeter BattleMeter;

        public PBSteelEnemyPool SwordPool;
        public PBSteelMissedSwordPool MissedSwordPool;
        public PBSteelEnemyPool InigosSwordPool;
        public PBSteelMissedSwordPool MissedInigosSwordPool;
        public PBSteelEnemyPool MaskPool;
        public PBSteelEnemyPool ChestPool;

        public PBHitFlashPool HitFlashPool;
        public PBSteelHitSparkPool HitSparkPool;

        public GBRangedSpawnPointPool BottomSpawnPointsRandom;
        public GBRangedSpawnPointPool BottomSpawnPointsLeftRight;
        public GBRangedSpawnPointPool BottomSpawnPointsRightLeft;
        public GBSpawnPointPool BottomSpawnPointsCenter;
        public GBSpawnPointPool BottomSpawnPointsLeft;
        public GBSpawnPointPool BottomSpawnPointsRight;
        public GBSpawnPointPool BottomSpawnPointsChests;

        public TrailRenderer_Base[] Trails;

        public EffectManager RoundTitleText;

        public AudioClip[] Swooshes;
        public AudioClip[] MovieDialog;
        public AudioClip[] SwordSounds;

        #endregion

        #region Private Varables
        /// <summary>
        /// Position in SwordSounds for GetSwordSound. It starts at 0, so the first pass plays the
        /// clips in inspector order before any shuffle happens.
        /// </summary>
        private int nextSwordSoundIdx = 0;
        #endregion

        #region Properties

        public PBSteelInput GameInput { get; private set; }
        /// <summary>
        /// Camera position recorded in Start, so ResetCameraPos can undo later movement of the main
        /// camera.
        /// </summary>
        private Vector3 OriginalCamPos {  get; set; }

        #endregion

        #region Class Functions
        protected override void Start()
        {
            base.Start();

            // This must be read before anything moves the camera, because it is the value
            // ResetCameraPos restores.
            OriginalCamPos = Camera.main.transform.position;

            // Created after base.Start and before the states are added, so states built with this
            // controller can reach GameInput.
            GameInput = new PBSteelInput(this);

            Machine.AddState(new PBSteelState_Reset(this));
            Machine.AddState(new PBSteelState_NewGame(this));

            // The states have to be registered before the machine can be started by name.
            Machine.Start("Reset");
            GameOverState.PreRemoveGameOverDialogCallback = ResetScreenVisualsOnGameOverExit;
        }

        public override void PauseButtonPressed()
        {
            GameInput.PauseInput();
        }

        public override void ResumeButtonPressed()
        {
            GameInput.ResumeInput();
        }

        public void ShuffleMovieDialog()
        {
            MovieDialog.Shuffle();
        }

        public void ResetCameraPos()
        {
            Camera.main.transform.position = OriginalCamPos;
        }

        public override string GetPlayStateName()
        {
            return "New Game";
        }

        public void ResetScreenVisualsOnGameOverExit()
        {
        }

        /// <summary>
        /// Hands clips out like a deck. It plays them in order, and when the array runs out it
        /// reshuffles and restarts at 0. If the shuffle puts the last-played clip first, that clip
        /// is swapped to the end, so with two or more clips none repeats across the boundary.
        /// Example with A,B,C: after C plays, a shuffle of C,A,B becomes B,A,C.
        /// </summary>
        public AudioClip GetSwordSound()
        {
            if (nextSwordSoundIdx >= SwordSounds.Length)
            {
                nextSwordSoundIdx = 0;
                AudioClip lastClip = SwordSounds[SwordSounds.Length - 1];
                SwordSounds.Shuffle();
                if (SwordSounds[0] == lastClip)
                {
                    SwordSounds[0] = SwordSounds[SwordSounds.Length - 1];
                    SwordSounds[SwordSounds.Length - 1] = lastClip;
                }

            }
            return SwordSounds[nextSwordSoundIdx++];
        }

        /// <summary>
        /// The save and report work runs once per game. After DidEndGameStats is set, later calls
        /// return false. Otherwise the method returns the result of SetMax on the stored high
        /// score, and the caller receives it as the new-record flag.
        /// </summary>
        public override bool DoGameEndStats(bool gameWasOver)
        {
            if (!PBMetaGameLogic.Instance.DidEndGameStats)
            {
                PBMetaGameLogic.Instance.DidEndGameStats = true;

                // When the game ends without being over, the achievement marked for the game-over
                // screen is cleared before achievements are saved.
                if (!gameWasOver)
                {
                    PBAchievements.Instance.Game3_Achievements.ClearShowInGameOverAchievement();
                }
                PBAchievements.Instance.Save();

                bool newRecord = PBSaveData.Instance.SteelGame.HighScore.SetMax(PBMetaGameLogic.Instance.Score);
                PBSaveData.Instance.Save();
                // The score is reported whether or not it beat the stored high score.
                GBGameServices.Instance.ReportScore(PBLeaderboards.GetLeaderboardID(PBLeaderboards.GameType.Steel), PBMetaGameLogic.Instance.Score);

                return newRecord;
            }
            return false;
        }

        #endregion
    }
}
