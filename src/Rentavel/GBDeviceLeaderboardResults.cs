using System;
using System.Collections.Generic;

namespace Rentavel
{
	/// <summary>
	/// General purpose class wrapper for leaderboard results.  Used by any Game Services provider that
	/// does not provide a device-specific leaderboard response.
	/// </summary>
	public class GBDeviceLeaderboardResults : IGBLeaderboardResults
	{
		private string _title = null;
		private int _requestedCount = -1;
		private IGBLeaderboardScore _localPlayerScore = null;

		/// <summary>
		/// Copies only title, requested count and local score; subclasses must fill Scores
		/// themselves.
		/// </summary>
		protected GBDeviceLeaderboardResults(IGBLeaderboardResults baseSet, bool higherIsBetter)
		{
			Scores = new List<IGBLeaderboardScore>();
			_title = baseSet.Title;
			_requestedCount = baseSet.RequestedCount;
			_localPlayerScore = baseSet.LocalPlayerScore;
			HigherIsBetter = higherIsBetter;
		}

		public GBDeviceLeaderboardResults(string title, List<IGBLeaderboardScore> scores, IGBLeaderboardScore localPlayerScore, int requestedCount = -1, bool higherIsBetter = true)
		{
			// -1 means keep every score given, e.g. 5 scores give a requestedCount of 5.
			if(requestedCount == -1)
			{
				requestedCount = scores.Count;
			}

			Scores = new List<IGBLeaderboardScore>();
			_title = title;
			_localPlayerScore = localPlayerScore;
			_requestedCount = requestedCount;
			HigherIsBetter = higherIsBetter;
			 
			Scores.AddRange(scores);
			Scores.Sort(SortByScore);
						
			// After sorting best-first, trimming from the end drops the worst, e.g. 12 scores with
			// requestedCount 10 keep the top 10.
			while(Scores.Count > requestedCount)
			{
				Scores.RemoveAt(Scores.Count - 1);
			}
			
			// Ranks are renumbered from the lowest incoming rank, e.g. input ranks 11 to 20 start
			// the result at 11; empty input starts at 1.
			int first = scores.Count == 0 ? 1 : scores[0].Rank;
			for(int i = 1; i < scores.Count; ++i)
			{
				if(scores[i].Rank < first)
				{
					first = scores[i].Rank;
				}
			}
			
			// Since the scores are sorted, it is safe to believe the display
			// order that the library wants to use.
			for(int i = 0; i < Scores.Count; ++i)
			{
				// This writes into the score objects passed in, so the caller's instances have
				// their Rank changed as well.
				Scores[i].Rank = first;
				first++;
			}
		}
		
		public string Title { get {  return _title; } }
		public int Count { get { return Scores.Count; } }
		public int RequestedCount { get { return _requestedCount; } }
		public IGBLeaderboardScore ScoreForIndex(int i) { return Scores[i]; }
		protected List<IGBLeaderboardScore> Scores { get; set; }
		public IGBLeaderboardScore LocalPlayerScore { get { return _localPlayerScore; } }

		public bool HigherIsBetter { get; private set; }
		/// <summary>
		/// Sorts best first; nulls go last, and on a tie the local player goes ahead of others.
		/// </summary>
		protected int SortByScore(IGBLeaderboardScore a, IGBLeaderboardScore b)
		{
			const int B_FIRST = 1;
			const int A_FIRST = -1;
			
			// if we get NULL, bail with the order
			if(null == a && null == b)
			{
				return 0;
			}
			
			if(null == a)
			{
				return B_FIRST;
			}
			
			if(null == b)
			{
				return A_FIRST;
			}
			
			// Compared rather than subtracted, so a long difference cannot wrap.
			int ret = a.Value.CompareTo(b.Value);
			
			// When using higher is better, we want to flip comparison
			if(HigherIsBetter) ret *= -1;
			
			if(0 == ret)
			{
				// in the event of a tie, put the local player at the top of the list
				if(a.Player.IsLocalPlayer && b.Player.IsLocalPlayer)
				{
					// do nothing (doesn't actually have to be displayed, but is "tied" in pool)
				}
				else if(a.Player.IsLocalPlayer)
				{
					ret = A_FIRST;
				}
				else if(b.Player.IsLocalPlayer)
				{
					ret = B_FIRST;
				}
			}
			
			return ret;
		}
	}
}
