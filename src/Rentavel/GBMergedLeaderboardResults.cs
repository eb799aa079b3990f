using System;
using System.Collections.Generic;

namespace Rentavel
{
	public class GBMergedLeaderboardResults : GBDeviceLeaderboardResults
	{
		/// <summary>
		/// Base scores go first, then extra scores chosen by type, then everything is resorted and
		/// trimmed to the base set's RequestedCount.
		/// </summary>
		public GBMergedLeaderboardResults(IGBLeaderboardResults baseSet, bool higherIsBetter, GBMergedLeaderboardResultsType type = GBMergedLeaderboardResultsType.FAVOR_NONE, params IGBLeaderboardScore[] additionalScores) : base(baseSet, higherIsBetter)
		{
			Type = type;

			// Insert raw base set first
			List<IGBLeaderboardScore> scoreList = new List<IGBLeaderboardScore>();
			for (int i = 0; i < baseSet.Count; ++i)
			{
				scoreList.Add(baseSet.ScoreForIndex(i));
			}

			scoreList.Sort(SortByScore);

			for(int i = 0; i < scoreList.Count; ++i)
			{
				Scores.Add(scoreList[i]);
			}

			switch(type)
			{
				case GBMergedLeaderboardResultsType.FAVOR_NONE:
				{
					for(int i = 0; i < additionalScores.Length; ++i)
					{
						Scores.Add(additionalScores[i]);
					}
				}
				break;
				case GBMergedLeaderboardResultsType.FAVOR_BASE_SET:
				{
					// Figure out how many scores we have left to snag, then grab those best scores
					int scoreRemainder = baseSet.RequestedCount - baseSet.Count;

					List<IGBLeaderboardScore> appendableScores = new List<IGBLeaderboardScore>();
					appendableScores.AddRange(additionalScores);
					appendableScores.Sort(SortByScore);
					for(int i =0; i < scoreRemainder && i < appendableScores.Count; ++i)
					{
						Scores.Add(appendableScores[i]);
					}

				}
				break;
			}

			Scores.Sort(SortByScore);
			while(Scores.Count > baseSet.RequestedCount)
			{
				Scores.RemoveAt(Scores.Count - 1);
			}
			
			// Numbering starts at the first base score's rank after sorting, or 1 when the base
			// set is empty, so merged extras shift later ranks.
			int first = scoreList.Count == 0 ? 1 : scoreList[0].Rank;
			
			// Since the scores are sorted, it is safe to believe the display
			// order that the library wants to use.
			for(int i = 0; i < Scores.Count; ++i)
			{
				Scores[i].Rank = first;
				first++;
			}
		}

		public GBMergedLeaderboardResultsType Type { get; private set; }
	}
}
