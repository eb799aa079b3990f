/*
 * Offline game services for testing. Authentication succeeds at once, UI calls do nothing,
 * reporting reports success, and LoadScores builds a made-up leaderboard. The made-up scores go
 * through GBDeviceLeaderboardResults, which sorts them, trims them to the requested count and
 * renumbers ranks from the lowest given rank. The two constructors set different debug switches,
 * and the field initializers cover the rest.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rentavel
{
	/// <summary>
	/// A local (offline) implementation of the game services interface designed for use
	/// during the testing phase, regardless of the final target platform.
	/// </summary>
	public class GBTestGameServices : GBGameServicesBase
	{
		public GBTestGameServices(string name, bool enable = true) : base(name) 
		{ 
			// With enable false, every LoadScores call fails. The other constructor leaves this
			// false, so loading always succeeds there.
			debug_LoadScoreError = !enable;
		}

		public GBTestGameServices(string name, uint maxScoresToReturn, bool includeLocalPlayer = true) : base(name) 
		{ 
			debug_MaxScoresReturned = maxScoresToReturn;
			debug_IncludeLocalUserInResults = includeLocalPlayer;
		}

		public override bool IsAuthenticated { get { return _isAuthenticated; } }

		public override void Authenticate(bool usesLeaderboards, bool usesAchievements)
		{
			_isAuthenticated = true;

			// Create a local player
			_localPlayer = new GBDevicePlayer("Me");

			OnAuthenticateFinished(null);
		}
		
		public override void ShowGameServicesUI()
		{
		}

		public override void ShowLeaderboardUI (string leaderboardID)
		{
		}
		
		public override void ShowSignInUI ()
		{
		}

		public override void ShowAchievementsUI ()
		{
		}
		
		public override void ReportScore(string leaderboardID, long score)
		{
			OnReportScoreFinished(null);
		}

		public override void ReportAchievement(string achievementID, int stepsCompleted, double percentComplete)
		{
			OnReportScoreFinished(null);
		}

		public override void ShowBanner(string title, string message)
		{
			Log ("Show banner not supported for " + Name + ".");
		}

		public override void LoadScores(string leaderboardID, uint startRank, uint endRank, bool friendsOnly)
		{
			// Friends-only listings use plain names. All other listings wrap each name with
			// WrapInAppleLeaderboardQuotes, so TestPlayer2 appears either bare or between its
			// fixed marks.
			string playerPrefix = friendsOnly ? debug_TesterNameBase : WrapInAppleLeaderboardQuotes(debug_TesterNameBase);

			if(debug_LoadScoreError)
			{
				OnLoadScoresFinished(null, new GBGameServicesError("LoadScores not enabled for Test Services.", GBGameServicesError.UNKNOWN_ERROR, "Rentavel"));
			}
			else
			{
				int localUserScore = 7;

				List<IGBLeaderboardScore> scores = new List<IGBLeaderboardScore>();

				// The rank range is inclusive and capped by debug_MaxScoresReturned. Ranks 1 to 25
				// need 25 results and get all 25 under the default cap of 1000, but only 10 if the
				// cap is 10.
				uint totalResultsNeeded = endRank - startRank + 1;
				uint resultsToReturn = debug_MaxScoresReturned < totalResultsNeeded ? debug_MaxScoresReturned : totalResultsNeeded;

				if(!debug_IncludeLocalUserInResults)
				{
					for(int i =0; i < resultsToReturn; ++i)
					{
						GBTestPlayer player = new GBTestPlayer(playerPrefix + (i + 1), debug_PhotoUrl, friendsOnly);
						// Scores fall as i rises, so the list is already highest-first; with 3
						// results and a base of 1000 the values are 3000, 2000 and 1000.
						GBDeviceScore score = new GBDeviceScore(debug_TesterScoreBase * (resultsToReturn - i), (int)startRank + i, player);
						scores.Add(score);
					}

					// The local score sits one rank past the range and is not added to the list,
					// so it appears only as LocalPlayerScore.
					GBDeviceScore localUserScorePlaceholder = new GBDeviceScore(localUserScore, (int)endRank + 1, GBGameServices.Instance.LocalPlayer);

					GBDeviceLeaderboardResults t_Results = new GBDeviceLeaderboardResults(leaderboardID, scores, localUserScorePlaceholder, (int)totalResultsNeeded);

					OnLoadScoresFinished(t_Results, null);
				}
				else
				{
					// The local player takes the first slot with a score of 7. Because the other
					// scores start at 1000, the results sort moves it last; for example, ranks 1
					// to 3 give 2000, 1000 and 7, ranked 1, 2 and 3.
					GBDeviceScore localUserScorePlaceholder = new GBDeviceScore(localUserScore, (int)startRank, GBGameServices.Instance.LocalPlayer);
					
					for(int i =0; i < resultsToReturn; ++i)
					{
						if(i == 0)
						{
							scores.Add(localUserScorePlaceholder);
						}
						else
						{
							GBTestPlayer player = new GBTestPlayer(playerPrefix + (i + 1), debug_PhotoUrl, friendsOnly);
							GBDeviceScore score = new GBDeviceScore(debug_TesterScoreBase * (resultsToReturn - i), (int)startRank + i, player);
							scores.Add(score);
						}
					}
					
					GBDeviceLeaderboardResults t_Results = new GBDeviceLeaderboardResults(leaderboardID, scores, localUserScorePlaceholder, (int)totalResultsNeeded);
					
					OnLoadScoresFinished(t_Results, null);
				}
			}
		}

		// From: http://unicode.org/faq/writingsystems.html#Arabic
		public static string WrapInAppleLeaderboardQuotes(string name)
		{
			// Puts a fixed pair of Unicode marks on each side of the name; only listings that are
			// not friends-only use it.
			return "\u200E\u201C" + name + "\u202C\u201D";
		}
		
		private bool debug_LoadScoreError;
		private bool _isAuthenticated = false;
		private bool debug_IncludeLocalUserInResults = true;
		private uint debug_MaxScoresReturned = 1000;
		private string debug_PhotoUrl = "http://testimages.example/TestUserImage_large.png";
		private string debug_TesterNameBase = "TestPlayer";
		private int debug_TesterScoreBase = 1000;
	}
}
