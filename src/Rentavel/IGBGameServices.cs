
/*
 * Puts a game-services back end behind one interface covering authentication, score and
 * achievement reporting, leaderboard loading and several UI screens. Four operations each have an
 * event named after them with a Finished suffix, and score loading uses its own leaderboard
 * callback type.
 */
namespace Rentavel
{
	public interface IGBGameServices
	{
		event GBGameServicesCallback AuthenticateFinished;
		event GBGameServicesCallback ReportScoreFinished;
		event GBGameServicesCallback ReportAchievementFinished;
		event GBGameServicesLeaderboardCallback LoadScoresFinished;

		string Name { get; }
		bool IsAuthenticated { get; }
		IGBPlayer LocalPlayer { get; }

		// Enable or disable verbose messages to the log.
		bool Verbose { get; set; }

		void Authenticate ( bool usesLeaderboards, bool usesAchievements );
		void ShowGameServicesUI();
		void ShowLeaderboardUI( string leaderboardID );
		void ShowAchievementsUI();
		void ShowSignInUI();

		void ReportScore( string leaderboardID, long score );
		/// <summary>
		/// Takes both a step count and a percentage, and the interface leaves open which one an
		/// implementation reads.
		/// </summary>
		void ReportAchievement( string achievementID, int stepsCompleted, double percentComplete );
		void ShowBanner( string title, string message );

		/// <summary>
		/// Rank bounds are unsigned, so a negative rank cannot be passed.
		/// </summary>
		void LoadScores( string leaderboardID, uint startRank, uint endRank, bool friendsOnly );
	}
}
