#region Namespaces
using UnityEngine;
using Rentavel;
#endregion




#region enum GBStepType
namespace Rentavel {	
	/// <summary>
	/// GB step type. Used for when a GSteppable object reaches the limits of the stepping field. This determines what it should do when this occurs.
	/// </summary>
	public enum GBStepType {
		/// <summary>
		/// CLAMP is 0, so an unset field holds CLAMP.
		/// </summary>
		CLAMP,
		WRAP,
		PING_PONG
	}
}
#endregion
