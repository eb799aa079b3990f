using UnityEngine;
using System;

namespace Rentavel
{
    /// <summary>
    /// Game Services.  Core code for authenticating a user with Game Services and forwarding requests to the platform peer.
    /// </summary>
    public class GBGameServices : GBGameServicesBase
    {
        /// <summary>
        /// Double-checked locking: volatile keeps a second thread from seeing a half-built instance
        /// between the two null checks.
        /// </summary>
        private static volatile GBGameServices instance;
        private static object syncRoot = new System.Object();

        /// <summary>
        /// Passes a null name to the base; Name is overridden to report the peer's name instead.
        /// </summary>
        private GBGameServices() : base(null)
        {
            // Choose your peer.
            this.Peer = new GBGooglePlayServices("Google Play");

            // Listen for peer events and pass them along to the caller.
            RegisterPeerEventListeners(Peer);
        }

        public override string Name
        {
            get
            {
                return Peer.Name;
            }
        }
        public override bool IsAuthenticated
        {
            get
            {
                return Peer.IsAuthenticated;
            }
        }
        public override IGBPlayer LocalPlayer
        {
            get
            {
                return Peer.LocalPlayer;
            }
        }
        public override bool Verbose
        {
            get
            {
                return Peer.Verbose;
            }
            set
            {
                Peer.Verbose = value;
            }
        }
        protected bool UsesLeaderboards { get; private set; }
        protected bool UsesAchievements { get; private set; }
        /// <summary>
        /// Guards against starting a second peer sign-in while one is pending; cleared only in
        /// OnAuthenticateFinished.
        /// </summary>
        private bool AuthenticationInProgress { get; set; }
        private bool TriedAuthenticate { get; set; }
        private IGBGameServices Peer { get; set; }
        private GBGameServicesCallback AuthenticateFinishedAction { get; set; }

        /// <summary>
        /// The flags are stored even when no sign-in starts, because p_AuthenticateIfNeeded replays
        /// them on later retries.
        /// </summary>
        public override void Authenticate(bool usesLeaderboards, bool usesAchievements)
        {
            this.TriedAuthenticate = true;
            this.UsesLeaderboards = usesLeaderboards;
            this.UsesAchievements = usesAchievements;
            // While a sign-in is in progress and not yet authenticated, this call does nothing and
            // its caller waits for the pending result.
            if (!this.IsAuthenticated && !this.AuthenticationInProgress)
            {
                Log("Authenticate " + this.Name + " Game Services (leaderboards=" + usesLeaderboards + ", achievemvents=" + usesAchievements + ")");
                this.AuthenticationInProgress = true;
                this.Peer.Authenticate(usesLeaderboards, usesAchievements);
            }
            else if (this.IsAuthenticated)
            {
                // Just notify the callback that the authentication call is done because we're already authed.
                this.OnAuthenticateFinished(null);
            }
        }

        /// <summary>
        /// Raises the authenticate finished event.
        /// </summary>
        /// <param name="error">Error.</param>
        protected override void OnAuthenticateFinished(GBGameServicesError error)
        {
            // Cleared before any callback runs so a callback that calls Authenticate again can
            // start a fresh attempt.
            this.AuthenticationInProgress = false;
            if (error == null)
            {
                // We have a local player.
                Log("Local Player Authenticated: " + this.LocalPlayer.ID + "; Alias=" + this.LocalPlayer.Alias + "; Display Name=" + this.LocalPlayer.DisplayName);
            }

            // The pending action is cleared before it runs, so it fires at most once even if it
            // triggers another authentication.
            if (this.AuthenticateFinishedAction != null)
            {
                GBGameServicesCallback action = this.AuthenticateFinishedAction;
                this.AuthenticateFinishedAction = null;
                action(error);
            }

            // Public AuthenticateFinished listeners are notified after the one-shot pending
            // action.
            base.OnAuthenticateFinished(error);
        }

        /// <summary>
        /// Shows the game services UI.
        /// </summary>
        public override void ShowGameServicesUI()
        {
            // Either shows the screen now or defers it until sign-in completes.
            this.p_AuthenticateIfNeeded(showSignInOnError: true, action: delegate(GBGameServicesError authError)
            {
                if (authError == null)
                {
                    Log("Showing Game Services UI");
                    this.Peer.ShowGameServicesUI();
                }
                else
                {
                    Log("Not Showing Game Services UI - authentication failed");
                }
            });
        }

        /// <summary>
        /// Shows the leaderboard UI.
        /// </summary>
        /// <param name="leaderboardID">Leaderboard I.</param>
        public override void ShowLeaderboardUI(string leaderboardID)
        {
            this.p_AuthenticateIfNeeded(showSignInOnError: true, action: delegate(GBGameServicesError authError)
            {
                if (authError == null)
                {
                    Log("Showing Game Services Leaderboard UI");
                    this.Peer.ShowLeaderboardUI(leaderboardID);
                }
                else
                {
                    Log("Not Showing Game Services Leaderboard UI - authentication failed");
                }
            });
        }

