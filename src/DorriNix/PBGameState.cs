/*
 * Base game state that keeps the controller it was built with, for GUI and machine access.
 */
namespace DorriNix
{
	using Rentavel;

	public abstract class PBGameState : GBState
	{
		public PBGameState( PBGameController controller )
		{
			this.ControllerBase = controller;
		}
		public PBGameController ControllerBase { get; private set; }
	}
}
