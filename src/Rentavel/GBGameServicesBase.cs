using UnityEngine;
using System;

namespace Rentavel
{
    /// <summary>
    /// Base class for game services.  This is a skeleton class that just provides some convenience methods and events.
    /// </summary>
    public abstract class GBGameServicesBase : IGBGameServices
    {
        /// <summary>
        /// Null when built through GBGameServices, which overrides Name instead.
        /// </summary>
        private string _Name;
        /// <summary>
        /// Set by subclasses once sign-in succeeds; stays null until then.
        /// </summary>
        protected IGBPlayer _localPlayer;

        /// <summary>
        /// Base constructor for the specified name.
        /// </summary>
        /// <param name="name">Name.</param>
        public GBGameServicesBase(string name)
        {
            this._Name = name;
        }

        #region Essentials

        public virtual string Name
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// Logging is on by default.
        /// </summary>
        private bool _verbose = true;

        public abstract bool IsAuthenticated { get; }
        public abstract void Authenticate(bool usesLeaderboards, bool usesAchievements);
        public abstract void ShowGameServicesUI();
        public abstract void ShowLeaderboardUI(string leaderboardID);
        public abstract void ShowAchievementsUI();
        public abstract void ShowSignInUI();
        public abstract void ReportScore(string leaderboardID, long score);
        public abstract void ReportAchievement(string achievementID, int stepsCompleted, double percentComplete);
        public abstract void ShowBanner(string title, string message);
        public abstract void LoadScores(string leaderboardID, uint startRank, uint endRank, bool friendsOnly);

        #endregion

        #region Events

        public event GBGameServicesCallback AuthenticateFinished;
        public event GBGameServicesCallback ReportScoreFinished;
        public event GBGameServicesCallback ReportAchievementFinished;
        public event GBGameServicesLeaderboardCallback LoadScoresFinished;

        /// <summary>
        /// Register for event callbacks from the supplied peer.
        /// </summary>
        protected void RegisterPeerEventListeners(IGBGameServices peer)
        {
            if (peer != null)
            {
                // Listen for peer events and pass them along to the caller.
                peer.AuthenticateFinished += OnAuthenticateFinished;
                peer.ReportScoreFinished += OnReportScoreFinished;
                peer.ReportAchievementFinished += OnReportAchievementFinished;
                peer.LoadScoresFinished += OnLoadScoresFinished;
            }
        }

        /// <summary>
        /// Raises the authenticate finished event.
        /// </summary>
        /// <param name="error">Error.</param>
        protected virtual void OnAuthenticateFinished(GBGameServicesError error)
        {
            if (error != null && Verbose)
            {
                Log("Authentication error: " + error);
            }
            p_DistributeEvent(this.AuthenticateFinished, error);
        }

        /// <summary>
        /// Raises the report score finished event.
        /// </summary>
        /// <param name="error">Error.</param>
        protected void OnReportScoreFinished(GBGameServicesError error)
        {
            if (error != null && Verbose)
            {
                Log("ReportScore error: " + error);
            }
            p_DistributeEvent(this.ReportScoreFinished, error);
        }

        /// <summary>
        /// Raises the report achievement finished event.
        /// </summary>
        /// <param name="error">Error.</param>
        protected void OnReportAchievementFinished(GBGameServicesError error)
        {
            if (error != null && Verbose)
            {
                Log("ReportAchievement error: " + error);
            }
            p_DistributeEvent(this.ReportAchievementFinished, error);
        }

        /// <summary>
        /// Raises the load scores finished event.
        /// </summary>
        /// <param name="results">Results.</param>
        /// <param name="error">Error.</param>
        protected void OnLoadScoresFinished(IGBLeaderboardResults results, GBGameServicesError error)
        {
            if (error != null && Verbose)
            {
                Log("LoadScores error: " + error);
            }
            p_DistributeEvent(this.LoadScoresFinished, results, error);
        }

        #endregion

        #region Convenience Methods

        /// <summary>
        /// Helper for asynchronous callback distribution.  Attempts to notify the given listeners using the supplied error.
        /// </summary>
        /// <param name="eventHandler">Event handler.</param>
        /// <param name="error">Error.</param>
        private void p_DistributeEvent(GBGameServicesCallback eventHandler, GBGameServicesError error)
        {
            // Invoking a null multicast delegate would throw, so events with no listeners are
            // skipped.
            if (eventHandler != null)
            {
                eventHandler(error);
            }
        }

        /// <summary>
        /// Helper for asynchronous callback distribution.  Attempts to notify the given listeners with the supplied results and error.
        /// </summary>
        /// <param name="eventHandler">Event handler.</param>
        /// <param name="results">Results.</param>
        /// <param name="error">Error.</param>
        private void p_DistributeEvent(GBGameServicesLeaderboardCallback eventHandler, IGBLeaderboardResults results, GBGameServicesError error)
        {
            if (LoadScoresFinished != null)
            {
                LoadScoresFinished(results, error);
            }
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="msg">Message.</param>
        protected void Log(string msg)
        {
            // Nothing is formatted unless Verbose is on; for GBGameServices this reads the peer's
            // setting.
            if (Verbose)
            {
                GBDebug.Log(this.CreateLogString(msg));
            }
        }

        /// <summary>
        /// Creates a log string from the given message and state of the game services.
        /// </summary>
        /// <returns>The log string.</returns>
        /// <param name="msg">Message.</param>
        private string CreateLogString(string msg)
        {
            string message = "Game Services (" + Name + "): " + msg;
            // Calls IsAuthenticated on every log line, so it must be cheap and safe to read at any
            // time.
            if (!IsAuthenticated)
            {
                message += " [NOT AUTHENTICATED]";
            }
            return message;
        }

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GBGameServicesBase"/> is verbose.  This impacts the amount of logging spit to the Unity Console.
        /// </summary>
        /// <value><c>true</c> if verbose; otherwise, <c>false</c>.</value>
        public virtual bool Verbose
        {
            get
            {
                return _verbose;
            }
            set
            {
                _verbose = value;
            }
        }

        public virtual IGBPlayer LocalPlayer
        {
            get
            {
                return _localPlayer;
            }
        }
    }
}
