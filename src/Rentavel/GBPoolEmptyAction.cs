#region Namespaces
using UnityEngine;
#endregion




#region enum GBPoolEmptyAction
namespace Rentavel
{
	/// <summary>
	/// GB pool empty action.
	/// </summary>
	public enum GBPoolEmptyAction {
		/// <summary>
		/// Ignore is 0, so an unset field holds Ignore.
		/// </summary>
		Ignore,		//don't do anything
		Recycle,	//if pool is empty, take the first item and recycle it
		Error		//log an error
	};
}
#endregion
