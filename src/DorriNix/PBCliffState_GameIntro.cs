/*
 * Runs the opening sequence. It starts the intro animations with sound, sends Fezzik out and turns
 * scrolling on. It then polls the Westly intro animator every update until its first layer passes
 * normalized time 1. At that point it swaps the intro figure for the playable Westly, limits input
 * to the climb placement and hands over to Play.
 */
using UnityEngine;
using System.Collections;

using Rentavel;

namespace DorriNix
{

	public class PBCliffState_GameIntro : PBCliffState
	{
		public const string NAME = "Game_Intro";
		
		public PBCliffState_GameIntro(PBCliffGameController controller) : base(controller)
		{

		}

		public override GBStartNextState DoEnable()
		{
			ResetIntroAnims(false);
			Controller.Fezzik.ResetPosition();
			Controller.Fezzik.Exit();

			Controller.Scroller.On = true;

			return null;
		}

		public override void DoDisable()
		{
			Controller.WestlyIntroAnimator.gameObject.SetActive(false);
		}

		public override IEnumerator DoAction()
		{
			while(true)
			{
				AnimatorStateInfo animInfo = Controller.WestlyIntroAnimator.GetCurrentAnimatorStateInfo(0);

				// Normalized time counts completed loops, so any value above 1 means the clip has
				// played through once.
				if(animInfo.normalizedTime <= 1f)
				{
					//	Wait for intro animations to finish
	
					yield return GBYieldInstructions.ContinueUpdate;
				}
				else
				{
					//	Finish intro and start game
					
					Controller.WestlyIntroAnimator.gameObject.SetActive(false);
					
					Controller.Westly.gameObject.ForceSetActive(true, GBActiveScopeFlags.Nested);
					Controller.Westly.Restart(Controller.Scroller);
					Controller.Input.SetLowerLimit(Controller.Scroller.WestlyClimbPlacement);
					Controller.Westly.Climb();

					yield return new GBStartNextState(PBCliffState_Play.NAME);
				}
			}
		}

		public override string Name()
		{
			return NAME;
		}
	}

}
