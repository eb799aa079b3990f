#region Namespaces
using UnityEngine;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB rect spawn point pool type.
	/// </summary>
	public enum GBRectSpawnPointPoolType {
		/// <summary>
		/// Continuous is 0 and is the unset value; Grid is 1.
		/// </summary>
		Continuous, Grid
	}
}
