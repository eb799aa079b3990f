/*
 * Returns the strength game to its idle look. It hides the activity indicator, resets the meta
 * logic and GUI, activates the scene, turns off tutorial hints and both texts, resets the meter
 * and closes the chest. It then requests Slideshow directly from DoEnable.
 */
using Rentavel;

namespace DorriNix
{
    public class PBStrengthState_Reset : PBStrengthState 
	{
		public const string NAME = "Reset";

		public PBStrengthState_Reset( PBStrengthGameController controller ) : base( controller ) 
		{
			
		}

		public override GBStartNextState DoEnable()
		{
			GBNativeActivityIndicator.HideActivityIndicator();

            PBMetaGameLogic.Instance.ResetMetaLogic( 1 );
						
			Controller.Gui.ResetGUI();

			// The scene root is activated with All scope before the objects beneath it are set up.
			Controller.SceneRoot.SetActive( true, GBActiveScopeFlags.All );
				
			Controller.Tutorial.AllOff();

            Controller.FezzikHealthMeter.ResetMeter();

            Controller.RoundTitleText.gameObject.SetActive(false);
            Controller.PrizeText.gameObject.SetActive(false);
            Controller.Chest.CloseChestImmediately();

			return new GBStartNextState( "Slideshow" );
		}
        
        public override string Name()
        {
            return NAME;
        }
    }
}
