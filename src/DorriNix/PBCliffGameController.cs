/*
 * Ties the cliff game scene together. It holds the scene objects, the player, Fezzik, the wave
 * text and the enemy and spawn-point pools in inspector fields. On Start it registers the Reset
 * and NewGame states with the state machine and starts in "Reset". Pause and resume are passed on
 * to Fezzik. At game end it records achievements, the high score and the leaderboard score, and it
 * does this once per game.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
    #region -PBCliffGameController
    public sealed class PBCliffGameController : PBGameController
    {
        public GameObject SceneRoot;
        public GameObject Scenery;
        public PBCliffScroller Scroller;
        public PBCliffInput Input;

        public Animator WestlyIntroAnimator;
        public Animator BoatIntroAnimator;

        public AudioClip IntroSfx, IntroClip;

        public PBCliffFezzik Fezzik;
        public PBCliffWestly Westly;

        public EffectManager WaveText;

        public PBCliffSpawnPointPools SpawnPoints;
        public PBCliffEnemyPools Enemies;
        public AudioClip[] ChaseClips;

        #region Start
        protected override void Start()
        {
            base.Start();

            // States are added before Machine.Start, which then enters the one named "Reset".
            Machine.AddState(new PBCliffState_Reset(this));
            Machine.AddState(new PBCliffState_NewGame(this));

            Machine.Start("Reset");
        }
        #endregion Start

        /// <summary>
        /// Only Fezzik is paused here; other objects react to pausing elsewhere.
        /// </summary>
        public override void PauseButtonPressed()
        {
            Fezzik.GamePaused();
        }

        public override void ResumeButtonPressed()
        {
            Fezzik.GameResumed();
        }

        #region Wave Text
        /// <summary>
        /// Rewinding the animation before playing it lets repeated calls replay the text effect
        /// from the start.
        /// </summary>
        public void SetWaveText(string text = "")
        {
            WaveText.SetText(text, false);
            WaveText.gameObject.SetActive(true);
            WaveText.ResetAnimation();
            WaveText.PlayAnimation(0);
        }
        #endregion

        public override string GetPlayStateName()
        {
            return "New Game";
        }

        /// <summary>
        /// The DidEndGameStats flag makes later calls return false without saving again. The result
        /// is true only when this score raised the stored high score.
        /// </summary>
        public override bool DoGameEndStats(bool gameWasOver)
        {
            if (!PBMetaGameLogic.Instance.DidEndGameStats)
            {
                PBMetaGameLogic.Instance.DidEndGameStats = true;
                // When the game did not end by game over, the game-over achievement display is
                // cleared before saving.
                if (!gameWasOver)
                {
                    PBAchievements.Instance.Game2_Achievements.ClearShowInGameOverAchievement();
                }
                PBAchievements.Instance.Save();

                // SetMax returns whether the stored maximum changed, and that becomes the method's
                // result.
                bool newHighscore = PBSaveData.Instance.CliffsGame.HighScore.SetMax(PBMetaGameLogic.Instance.Score);
                PBSaveData.Instance.Save();

                GBGameServices.Instance.ReportScore(PBLeaderboards.GetLeaderboardID(PBLeaderboards.GameType.Cliff), PBMetaGameLogic.Instance.Score);

                return newHighscore;
            }
            return false;
        }
    }
    #endregion PBCliffGameController

    #region -PBCliffEnemyPools
    /// <summary>
    /// Groups the scene's object pools for the inspector; Reset resets all eleven pools.
    /// </summary>
    [System.Serializable]
    public class PBCliffEnemyPools
    {
        public PBCliffSeagullPool Seagulls;
        public GBGenericObjectPool SeagullWarningSprites;
        public PBCliffLedgePool Ledges;
        public PBCliffRockPool Boulders;
        public GBSpawnPool CoinPatterns;
        public GBSpawnPool CoinSingles;
        public GBSpawnPool CoinBouncers;
        public GBSpawnPool HeartSingles;
        public GBSpawnPool HeartPatterns;
        public GBParticleSystemPool RockSmokeParticlesSmall;
        public GBParticleSystemPool RockSmokeParticlesBig;

        public void Reset()
        {
            Seagulls.ResetPool();
            SeagullWarningSprites.ResetPool();
            Ledges.ResetPool();
            Boulders.ResetPool();
            CoinPatterns.ResetPool();
            CoinSingles.ResetPool();
            CoinBouncers.ResetPool();
            HeartSingles.ResetPool();
            HeartPatterns.ResetPool();
            RockSmokeParticlesSmall.ResetPool();
            RockSmokeParticlesBig.ResetPool();
        }
    }
    #endregion PBCliffEnemyPools

    #region -PBCliffSpawnPointPools
    /// <summary>
    /// Groups the spawn-point pools; Reset resets all six.
    /// </summary>
    [System.Serializable]
    public class PBCliffSpawnPointPools
    {
        public GBRangedSpawnPointPool Seagulls_Left;
        public GBRangedSpawnPointPool Seagulls_Right;
        public GBSpawnPointPool Ledges4;
        public GBSpawnPointPool Ledges7;
        public GBRangedSpawnPointPool Boulders;
        public GBRangedSpawnPointPool Coins;

        public void Reset()
        {
            Seagulls_Left.ResetPool();
            Seagulls_Right.ResetPool();
            Ledges4.ResetPool();
            Ledges7.ResetPool();
            Boulders.ResetPool();
            Coins.ResetPool();
        }
    }
    #endregion PBCliffSpawnPointPools
}
