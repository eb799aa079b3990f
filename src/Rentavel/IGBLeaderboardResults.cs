/*
 * A read-only leaderboard page: title, returned and requested counts, indexed scores, and the
 * local player's score.
 */
namespace Rentavel
{
	public interface IGBLeaderboardResults
	{
		string Title { get; }
		int Count { get; }
		int RequestedCount { get; }
		IGBLeaderboardScore ScoreForIndex( int i );
		IGBLeaderboardScore LocalPlayerScore { get; }
	}
}
