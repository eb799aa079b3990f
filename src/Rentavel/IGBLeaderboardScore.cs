/*
 * One leaderboard entry: its player, raw and formatted value, and a rank that callers can also
 * set.
 */
namespace Rentavel
{
	public interface IGBLeaderboardScore
	{
		IGBPlayer Player { get; }
		long Value { get; }
		string FormattedValue { get; }
		int Rank { get; set; }
	}
}
