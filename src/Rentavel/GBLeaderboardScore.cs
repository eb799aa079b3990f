/*
 * Formats a whole score with group separators and no decimals, using the current culture.
 */
using UnityEngine;
using System.Globalization;

namespace Rentavel {
	public static class GBLeaderboardScore {
		public static string FormatIntegerScore (long score) {

			return score.ToString ("N0", CultureInfo.CurrentCulture);
		}
	}
}
