/*
 * Maps a game index to a leaderboard ID. Three parallel tables hold IDs per store in the order of
 * the *_INDEX constants. GetPlatformData returns only the Google Play table, so HasLeaderboard and
 * GetLeaderboardID both read from it.
 */
namespace DorriNix
{
	public class PBLeaderboards
	{
		public PBLeaderboards() {}

		public static string[] GameCenterLeaderboardIds = new string[]
		{
			"dorrinix.leaderboard.eels",
			"dorrinix.leaderboard.cliffs",
			"dorrinix.leaderboard.steel",
			"dorrinix.leaderboard.stength"
		};
		
		public static string[] GameCircleLeaderboardIds = new string[]
		{
			"dorrinix_leaderboard_eels",
			"dorrinix_leaderboard_cliffs",
			"dorrinix_leaderboard_steel",
			"dorrinix_leaderboard_stength"
		};
		
		public static string[] GooglePlayLeaderboardIds = new string[]
		{
			"GOOGLE_PLAY_LEADERBOARD_ID_EELS",
			"GOOGLE_PLAY_LEADERBOARD_ID_CLIFFS",
			"GOOGLE_PLAY_LEADERBOARD_ID_STEEL",
			"GOOGLE_PLAY_LEADERBOARD_ID_STRENGTH"
		};

		public const int EELS_INDEX = 0;
		public const int CLIFFS_INDEX = 1;
		public const int STEEL_INDEX = 2;
		public const int STRENGTH_INDEX = 3;

		/// <summary>
		/// GameType and Leaderboard give extra names for some of the index constants.
		/// </summary>
		public static class GameType
		{
			public const int Cliff = CLIFFS_INDEX;
			public const int Steel = STEEL_INDEX;
		}

		public static class Leaderboard
		{
			public const int Strength_Round_1 = STRENGTH_INDEX;
		}
		
		public static bool HasLeaderboard(int gameIndex)
		{
			// With four IDs, indexes 0 to 3 have a leaderboard and index 4 or above returns false.
			return gameIndex < GetPlatformData().Length;
		}

		public static string GetLeaderboardID(int gameIndex)
		{
			return GetPlatformData()[gameIndex];
		}

		private static string[] GetPlatformData()
		{
			return GooglePlayLeaderboardIds; // we target google play as the primary platform so make it the default
		}
	}
}
