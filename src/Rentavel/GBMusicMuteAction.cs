#region Namespaces
using UnityEngine;
using Rentavel;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB music mute action.
	/// </summary>
	public enum GBMusicMuteAction
	{
		/// <summary>
		/// Stop is 0, so an unset field holds Stop.
		/// </summary>
		Stop,
		Pause,
		Continue
	}
}