        /// <summary>
        /// Shows the sign in UI.
        /// </summary>
        public override void ShowSignInUI()
        {
            Log("Showing Game Services Sign In UI");
            this.Peer.ShowSignInUI();
        }

        /// <summary>
        /// Shows the achievements UI.
        /// </summary>
        public override void ShowAchievementsUI()
        {
            this.p_AuthenticateIfNeeded(showSignInOnError: true, action: delegate(GBGameServicesError authError)
            {
                if (authError == null)
                {
                    Log("Showing Game Services Achievement UI");
                    this.Peer.ShowAchievementsUI();
                }
                else
                {
                    Log("Not Showing Game Services Achievement UI - authentication failed");
                }
            });
        }

        /// <summary>
        /// Reports the score.
        /// </summary>
        /// <param name="leaderboardID">Leaderboard I.</param>
        /// <param name="score">Score.</param>
        public override void ReportScore(string leaderboardID, long score)
        {
            // Score reports need no sign-in attempt; when not authenticated they fail at once with
            // NOT_AUTHENTICATED through the normal event.
            if (this.IsAuthenticated)
            {
                Log("Report Score: " + leaderboardID + "=" + score);
                this.Peer.ReportScore(leaderboardID, score);
            }
            else
            {
                this.OnReportScoreFinished(new GBGameServicesError("User Not Authenticated", GBGameServicesError.NOT_AUTHENTICATED));
            }
        }

        /// <summary>
        /// Reports the achievement.
        /// </summary>
        /// <param name="achievementID">Achievement I.</param>
        /// <param name="stepsCompleted">Steps completed.</param>
        /// <param name="percentComplete">Percent complete.</param>
        public override void ReportAchievement(string achievementID, int stepsCompleted, double percentComplete)
        {
            // Same rule as ReportScore: the failure arrives through ReportAchievementFinished
            // instead of an exception.
            if (this.IsAuthenticated)
            {
                Log("Report Achievement: " + achievementID + "=" + stepsCompleted + ", " + percentComplete + "%");
                this.Peer.ReportAchievement(achievementID, stepsCompleted, percentComplete);
            }
            else
            {
                this.OnReportAchievementFinished(new GBGameServicesError("User Not Authenticated", GBGameServicesError.NOT_AUTHENTICATED));
            }
        }

        /// <summary>
        /// Shows the banner.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        public override void ShowBanner(string title, string message)
        {
            Log("Show Banner: " + title + "=" + message);
            this.Peer.ShowBanner(title, message);
        }

        /// <summary>
        /// Load scores from the specified leaderboardID.
        /// </summary>
        /// <param name="leaderboardID">Leaderboard identifier.</param>
        /// <param name="startRank">Start rank.</param>
        /// <param name="endRank">End rank.</param>
        /// <param name="friendsOnly">If set to <c>true</c> friends only.</param>
        public override void LoadScores(string leaderboardID, uint startRank, uint endRank, bool friendsOnly)
        {
            // When not authenticated, listeners get null results together with the error.
            if (this.IsAuthenticated)
            {
                Log("Load scores for " + leaderboardID + ": range=" + startRank + ", " + endRank + "; friendsOnly=" + friendsOnly);
                this.Peer.LoadScores(leaderboardID, startRank, endRank, friendsOnly);
            }
            else
            {
                OnLoadScoresFinished(null, new GBGameServicesError("User Not Authenticated", GBGameServicesError.NOT_AUTHENTICATED));
            }
        }

        #region Utilities

        /// <summary>
        /// Runs a method after authenticating the player with Game Services.  If the user is not signed in to Game Services, no action will be performed and an error will be broadcast.
        /// </summary>
        /// <param name="showSignInOnError">If set to <c>true</c> show the sign in UI if there is an error.</param>
        /// <param name="action">Action.</param>
        private void p_AuthenticateIfNeeded(bool showSignInOnError, GBGameServicesCallback action)
        {
            // Already signed in: the action runs synchronously with a null error.
            if (this.IsAuthenticated)
            {
                action(null);
            }
            else
            {
                // Only one pending action is kept; a second call before sign-in finishes replaces
                // the first, which then never runs.
                this.AuthenticateFinishedAction = delegate(GBGameServicesError authError)
                {
                    // With showSignInOnError the action is not called on failure, so callers never
                    // see the error in that case.
                    if (showSignInOnError && authError != null)
                    {
                        this.ShowSignInUI();
                    }
                    else
                    {
                        action(authError);
                    }
                };
                // Reuses the flags from the last explicit Authenticate call; both are false if it
                // was never called.
                this.Authenticate(this.UsesLeaderboards, this.UsesAchievements);
            }
        }

        #endregion

        /// <summary>
        /// Initializes and returns a singleton instance of GBGameServices.
        /// </summary>
        /// <value>The instance.</value>
        public static GBGameServices Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new GBGameServices();
                        }
                    }
                }
                return instance;
            }
        }
    }
}
