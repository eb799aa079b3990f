/*
 * Starts the next round. It advances the round logic, stops input and the AI, closes the chest
 * after the first round, and plays a "Round N" title animation. DoAction waits for the title
 * animation's finish callback and then moves to Play; leaving the state hides the title.
 */
using System.Collections;
using Rentavel;

namespace DorriNix
{
    public class PBStrengthState_StartRound : PBStrengthState
	{
		public const string NAME = "Start_Round";

		public PBStrengthState_StartRound( PBStrengthGameController controller ) : base( controller ) 
		{
			
		}

		public override GBStartNextState DoEnable()
		{
            PBMetaGameLogic.Instance.AutoPauseEnabled = true;

            // Cleared on every entry, because this state object is reused for each round.
            finished = false;

            PBStrengthGameLogic.Instance.StartNextRound( Controller );
            
            Controller.GameInput.StopInput();

			Controller.FezzikAI.StopAI();
			
			// RoundNumber is read after StartNextRound, so it is the new round. Example: entering
			// round 2 animates the chest closed after the prize opened it at the end of round 1
			// and shows "Round 2". Round 1 skips the close.
			if( PBStrengthGameLogic.Instance.RoundNumber > 1 )
			{
				Controller.Chest.CloseChest();
			}

            Controller.RoundTitleText.SetText("Round " + PBStrengthGameLogic.Instance.RoundNumber);
            Controller.RoundTitleText.gameObject.SetActive(true);
            Controller.RoundTitleText.ResetAnimation();
            Controller.RoundTitleText.PlayAnimation(AnimationFinishedHandler);

			return null;
		}

		public override void DoDisable()
		{
            Controller.RoundTitleText.gameObject.SetActive(false);
		}

		public override IEnumerator DoAction()
		{
            while (!finished)
            {
                yield return GBYieldInstructions.ContinueUpdate;
            }

			yield return new GBStartNextState( PBStrengthState_Play.NAME );
		}

        public void AnimationFinishedHandler()
        {
            finished = true;
        }
        
        public override string Name()
        {
            return NAME;
        }

        private bool finished = false;
    }
}
