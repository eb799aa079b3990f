using UnityEngine;
using System.Collections.Generic;
using System;

namespace Rentavel
{
    /// <summary>
    /// A wrapper around the results of the loadScores() method for Google Play Games.
    /// </summary>
    public class GBGooglePlayLeaderboardResults : IGBLeaderboardResults
    {
        private int _requestedCount;
        private IGBLeaderboardScore _localPlayerScore;
        private GPLeaderBoard _leaderboard;
        private List<GBGooglePlayScore> _scores;

        public GBGooglePlayLeaderboardResults(GPLeaderBoard lb, int requestedCount, GBGooglePlayPlayer localPlayer, GPCollectionType scope, GPBoardTimeSpan timespan, Action<IGBLeaderboardResults, GBGameServicesError> callback)
        {
            this._leaderboard = lb;
            this._scores = new List<GBGooglePlayScore>();
            this._requestedCount = requestedCount;

            List<GPScore> scoreList = lb.GetScoresList(timespan, scope);

            // Caps how many entries are read at the requested count, e.g. 40 scores with 25
            // requested reads 25.
            int realCount = scoreList.Count > this._requestedCount ? this._requestedCount : scoreList.Count;
            for (int i = 0; i < realCount; i++)
            {
                if (scoreList[i] != null)
                {
                    string googlePlayID = scoreList[i].playerId;
                    // On a friends-only board every entry is a friend.
                    bool isFriend = scope == GPCollectionType.FRIENDS ? true : localPlayer.IsMyFriend(googlePlayID);
                    bool isLocal = localPlayer.MatchesGooglePlayPlayerID(googlePlayID);
                    GooglePlayerTemplate googlePlayer = GooglePlayManager.instance.GetPlayerById(googlePlayID);
                    GBGooglePlayScore score = new GBGooglePlayScore(scoreList[i], new GBGooglePlayPlayer(googlePlayer, isFriend, isLocal));
                    // The local player's score is kept even when the rank filter below drops it
                    // from the list.
                    if (isLocal)
                    {
                        // We matched the local player
                        this._localPlayerScore = score;
                    }
                    // Non-positive ranks are left out of the results, so Count can be lower than
                    // the number of entries read.
                    if (score.Rank <= 0)
                    {
                        // For some reason, Google Play gives out scores even when the player has no rank.  The UnityVersion will never return scores of zero
                        // so I think it's safe to just throw them out like this.
                        continue;
                    }
                    this._scores.Add(score);
                }
                else
                {
                    GBDebug.LogWarning("Got null GPScore at index " + i + " in getLeaderboardVariant().getScores().");
                }
            }

            // If the local player has not submitted a score, we need to create a placeholder score.  Otherwise, we already have their "local player" score.
            if (this._localPlayerScore == null)
            {
                GPScore currentPlayerScore = this._leaderboard.GetCurrentPlayerScore(timespan, scope);
                if (currentPlayerScore == null)
                {
                    this._localPlayerScore = new GBGooglePlayScore(localPlayer);
                }
                else
                {
                    this._localPlayerScore = new GBGooglePlayScore(currentPlayerScore, localPlayer);
                }
            }

            // Once we've processed the results, notify the caller
            callback(this, null);
        }

        public string Title
        {
            get
            {
                return this._leaderboard.name;
            }
        }

        public int Count
        {
            get
            {
                return this._scores.Count;
            }
        }

        public int RequestedCount
        {
            get
            {
                return this._requestedCount;
            }
        }

        /// <summary>
        /// Indexes only the filtered list; valid range is 0 to Count - 1.
        /// </summary>
        public IGBLeaderboardScore ScoreForIndex(int i)
        {
            return this._scores[i];
        }

        public IGBLeaderboardScore LocalPlayerScore
        {
            get
            {
                return this._localPlayerScore;
            }
        }
    }
}
