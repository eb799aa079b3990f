using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Fake leaderboard score.  Assumes that the player name and photo will
	/// be stored as an enumerable resource in the res directory.
	/// </summary>
	public class GBFakeLeaderboardScore : IGBLeaderboardScore
	{
		private IGBPlayer _player;
		private long _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="Rentavel.GBFakeLeaderboardScore"/> class.
		/// </summary>
		/// <param name="score">Score.</param>
		/// <param name="rank">Rank.</param>
		/// <param name="player">Player.</param>
		public GBFakeLeaderboardScore(long score, int rank, GBFakePlayer player)
		{
			_value = score;
			Rank = rank;
			_player = player;
		}
		
		/// <summary>
		/// Gets the player for this score.
		/// </summary>
		/// <value>The player.</value>
		public IGBPlayer Player { get { return _player; } }

		public long Value { get { return _value; } }
		
		/// <summary>
		/// Gets a formatted text representation of the integer score.
		/// </summary>
		/// <value>The formatted value.</value>
		public string FormattedValue { get { return GBLeaderboardScore.FormatIntegerScore(Value); } }
		
		/// <summary>
		/// Gets or sets the rank for this object, starting with position 1.
		/// </summary>
		/// <value>The rank.</value>
		public int Rank { get; set; }
		
		/// <summary>
		/// Gets a string representation of this object
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString()
		{
			// Throws if player is null.
			return string.Empty + Rank + ") " + _player.ToString() + "=" + FormattedValue;
		}
	}
}
