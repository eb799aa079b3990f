/*
 * Shows the instructions dialog on entry, then waits for Fire1, moves the dialog off and switches
 * to the show HUD state. Leaving the state destroys the dialog.
 */
namespace DorriNix
{
	using System.Collections;
	using Rentavel;

	public class PBGameState_Instructions : PBGameState
	{
		public const string NAME = "Instructions";
		
		public PBGameState_Instructions( PBGameController controller )
		: base ( controller )
		{
		}
	
		public override GBStartNextState DoEnable()
		{
			this.ControllerBase.Gui.Instructions.PrepForDisplay();

			this.ControllerBase.Gui.Instructions.MoveOn(ControllerBase);
			return null;
		}
		
		public override void DoDisable()
		{
			this.ControllerBase.Gui.Instructions.Destroy();
		}
		
		public override IEnumerator DoAction()
		{
			while(true)
			{ 
				// Checked once per update; GetButtonDown fires only on the press itself.
				if( GBSingletonMonoBehaviour<GBInput>.Instance.GetButtonDown(GBInputTypes.Fire1) )
				{
					yield return this.ControllerBase.Gui.Instructions.MoveOff( this.ControllerBase );
					yield return new GBStartNextState( PBGameState_ShowHud.NAME );
				}
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}
		
		public override string Name()
		{
			return NAME;
		}
	} // PBGameState_Instructions
}
