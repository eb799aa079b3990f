/*
 * Activates the HUD root, waits for the HUD to slide in, enables the HUD buttons and then hands
 * over to the play state named by the controller. The slideshow, instructions and game over replay
 * all route through this state.
 */
namespace DorriNix
{
	using System.Collections;
	using Rentavel;

	public class PBGameState_ShowHud : PBGameState
	{
		public const string NAME = "Show_Hud";
		
		public PBGameState_ShowHud( PBGameController controller )
		: base ( controller )
		{
		}

		public override IEnumerator DoAction()
		{
			this.ControllerBase.Gui.Hud.root.SetActive( true );
			yield return this.ControllerBase.Gui.Hud.ShowHud( this.ControllerBase );
			this.ControllerBase.EnableHudButtons();

			yield return new GBStartNextState( this.ControllerBase.GetPlayStateName() );
		}
		
		public override string Name()
		{
			return NAME;
		}
	} // PBGameState_ShowHud
}
