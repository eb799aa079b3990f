#region Namespaces
using UnityEngine;
using Rentavel;
#endregion



namespace Rentavel
{
	/// <summary>
	/// GB encode format.
	/// </summary>
	public enum GBEncodeFormat
	{
		/// <summary>
		/// Binary is 0 and holds in an unset field; Auto comes last at 3.
		/// </summary>
		Binary,
		BinaryString,
		JSON,
		Auto
	}
}
