#region Namespaces
using UnityEngine;
#endregion



namespace Rentavel
{
	/// <summary>
	/// An interface that indicates that a particular class is a Rentavel singleton.
	/// </summary>
	public interface IGBAutoCreateSingleton {
		/// <summary>
		/// Each implementer supplies its singleton's name, its hide flags and whether it persists
		/// across scene loads.
		/// </summary>
		string SingletonName();
		HideFlags SingletonHideFlags();
		bool DontDestroyOnLoad();
	}
}
