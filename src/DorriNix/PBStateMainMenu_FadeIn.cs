/*
 * Buttonless transition state that turns on the background fade object, plays its IN tween, then
 * moves to the state named by the string in Luggage, or to "Menu Main Page" when there is none.
 * Setting HasButtons to false makes base DoAction call GetNextState right after the in-animation
 * instead of waiting for input.
 */
using UnityEngine;
using Rentavel;
using System;

namespace DorriNix {
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBStateMainMenu_FadeIn : PBStateMainMenu_Base
	{
		public const string NAME = "Fade In";

		public PBStateMainMenu_FadeIn(){
		}

		// ===============================================
		public override GBStartNextState DoEnable()
		{
			base.DoEnable();

			this.HasButtons = false;

			Controller.Background.FadeOut.SetActive(true);

			if(!this.TweenCache.Contains(IN_TWEEN_TAG)) {
				this.TweenCache.Add(IN_TWEEN_TAG, GBTween.CreateFromObject(Controller.Background.FadeOut, IN_TWEEN_TAG, false));
			}

			return null;
		}

		// ===============================================
		protected override string GetNextState()
		{
			// Missing luggage and luggage that is not a string both fall back to the main page.
			string nextState = Luggage as string;

			if(nextState == null) {
				// Default fade out destination is the Main Menu Page.
				nextState = "Menu Main Page";
			}

			return nextState;
		}

		// IGNORE INPUT AND USE DEFAULT NEXT STATE ======================================
		protected override string ProcessEscapeKey()
		{
			return null;
		}

		// IGNORE INPUT AND USE DEFAULT NEXT STATE ======================================
		protected override string ProcessButtonPress(GBButton button)
		{
			return null;
		}

		// ===============================================
		public override void DoDisable ()
		{
			base.DoDisable ();

			// Hides the fade object again when the state is left.
			Controller.Background.FadeOut.SetActive(false);
		}

		// ===============================================
		public override string Name()
		{
			return NAME;
		}
	}
}
