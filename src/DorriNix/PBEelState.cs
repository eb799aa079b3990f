/*
 * Base for the eel game's states, keeping the controller they share.
 */
namespace DorriNix
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
public abstract class PBEelState : PBGameState
{
    // FIELDS
    #region FIELDS
    
    #endregion
	//=======================================//

	// PROPERTIES
    #region PROPERTIES
    
    public PBEelGameController Controller { get; private set; }

    #endregion
    //=======================================//

    // METHODS
    #region METHODS
    
    public PBEelState(PBEelGameController controller) : base(controller)
	{
        // Kept with its eel-specific type so derived states can reach the controller's pools and
        // scene objects without a cast.
        Controller = controller;
	}

    #endregion
    ///////
  }
}
    /////////////////////////////////////////////////////////////////////////////////////////////////////////////
