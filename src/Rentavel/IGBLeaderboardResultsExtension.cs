using UnityEngine;
using System.Collections.Generic;

namespace Rentavel {
	/// <summary>
	/// Extension helpers over leaderboard results for picking which scores to display.
	/// </summary>
	public static class IGBLeaderboardResultsExtension {
		/// <summary>
		/// True only when one of the returned entries belongs to the local player; an empty result
		/// set gives false.
		/// </summary>
		public static bool LocalUserIsInSearchRange (this IGBLeaderboardResults value) {

			for (int i = 0; i < value.Count; i++) {
				if (value.ScoreForIndex (i).Player.IsLocalPlayer) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns at most maxCount scores from the top of the results, swapping in the local
		/// player's score when it is outside the returned range and forceIncludeLocalUser is set.
		/// </summary>
		public static List<IGBLeaderboardScore> GetDisplayScores (
			this IGBLeaderboardResults value, 
			int maxCount = 0,
			bool forceIncludeLocalUser = true)
		{
			// Need to know how many are being shown in the display
			if (maxCount <= 0) {
				// Zero or negative maxCount means show every returned entry.
				maxCount = value.Count;
			}

			// Ensure we at least have one place holder in case everything is null.
			if (maxCount == 0) {
				// With no results at all, keeps one slot so the local player's score can still be
				// placed.
				maxCount = 1;
			}

			// Start by copying the top scores up to maxCount
			List<IGBLeaderboardScore> scores = new List<IGBLeaderboardScore> ();
			for (int i = 0; i < maxCount && i < value.Count; i++) {
				scores.Add (value.ScoreForIndex (i));
			}

			// The sorted leadboard results won't always contain the user's actual
			// score. If it doesn't, we want to include that score in the display list,
			// possibly by replacing the last element in the list.
			if (!value.LocalUserIsInSearchRange () && forceIncludeLocalUser) {

				// Insert into first position when user has a better rank
				// than the top displayed score.
				if (scores.Count > 0 && value.LocalPlayerScore.Rank < scores [0].Rank) {
					// Inserting can push the list one past maxCount, so the last entry is dropped
					// to keep the limit.
					scores.Insert (0, value.LocalPlayerScore);
					if (scores.Count > maxCount) {
						scores.RemoveAt (scores.Count - 1);
					}
				} 
				// Replace the last element when the list is full
				else if (scores.Count == maxCount) {
					// A full list gives up its lowest shown entry to the local player; for
					// example, maxCount 5 keeps the top four plus the player.
					scores [scores.Count - 1] = value.LocalPlayerScore;
				}
				// Append when a results slot is still free
				else {
					scores.Add (value.LocalPlayerScore);
				}

			}

			return scores;
		}
	}
}
