#region Namespaces
using UnityEngine;
using Rentavel;
#endregion




namespace Rentavel
{
	/// <summary>
	/// GB achievement type.
	/// </summary>
	public enum GBAchievementType
	{
		/// <summary>
		/// Cumulative is 0 and is the value of an unset field.
		/// </summary>
		Cumulative,			// Accumulate
		HighMark,			// High score is the best (will set only if score is greater than a previous score)
		LowMark				// Low score is the best (ex. in a racing game)
	}
}
