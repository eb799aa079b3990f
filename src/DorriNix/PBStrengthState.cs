/*
 * Base class for the strength game's states, keeping a typed PBStrengthGameController that the
 * subclasses use.
 */
using Rentavel;

namespace DorriNix
{
	public abstract class PBStrengthState : PBGameState 
	{
        public PBStrengthState( PBStrengthGameController controller ) : base( controller )
        {
            Controller = controller;
        }

    	public	PBStrengthGameController	Controller
		{
			get;
			private set;
		}
    }
}
