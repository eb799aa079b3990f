/*
 * Shows the miracle dialog as a modal step. On entry it disables the HUD buttons, listens for
 * MiracleDialogClose and animates the dialog on. When the close event sets the flag, the action
 * animates the dialog off, re-enables the HUD buttons, drops the listener and stops the machine.
 * DoDisable runs the same cleanup.
 */
namespace DorriNix
{
	using System.Collections;
	using System;
	using Rentavel;

	public class PBGameState_MiracleDialog : PBGameState
	{
		public const string NAME = "Miracle Dialog";

		private bool autoClose = false;

		public PBGameState_MiracleDialog( PBGameController controller )
		:
			base( controller )
		{
		}
	
		public override GBStartNextState DoEnable()
		{
			this.ControllerBase.DisableHudButtons();
			// Added on every entry; p_Disable removes it.
			this.ControllerBase.Gui.MiracleDialog.MiracleDialogClose += this.DoCloseDialog;
			this.ControllerBase.Gui.MiracleDialog.AnimateOn(this.ControllerBase);
			// The flag is cleared on entry so a close from an earlier showing does not end this
			// one at once.
			this.autoClose = false;
			
			return null;
		}
		
		public override void DoDisable()
		{
			this.p_Disable();
		}

		private void p_Disable()
		{
			this.ControllerBase.EnableHudButtons();
			this.ControllerBase.Gui.MiracleDialog.MiracleDialogClose -= this.DoCloseDialog;
		}

		private void DoCloseDialog( object sender, EventArgs args )
		{
			this.autoClose = true;
		}
		
		public override IEnumerator DoAction()
		{
			while( true )
			{ 
				if( this.autoClose )
				{
					yield return this.ControllerBase.Gui.MiracleDialog.AnimateOff( this.ControllerBase);
					this.p_Disable(); // disables the close listener which the animateOff call won't when triggered the 2nd time
					// Stops this state's machine instead of switching to another state.
					this.Machine.Stop();
				}
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}
		
		public override string Name()
		{
			return NAME;
		}
	} // PBGameState_MiracleDialog
}
