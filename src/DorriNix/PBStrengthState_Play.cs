/*
 * Runs active play. On entry it enables auto-pause, saves achievements, and starts input and
 * Fezzik's AI; on exit it undoes these. DoAction polls GameOver each update. On game over it stops
 * play, waits one second, and may run a nested Miracle Dialog machine. Afterwards it either
 * resumes the round, if the player is no longer game over, or reports the round reached to
 * analytics and stops the machine.
 */
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBStrengthState_Play : PBStrengthState
	{
		public const string NAME = "Play";

		public PBStrengthState_Play( PBStrengthGameController controller ) : base( controller ) 
		{
			
		}

		public override GBStartNextState DoEnable()
		{
			PBMetaGameLogic.Instance.AutoPauseEnabled = true;

            PBAchievements.Instance.Save();

			Controller.GameInput.StartInput( Machine );

            Controller.FezzikAI.StartAI();

			return null;
		}

		public override void DoDisable()
		{
			PBMetaGameLogic.Instance.AutoPauseEnabled = false;

            Controller.GameInput.StopInput();

			Controller.FezzikAI.StopAI();
		}

		public override IEnumerator DoAction()
		{
            while(true)
            {
                if (PBMetaGameLogic.Instance.GameOver == true)
                {
                    Controller.GameInput.StopInput();
                    Controller.FezzikAI.StopAI();
				
                    // Input and AI are stopped before the one-second wait, so nothing else is
                    // played out during it.
                    yield return new GBWaitForSeconds(1f);

                    // Because of the auto-pause functionality the moving meters and other stuff
                    // will stop mid-animation if the game is paused

                    if( PBSaveData.Instance.Globals.ShowMiraclePillDialog() )
                    {
				        // Auto-pause stays off while the dialog runs. It is turned back on only in
				        // the resume branch.
				        PBMetaGameLogic.Instance.AutoPauseEnabled = false;

					    GBStateMachine MiracleMachine = new GBStateMachine( Machine );
					    MiracleMachine.AddState( new PBGameState_MiracleDialog( Controller ) );
					    MiracleMachine.Start( "Miracle Dialog" );

					    // Yielding the nested machine holds this loop until the dialog machine
					    // ends.
					    yield return MiracleMachine;
                    }
                    
                    // Player may have bought a miracle pill at the end of round to save himself.
				    if ( !PBMetaGameLogic.Instance.GameOver )
				    {
					    PBMetaGameLogic.Instance.AutoPauseEnabled = true;
                        
                        Controller.GameInput.StartInput( Machine );
                        
					    // On resume, Fezzik's rage is cleared and his AI restarted. The loop then
					    // waits for Westley's get-punched end animation before it goes back to
					    // polling.
					    PBStrengthGameLogic.Instance.ClearFezzikRage();
				
                        Controller.FezzikAI.StartAI();
                        
                        yield return Controller.Westley.EndGetPunched();

                        yield return GBYieldInstructions.ContinueImmediately;
                    }
                    else
                    {
                        // Player is truly finished with round; send data to Game Analytics
                        GBAnalytics.Instance.TrackDesignEventWithArea( PBSaveData.Instance.Globals.GetGameAnalyticsName(), PBSaveData.Instance.Globals.GetGameAnalyticsName(), "RoundReached", null, PBStrengthGameLogic.Instance.RoundNumber );
                        // DoDisable is called directly to stop input and AI and to turn off
                        // auto-pause before the machine is stopped.
                        DoDisable();
                        Machine.Stop();

                        yield return GBYieldInstructions.Stop;
                    }
                }
                else
                {
                    yield return GBYieldInstructions.ContinueUpdate;
                }
            }
		}
        
        public override string Name()
        {
            return NAME;
        }
    }
}
