namespace DorriNix
{
	using System.Collections;
	using Rentavel;
	using UnityEngine;

	public class PBGameState_Slideshow : PBGameState
	{
		public const string NAME = "Slideshow";
		
		public PBGameState_Slideshow( PBGameController controller )
		: base ( controller )
		{
		}
	
		/// <summary>
		/// Starts the slideshow with the controller, then waits for Fire1 or the slideshow's end.
		/// It moves to instructions when the saved ShowInstructions flag is set, and otherwise
		/// straight to the show HUD state. Leaving destroys the slideshow.
		/// </summary>
		public override GBStartNextState DoEnable()
		{
			this.ControllerBase.Gui.Slideshow.Start(this.ControllerBase);
			
			return null;
		}
		
		public override void DoDisable()
		{
			this.ControllerBase.Gui.Slideshow.Destroy();
		}
		
		public override IEnumerator DoAction()
		{
			while(true)
			{ 
				if( GBSingletonMonoBehaviour<GBInput>.Instance.GetButtonDown(GBInputTypes.Fire1) || this.ControllerBase.Gui.Slideshow.Finished() )
				{
					yield return this.DoNextState();
				}
				yield return GBYieldInstructions.ContinueUpdate;
			}
		}

		private YieldInstruction DoNextState()
		{
			// The saved setting decides whether instructions appear before play.
			if( PBSaveData.Instance.Globals.ShowInstructions.Value )
			{
				return new GBStartNextState( PBGameState_Instructions.NAME );
			}

			return new GBStartNextState( PBGameState_ShowHud.NAME );
		}
		
		public override string Name()
		{
			return NAME;
		}
	} // PBGameState_Slideshow
}
