/*
 * Defines the states of the steel game's state machine. NewGame resets the meta and steel logic
 * and the battle meter, then runs a nested machine that goes from StartRound to Play; when that
 * machine ends, it asks for "Game_Over". StartRound shows the round title, waits for its animation
 * callback and then hands over to Play. Play keeps one chest round and a chain of enemy rounds
 * going, and checks GameOver on every update. Reset clears the GUI and the object pools, then
 * moves on to "Slideshow".
 */
using System.Collections;
using Rentavel;

namespace DorriNix
{
    /// <summary>
    /// Base class for the steel states. It passes the controller to the base state and also keeps
    /// it with its concrete type, so subclasses can reach the steel controller's members.
    /// </summary>
    public abstract class PBSteelState : PBGameState
    {
        public PBSteelState(PBSteelGameController controller) : base(controller)
        {
            Controller = controller;
        }

        public PBSteelGameController Controller { get; private set; }
    }

    public class PBSteelState_NewGame : PBSteelState
    {
        public const string NAME = "New Game";

        /// <summary>
        /// Created in DoEnable and stopped in DoPause, so DoPause relies on DoEnable having run
        /// first.
        /// </summary>
        private GBStateMachine GameMachine;

        public PBSteelState_NewGame(PBSteelGameController controller) : base(controller)
        {

        }

        public override GBStartNextState DoEnable()
        {
            // The meta logic is reset before either StartGame call, so both games start from a
            // fresh meta state.
            PBMetaGameLogic.Instance.ResetMetaLogic(1);
            PBMetaGameLogic.Instance.StartGame();
            PBSteelGameLogic.Instance.StartGame();
            Controller.BattleMeter.ResetMeter();
            Controller.ShuffleMovieDialog();

            // Only StartRound and Play are registered, and the machine starts at StartRound.
            // StartRound's DoAction is what moves it on to Play.
            GameMachine = new GBStateMachine(Machine);
            GameMachine.AddState(new PBSteelState_StartRound(Controller));
            GameMachine.AddState(new PBSteelState_Play(Controller));
            GameMachine.Start(PBSteelState_StartRound.NAME, null);

            return null;
        }

        public override void DoDisable()
        {

        }

        public override void DoPause()
        {
            GameMachine.Stop();
        }

        public override IEnumerator DoAction()
        {
            // Yielding the nested machine keeps this coroutine waiting until that machine ends.
            // Only then is the "Game_Over" state requested.
            yield return GameMachine; 
            yield return new GBStartNextState("Game_Over", null);
        }

        public override string Name()
        {
            return NAME;
        }
    }

    public class PBSteelState_Play : PBSteelState
    {
        public const string NAME = "Play";

        /// <summary>
        /// Current enemy round. StartNextEnemyRound replaces it each time a round finishes.
        /// </summary>
        private GBRound EnemyRound;
        /// <summary>
        /// Created once at the start of DoAction. It runs beside the enemy rounds and is stopped in
        /// DoDisable, so DoDisable relies on DoAction having run.
        /// </summary>
        private GBRound ChestRound;
        private PBSteelEnemyGenerator Generator;

        /// <summary>
        /// Counts the enemy rounds started. It is reset on enable and sent to analytics when the
        /// game ends.
        /// </summary>
        private int roundCount;

        public PBSteelState_Play(PBSteelGameController controller) : base(controller)
        {

        }

        public override GBStartNextState DoEnable()
        {
            // Auto-pause stays on while playing. It is turned off in DoDisable and while the
            // miracle dialog is shown.
            PBMetaGameLogic.Instance.AutoPauseEnabled = true;

            PBAchievements.Instance.Save();
            Controller.GameInput.StartInput();
            // A new generator is made on every enable, so round generation starts again from
            // scratch.
            Generator = new PBSteelEnemyGenerator(Controller);
            Controller.ResetCameraPos();
            roundCount = 0;

            return null;
        }

        public override void DoDisable()
        {
            PBMetaGameLogic.Instance.AutoPauseEnabled = false;

            ChestRound.Stop();
            Controller.GameInput.StopInput();
            Controller.ResetCameraPos();
        }

        private void StartNextEnemyRound()
        {
            // The count is raised after the round starts, so the first round makes roundCount 1.
            EnemyRound = Generator.NextRound();
            EnemyRound.Start();
            ++roundCount;
        }

