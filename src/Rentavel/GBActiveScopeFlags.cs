#region Namespaces
using UnityEngine;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB active scope flags.
	/// </summary>
	[System.Flags]
	public enum GBActiveScopeFlags
	{
		/// <summary>
		/// Each member is one bit and they combine with |; All is its own bit, 32, not the union of
		/// the other five.
		/// </summary>
		Self = 1 << 0,
		Children = 1 << 1,
		Progeny = 1 << 2,
		Ancestors = 1 << 3,
		Nested = 1 << 4,
		All = 1 << 5
	}
}
