/*
 * Returns the cliff scene to an idle setup and moves straight on to the Slideshow state. It hides
 * the activity indicator, resets meta logic and the GUI, and activates the scene and scenery. It
 * also stops and reconfigures the scroller, disengages input, freezes the intro, hides Westly and
 * the wave text, and shows a stopped Fezzik.
 */
using UnityEngine;

using Rentavel;

namespace DorriNix
{
	public class PBCliffState_Reset : PBCliffState
	{
		public const string NAME = "Reset";

		public PBCliffState_Reset(PBCliffGameController controller) : base(controller)
		{

		}

		public override GBStartNextState DoEnable()
		{
			GBNativeActivityIndicator.HideActivityIndicator();
			
			GBSingletonMonoBehaviour<PBMetaGameLogic>.Instance.ResetMetaLogic(1);

			Controller.Gui.ResetGUI();


			Controller.SceneRoot.SetActive(true);
			
			Controller.Scenery.ForceSetActive(true, GBActiveScopeFlags.All);

			Controller.Scroller.On = false;
			Controller.Scroller.ConfigScroller();
			
			Controller.Input.Engaged = false;

			ResetIntroAnims(true);
			
			Controller.Westly.gameObject.SetActive(false);

			Controller.Fezzik.gameObject.ForceSetActive(true, GBActiveScopeFlags.Self);
			Controller.Fezzik.Stop();
			
			Controller.WaveText.gameObject.SetActive(false);

			return new GBStartNextState("Slideshow");
		}

		public override string Name()
		{
			return NAME;
		}
	}

}
