/*
 * Returns the scene to its idle layout between runs and then moves on to the slideshow. It resets
 * hearts, the GUI and Buttercup, hides touch splashes, enemies, the missed-click area and the wave
 * banners, and shows the scenery. The eel round counters are not reset here; New Game does that.
 */
using UnityEngine;
using Rentavel;

namespace DorriNix
{
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
public class PBEelState_Reset : PBEelState
{
    // FIELDS
	#region FIELDS
    
	public const string NAME = "Reset";
    
    #endregion
	//=======================================//

    // METHODS
	#region METHODS

	public PBEelState_Reset(PBEelGameController controller) : base(controller)
	{
	}
    public override Rentavel.GBStartNextState DoEnable()
    {
        //reset plugins
        Rentavel.GBNativeActivityIndicator.HideActivityIndicator();

        PBMetaGameLogic.Instance.ResetMetaLogic(PBEelGameLogic.STARTING_HEARTS);
        Controller.Gui.ResetGUI();
        
        Controller.SceneRoot.SetActive(true);
        // Touch splashes are hidden and input is turned off so taps do nothing until Play enables
        // them.
        Controller.TouchSplashes.gameObject.SetActive(false, GBActiveScopeFlags.Nested, false);
        Controller.TouchSplashes.EnableInput = false;
        Controller.Buttercup.gameObject.SetActive(true, GBActiveScopeFlags.Nested, false);
        Controller.Buttercup.ResetLogic();

        // eels and background
        Controller.EnemiesRoot.SetActive(false, GBActiveScopeFlags.Nested, false);
        // The missed-click area stays off until Play turns it on.
        Controller.MissedClick.SetActive(false);
        Controller.SceneryRoot.SetActive(true, GBActiveScopeFlags.Nested, false);
        
        Controller.WaveTitleAnim.gameObject.SetActive(false);
        Controller.WaveDescriptionAnim.gameObject.SetActive(false);
        Controller.WaveTipAnim.gameObject.SetActive(false);

    	return new Rentavel.GBStartNextState("Slideshow");
    }
    public override string Name()
    {
        return NAME;
    }
    
	#endregion
	
    }

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
}
