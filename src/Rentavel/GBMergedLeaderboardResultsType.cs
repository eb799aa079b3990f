#region Namespaces
using UnityEngine;
#endregion




namespace Rentavel
{
	/// <summary>
	/// GB merged leaderboard results type.
	/// </summary>
	public enum GBMergedLeaderboardResultsType
	{
		/// <summary>
		/// Explicit 0 and 1; FAVOR_NONE is the value of an unset field.
		/// </summary>
		FAVOR_NONE = 0,
		FAVOR_BASE_SET = 1
	}
}
