/*
 * Builds fake leaderboard entries from serialized AI player data. It picks two consecutive Players
 * entries per game, based on the active game index. Every entry it creates has position 1 and uses
 * the player's photo object.
 */
using System;
using Rentavel;
using UnityEngine;

namespace DorriNix
{
    [Serializable]
    public class PBAiLeaderboardScore
	{
        [Serializable]
        public class PBAiLeaderboardPlayer
        {
            public GBResolutionSelector photo;

            public int score = 0;

            public string name;

			public GBFakeLeaderboardScore GetLeaderboardScore( )
			{
                int position = 1;
				return new GBFakeLeaderboardScore( score, position, new GBFakePlayer( name, photo.gameObject ) );
			}

			public void Destroy()
			{
				GameObject.Destroy( photo.gameObject );
			}
		}

		public PBAiLeaderboardPlayer[] Players;

		public GBFakeLeaderboardScore[] GetLeaderboardScores( )
		{
            // Example: an ActiveGameIndex of 2 selects Players[4] and Players[5]. The array
            // therefore needs at least 2 × (index + 1) entries.
            int startingIndex = PBSaveData.Instance.Globals.ActiveGameIndex.Value * 2;
			var genScores = new GBFakeLeaderboardScore[ 2 ];
            
            int scoreCount = 0;
			genScores[scoreCount++] = Players[startingIndex + 0].GetLeaderboardScore();
			genScores[scoreCount++] = Players[startingIndex + 1].GetLeaderboardScore();
            
			return genScores;
        }
    }
}
