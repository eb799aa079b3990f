/*
 * State that shows the About dialog over the Options page and returns to "Options Page" on the
 * close button or Escape. Entering activates the Options page, shows the dialog and caches its in
 * and out tweens. Leaving deactivates the Options page again.
 */
using UnityEngine;
using Rentavel;
using System;

namespace DorriNix {
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBStateMainMenu_AboutDialog : PBStateMainMenu_Base
	{
		public const string NAME = "About Dialog";

		public PBStateMainMenu_AboutDialog(){
		}

		// ===============================================
		public override GBStartNextState DoEnable()
		{
			base.DoEnable();

			// Show Panel
			Controller.Options.Activate();
			Controller.Options.AboutDialog.SetActive(true);

			// The tweens are built once per state instance, and later visits reuse the cached
			// entries.
			if(!this.TweenCache.Contains(IN_TWEEN_TAG)) {
				this.TweenCache.Add(IN_TWEEN_TAG, GBTween.CreateFromObject(Controller.Options.AboutDialog, IN_TWEEN_TAG, false));
				this.TweenCache.Add(OUT_TWEEN_TAG, GBTween.CreateFromObject(Controller.Options.AboutDialog, OUT_TWEEN_TAG, false));
			}

			// This is registered after base.DoEnable cleared the button list. It is the only
			// button, so ProcessButtonPress returns null for anything else and the base loop keeps
			// waiting.
			this.RegisterButton(Controller.Options.AboutDialogCloseBtn);

			return null;
		}

		public override void DoDisable ()
		{
			base.DoDisable ();

			Controller.Options.Deactivate();
		}

		// ===============================================
		protected override string ProcessEscapeKey()
		{
			return "Options Page";
		}

		// ===============================================
		protected override string ProcessButtonPress(GBButton button)
		{
			if(button == Controller.Options.AboutDialogCloseBtn) {
				return "Options Page";
			}

			return null;
		}


		// ===============================================
		public override string Name()
		{
			return NAME;
		}
	}
}
