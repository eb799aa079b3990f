using UnityEngine;

namespace Rentavel
{
	/// <summary>
	/// Device score.  The most common implementation of the IGBLeaderboardScore interface.
	/// </summary>
	public class GBDeviceScore : IGBLeaderboardScore
	{
		private IGBPlayer _player;
		private long _value;

		/// <summary>
		/// Initializes a new instance of the <see cref="Rentavel.GBDeviceScore"/> class.
		/// </summary>
		/// <param name="score">Score.</param>
		/// <param name="rank">Rank.</param>
		/// <param name="player">Player.</param>
		public GBDeviceScore(long score, int rank, IGBPlayer player)
		{
			_value = score;
			Rank = rank;
			_player = player;
		}

		/// <summary>
		/// Gets the player whos score this is.
		/// </summary>
		/// <value>The player.</value>
		public IGBPlayer Player { get { return _player; } }

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The value.</value>
		public long Value { get { return _value; } }

		/// <summary>
		/// Gets the formatted value.
		/// </summary>
		/// <value>The formatted value.</value>
		public string FormattedValue { get { return GBLeaderboardScore.FormatIntegerScore(Value); } }

		/// <summary>
		/// Gets or sets the rank.
		/// </summary>
		/// <value>The rank.</value>
		public int Rank { get; set; }

		/// <summary>
		/// Gets the rank and string representation of this score.
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString()
		{
			// Throws if player is null.
			return string.Empty + Rank + ") " + _player.ToString() + "=" + FormattedValue;
		}
	}
}
