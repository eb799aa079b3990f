/*
 * Begins a new game. It resets the meta and strength logic, the health meter, the AI and the
 * chest, and shuffles the movie dialog. It then builds and starts a nested state machine holding
 * Intro, Start_Round, Play and End_Round, beginning at Intro. DoAction waits on that machine and
 * requests Game_Over once the wait ends, and DoPause stops it.
 */
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBStrengthState_NewGame : PBStrengthState
	{
		public const string NAME = "New Game";

		private GBStateMachine GameMachine;

		public PBStrengthState_NewGame( PBStrengthGameController controller ) : base( controller ) 
		{
			
		}

		public override GBStartNextState DoEnable()
		{
			PBMetaGameLogic.Instance.ResetMetaLogic( 1 );
			PBMetaGameLogic.Instance.StartGame();
			PBStrengthGameLogic.Instance.StartGame();
 
            Controller.FezzikHealthMeter.ResetMeter();
            Controller.FezzikAI.ResetAIForNewGame();
            Controller.Chest.CloseChestImmediately();

            Controller.ShuffleMovieDialog();

			// A new nested machine is built on every entry, with this state's Machine passed to
			// it.
			GameMachine = new GBStateMachine( Machine );
			GameMachine.AddState( new PBStrengthState_Intro( Controller ) );
			GameMachine.AddState( new PBStrengthState_StartRound( Controller ) );
            GameMachine.AddState( new PBStrengthState_Play( Controller ) ); 
			GameMachine.AddState( new PBStrengthState_EndRound( Controller ) );
			GameMachine.Start( PBStrengthState_Intro.NAME );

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
			// wait for the game machine to die
			yield return GameMachine;

			yield return new GBStartNextState( "Game_Over" );
		}
        
        public override string Name()
        {
            return NAME;
        }
    }
}
