/*
 * Rating prompt with OK and Never buttons. Callers attach their handlers with EnableButtons and
 * detach the same delegates with DisableButtons; Activate and Deactivate do nothing here.
 */
using Rentavel;
using System;
using UnityEngine;

namespace DorriNix{
	///////////////////////////////////////////////////////////////////////////////////////////
	public class PBRateDialog : PBMiniDialog
	{
		public GBButton OkButton;
		public GBButton NeverButton;

		/// <summary>
		/// Handlers are added without removing earlier ones, so calling this twice makes each
		/// handler fire twice per press.
		/// </summary>
		public void EnableButtons(EventHandler okHandler, EventHandler neverHandler) {
			OkButton.Triggered += okHandler;
			NeverButton.Triggered += neverHandler;
		}

		public void DisableButtons(EventHandler okHandler, EventHandler neverHandler) {
			OkButton.Triggered -= okHandler;
			NeverButton.Triggered -= neverHandler;
		}

		protected override void Activate(IGBCoroutineController controller) {
			
			
		}

		protected override void Deactivate(){

		}
	}
}
