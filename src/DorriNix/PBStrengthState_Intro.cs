/*
 * Starts Fezzik's and Westley's intro animations on entry, then polls every update until both
 * characters are idle. It then moves to Start_Round.
 */
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBStrengthState_Intro : PBStrengthState
	{
		public const string NAME = "Intro";

		public PBStrengthState_Intro( PBStrengthGameController controller ) : base( controller ) 
		{
			
		}

		public override GBStartNextState DoEnable()
		{
            Controller.Fezzik.PlayIntro();
            Controller.Westley.PlayIntro();
   
			return null;
		}

		public override void DoDisable()
		{

		}

		public override IEnumerator DoAction()
		{
           // The loop continues while either character is not idle, so both must be idle at the
           // same check before the round starts.
           while ( !Controller.Fezzik.IsIdle() || !Controller.Westley.IsIdle() )
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }

			yield return new GBStartNextState( PBStrengthState_StartRound.NAME );
		}
        
        public override string Name()
        {
            return NAME;
        }
    }
}
