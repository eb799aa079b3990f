using UnityEngine;
using Ext = Rentavel.GBDictionaryExtension;

namespace Rentavel
{
	// This is a simple GBState with a default "next state name" settable as data.
	// The method DoNextState() returns a yieldInstruction that starts that state.
	// Subclass to provide custom behaviour.
	// Limitations:
	// -	state machine can only have one 'SimpleState' per name
	public abstract class GBStateSimple : GBState
	{
		// This is not used in a "constant" manner, because it can be useful to change
		//	and re-use a state rather than instantiating it fresh.
		public string nextState;

		#region Virtual methods
		// Notification for when state is switched into.
		public virtual GBStartNextState OnEnable()
		{
			return null;
		}
		// This is a strategy / modularization member for subclasses to implement.
		public virtual YieldInstruction DoNextState()
		{
			// nextState is read at call time. The instruction carries no luggage.
			return new GBStartNextState( nextState );
		}
		#endregion Virtual methods
	}
}
