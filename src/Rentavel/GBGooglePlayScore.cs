/*
 * Wraps one Google Play leaderboard entry, or a placeholder for a player with no entry, behind the
 * shared leaderboard score interface.
 */
using UnityEngine;

namespace Rentavel
{
    /// <summary>
    /// A single score entry on a leaderboard for Google Play Games.
    /// </summary>
    public class GBGooglePlayScore : IGBLeaderboardScore
    {
        private GPScore _score;
        private IGBPlayer _player;

        public GBGooglePlayScore(GPScore score, IGBPlayer player)
        {
            this._score = score;
            this._player = player;
            this.Rank = _score.rank;
        }

        /// <summary>
        /// Placeholder for a player with no score: Value reads 0 and Rank is int.MaxValue, above
        /// any real rank.
        /// </summary>
        public GBGooglePlayScore(IGBPlayer player)
        {
            this._score = null;
            this._player = player;
            this.Rank = int.MaxValue;
        }

        public IGBPlayer Player
        {
            get
            {
                return this._player;
            }
        }

        public long Value
        {
            get
            {
                // With no wrapped entry the value is 0, so FormattedValue formats zero.
                return _score != null ? _score.score : 0L;
            }
        }

        public string FormattedValue
        {
            get
            {
                return GBLeaderboardScore.FormatIntegerScore(this.Value);
            }
        }

        /// <summary>
        /// Copied from the entry at construction and settable afterward, so it can differ from the
        /// wrapped entry's rank.
        /// </summary>
        public int Rank { get; set; }

        public override string ToString()
        {
            // A rank-3 entry prints as "3) " then the player's ToString, then "=" and the
            // formatted value.
            return "" + this.Rank + ") " + _player.ToString() + "=" + this.FormattedValue;
        }
    }
}
