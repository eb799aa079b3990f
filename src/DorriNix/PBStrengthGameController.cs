/*
 * Scene-side controller for the strength game. It holds the inspector references that the AI and
 * input read, builds the input handler and Fezzik AI on Start, and starts the state machine in its
 * Reset state. Pause and resume only toggle the input's paused flag. It also plays shuffled meter
 * sounds and records end-of-game stats once per game.
 */
using UnityEngine;
using System.Collections.Generic;
using Rentavel;
using System.Linq;

namespace DorriNix {
    public sealed class PBStrengthGameController : PBGameController {

        // Cached References
        public GameObject SceneRoot; // Show / Hide all game visuals
        public PBStrengthFezzik Fezzik;
        public PBStrengthFezzicAI FezzikAI;
        public PBStrengthMeter FezzikHealthMeter;
        public PBStrengthWestley Westley;
        public PBStrengthInput GameInput;
        public PBStrengthTutorial Tutorial;
        public EffectManager RoundTitleText;
        public EffectManager PrizeText;
        public PBStrengthChest Chest;

        public AudioClip ChestOpenStinger;
        public AudioClip[] MeterDecreaseSfx;
        public AudioClip[] MovieDialog;

        private List<AudioClip> decreaseSfxRandom = new List<AudioClip>();


        protected override void Start() {
            base.Start();
            // Input is created before the AI, and both cache Fezzik and Westley in their
            // constructors, so those fields must already be set when Start runs.
            GameInput = new PBStrengthInput(this);
            FezzikAI = new PBStrengthFezzicAI(this);
            
            Machine.AddState(new PBStrengthState_Reset(this));
            Machine.AddState(new PBStrengthState_NewGame(this));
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


        /// <summary>
        /// Shuffle-bag playback: the bag is refilled and reshuffled only when empty, and clips are
        /// taken from its end, played at 0.2 volume.
        /// </summary>
        public void PlayMeterDecreasedSfx() {
            if (decreaseSfxRandom.Count == 0) {
                decreaseSfxRandom.AddRange(MeterDecreaseSfx);
                decreaseSfxRandom.Shuffle();
            }

            AudioSource.PlayClipAtPoint(decreaseSfxRandom.PopLast(), Vector2.zero, 0.2f);
        }


        public void ShuffleMovieDialog() {
            MovieDialog.Shuffle();
        }

        public override string GetPlayStateName()
        {
            return "New Game";
        }

        
        public void ResetScreenVisualsOnGameOverExit() {
            Fezzik.ResetFezzikOnNewGame();
        }


        /// <summary>
        /// DidEndGameStats makes this run once, and a repeat call returns false. Otherwise it
        /// saves, reports the score to the leaderboard, and returns whether the score beat the
        /// saved high score.
        /// </summary>
        public override bool DoGameEndStats(bool gameWasOver) {
            PBMetaGameLogic metaGameLogic = GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance;
            if (!metaGameLogic.DidEndGameStats) {
                metaGameLogic.DidEndGameStats = true;
                
                if (!gameWasOver) {
                    PBAchievements.Instance.Game4_Achievements.ClearShowInGameOverAchievement();
                }

                PBAchievements.Instance.Save();

                bool newHighScore = PBSaveData.Instance.StrengthGame.HighScore.SetMax(metaGameLogic.Score);
                PBSaveData.Instance.Save();
                
                GBGameServices.Instance.ReportScore(PBLeaderboards.GetLeaderboardID(PBLeaderboards.Leaderboard.Strength_Round_1), metaGameLogic.Score);
                return newHighScore;
            }

            return false;
        }
    }
}