        public override IEnumerator DoAction()
        {
            ChestRound = Generator.CreateChestRound();
            ChestRound.Start();

            StartNextEnemyRound();

            while(true) {
                // On game over, input stops and every active enemy gets DoNoHarm, so swords still
                // falling cost no hearts. The round is then paused for one second before the code
                // decides how to go on.
                if (PBMetaGameLogic.Instance.GameOver)
                {
                    Controller.GameInput.StopInput();
                    EnemyRound.ProcessActiveSpawn(delegate(GBSpawn spawn) 
                    {
                        ((PBSteelEnemyBase)spawn).DoNoHarm = true;
                    });
                    EnemyRound.Pause();

                    yield return new GBWaitForSeconds(1f);

                    // The dialog runs in its own machine, and yielding it waits until the dialog
                    // ends. GameOver is checked again afterwards because the dialog may have
                    // cleared it.
                    if (PBSaveData.Instance.Globals.ShowMiraclePillDialog())
                    {
                        PBMetaGameLogic.Instance.AutoPauseEnabled = false;
                        var MiracleMachine = new GBStateMachine(Machine);
                        MiracleMachine.AddState(new PBGameState_MiracleDialog(Controller));
                        MiracleMachine.Start("Miracle Dialog", null);
                        yield return MiracleMachine;
                    }

                    if (!PBMetaGameLogic.Instance.GameOver)
                    {
                        // Play continues: auto-pause, input and the paused round are all switched
                        // back on.
                        PBMetaGameLogic.Instance.AutoPauseEnabled = true;
                        Controller.GameInput.StartInput();
                        EnemyRound.Resume();

                        yield return GBYieldInstructions.ContinueImmediately;
                    }
                    else
                    {
                        // On a final game over, the number of rounds reached is recorded. Then
                        // DoDisable runs, the machine and the round are stopped, and the coroutine
                        // ends.
                        GBAnalytics.Instance.TrackDesignEventWithArea(PBSaveData.Instance.Globals.GetGameAnalyticsName(), PBSaveData.Instance.Globals.GetGameAnalyticsName(), "RoundReached", null, roundCount);
                        DoDisable();
                        Machine.Stop();
                        EnemyRound.Stop();
                        yield return GBYieldInstructions.Stop;
                    }
                }
                else 
                {
                    // A finished round is replaced at once. For example, when round 2 ends, round
                    // 3 starts and roundCount becomes 3.
                    if (EnemyRound.IsFinished)
                        StartNextEnemyRound();
                        
                    yield return GBYieldInstructions.ContinueUpdate;
                }
            }
        }

        public override string Name()
        {
            return NAME;
        }
    }

    public class PBSteelState_Reset : PBSteelState
    {
        public const string NAME = "Reset";

        public PBSteelState_Reset(PBSteelGameController controller) : base(controller)
        {

        }
        public override GBStartNextState DoEnable()
        {
            // Undoes a finished game: it hides the indicator, resets the meta logic, GUI, pools
            // and meter, reactivates the whole scene root and hides the title, then asks for
            // "Slideshow".
            GBNativeActivityIndicator.HideActivityIndicator();
            PBMetaGameLogic.Instance.ResetMetaLogic(1);

            Controller.Gui.ResetGUI();
            Controller.SceneRoot.SetActive(true, GBActiveScopeFlags.All);

            Controller.HitFlashPool.ResetPool();
            Controller.HitSparkPool.ResetPool();

            Controller.MissedSwordPool.ResetPool();
            Controller.MissedInigosSwordPool.ResetPool();

            Controller.ChestPool.ResetPool();
            Controller.BattleMeter.ResetMeter();
            Controller.RoundTitleText.gameObject.SetActive(false);

            return new GBStartNextState("Slideshow", null);
        }

        public override string Name()
        {
            return NAME;
        }
    }

    public class PBSteelState_StartRound : PBSteelState
    {
		public const string NAME = "Start_Round";

        bool finished;

        public PBSteelState_StartRound(PBSteelGameController controller) : base(controller)
        {

        }

        public override GBStartNextState DoEnable()
        {
            // Cleared on every enable, so each time this state is entered it waits for the title
            // animation again.
            finished = false;
            PBSteelGameLogic.Instance.StartNextRound();
            PBMetaGameLogic.Instance.AutoPauseEnabled = true;

            Controller.BattleMeter.ShowChests(true);
            // Input is off while the title shows. Play's DoEnable turns it back on.
            Controller.GameInput.StopInput();

            Controller.RoundTitleText.SetText("Don't Let Swords Drop!", false);
            Controller.RoundTitleText.gameObject.SetActive(true);

            Controller.RoundTitleText.ResetAnimation();
            // AnimationFinishedHandler runs when the animation ends and sets finished, which
            // releases the loop in DoAction.
            Controller.RoundTitleText.PlayAnimation(AnimationFinishedHandler);

            return null;
        }

        public override void DoDisable()
        {
            Controller.RoundTitleText.gameObject.SetActive(false);
        }

        public override System.Collections.IEnumerator DoAction()
        {
            // Polls once per update until the title animation has reported that it finished.
            while(!finished) {
                yield return GBYieldInstructions.ContinueUpdate;
            }

            yield return new GBStartNextState(PBSteelState_Play.NAME, null);
        }

        public void AnimationFinishedHandler()
        {
            finished = true;
        }

		public override string Name()
		{
			return NAME;
		}
    }
}
