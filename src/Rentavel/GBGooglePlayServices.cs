/*
 * Implements the game services interface on top of the Google Play plugin's static events and
 * singletons. Each asynchronous call subscribes a handler to the matching plugin event, then
 * starts the request. The handler detaches itself when the result arrives and raises the base
 * class's finished event with a standardized error or null. Authentication must succeed first,
 * because it sets the local player that LoadScores hands to the results wrapper. GBGameServices
 * creates an instance of this class and listens to those events.
 */
using UnityEngine;
using System;

namespace Rentavel
{
    /// <summary>
    /// Game Services implementation for Google Play Services.
    /// </summary>
    public class GBGooglePlayServices : GBGameServicesBase
    {
        /// <summary>
        /// Domain string put on errors built from plugin game results.
        /// </summary>
        public const string GOOGLE_ERROR_DOMAIN = "Google";
        public const int DEFAULT_GOOGLE_ERROR_CODE = -1;

        /// <summary>
        /// Gates only the direct GBDebug calls inside Authenticate; it is separate from the base
        /// Verbose property that Log checks.
        /// </summary>
        bool verbose = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="GBGooglePlayServices"/> class.
        /// </summary>
        /// <param name="name">Name.</param>
        public GBGooglePlayServices(string name) : base(name) { }
        
        /// <summary>
        /// Reads the plugin's connection state on every call, so it turns false after a sign-out
        /// without any event raised here.
        /// </summary>
        public override bool IsAuthenticated
        {
            get
            {
                return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED;
            }
        }

        public override void Authenticate(bool usesLeaderboards, bool usesAchievements)
        {
            if (verbose)
            {
                GBDebug.Log("Authenticate Google Play Services...");
            }
            // Declared null first so the delegate can refer to itself and unsubscribe on its first
            // call.
            Action<GooglePlayConnectionResult> initCallback = null;
            initCallback = delegate(GooglePlayConnectionResult result)
            {
                GooglePlayConnection.ActionConnectionResultReceived -= initCallback;
                // Shared by the immediate success path and the delayed sign-in path below.
                Action DoSuccessAction = delegate()
                {
                    if (verbose)
                    {
                        GBDebug.Log("GooglePlayGame authenticated (" + GooglePlayConnection.state + ")");
                    }
                    // Set before the finished event is raised, because GBGameServices logs
                    // LocalPlayer's ID and names when it receives success.
                    _localPlayer = new GBGooglePlayPlayer(GooglePlayManager.instance.player, isFriend: false, isLocalPlayer: true);
                    this.OnAuthenticateFinished(null);
                    // Leaderboard loading starts only after listeners have been told of success.
                    GooglePlayManager.instance.LoadLeaderBoards();
                };
                Action DoFailureAction = delegate()
                {
                    if (verbose)
                    {
                        GBDebug.Log("GooglePlayGame authentication failure (IsCanceled=" + result.IsCanceled + ");");
                    }
                    int errorCode;
                    // For example, a CANCELED result yields AUTHENTICATION_CANCELLED_OR_DISABLED
                    // with the plugin's numeric code kept as nativeCode; any other failure code
                    // maps to NOT_AUTHENTICATED.
                    if (result.code == GP_ConnectionResultCode.CANCELED || result.code == GP_ConnectionResultCode.SERVICE_DISABLED)
                    {
                        errorCode = GBGameServicesError.AUTHENTICATION_CANCELLED_OR_DISABLED;
                    }
                    else
                    {
                        errorCode = GBGameServicesError.NOT_AUTHENTICATED;
                    }
                    // The error message is the name of the plugin's result code.
                    this.OnAuthenticateFinished(new GBGameServicesError(result.code.ToString(), errorCode, domain: "Google", nativeCode: (int)result.code));
                };
                if (result.IsSuccess)
                {
                    DoSuccessAction();
                }
                else
                {
                    if (result.code == GP_ConnectionResultCode.SIGN_IN_REQUIRED)
                    {
                        // If we get a sign-in needed message, we should also try to log in ourselves to
                        // get the appropriate sign-in prompt to show before returning failure.
                        Action ConnectionSuccess = null;
                        Action ConnectionFailure = null;
                        // Whichever of the pair fires first removes both handlers, so the outcome
                        // is reported once and nothing is reported until one of them fires.
                        ConnectionSuccess = delegate()
                        {
                            GooglePlayConnection.ActionPlayerConnected -= ConnectionSuccess;
                            GooglePlayConnection.ActionPlayerDisconnected -= ConnectionFailure;
                            DoSuccessAction();
                        };
                        ConnectionFailure = delegate()
                        {
                            GooglePlayConnection.ActionPlayerConnected -= ConnectionSuccess;
                            GooglePlayConnection.ActionPlayerDisconnected -= ConnectionFailure;
                            DoFailureAction();
                        };
                        GooglePlayConnection.ActionPlayerConnected += ConnectionSuccess;
                        GooglePlayConnection.ActionPlayerDisconnected += ConnectionFailure;
                    }
                    else {
                        DoFailureAction();
                    }
                }
            };
            // Subscribed before connect is called so that a result raised during the call is not
            // missed.
            GooglePlayConnection.ActionConnectionResultReceived += initCallback;
            // Attempt to connect...
    		SA_Singleton<GooglePlayConnection>.instance.connect();
            // Removed before it is added, so a second sign-in keeps one; other handlers, such as a
            // pending ConnectionFailure above, stay.
            GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
            GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        }

        /// <summary>
        /// Only logs; IsAuthenticated reflects the sign-out by reading the connection state.
        /// </summary>
        private void OnPlayerDisconnected()
        {
            Log("GooglePlay User Signed Out");
        }

        public override void ShowGameServicesUI()
        {
            // Opens the plugin's leaderboards list as the general services UI.
            GooglePlayManager.instance.ShowLeaderBoardsUI();
        }

        public override void ShowLeaderboardUI(string leaderboardID)
        {
            GooglePlayManager.instance.ShowLeaderBoard(leaderboardID);
        }

        public override void ShowAchievementsUI()
        {
            GooglePlayManager.instance.ShowAchievementsUI();
        }

        public override void ShowSignInUI()
        {
            // Google Play Games cannot show a sign in UI, apparently.  On iOS, this would show the Game Center popup.
        }

        public override void ReportScore(string leaderboardID, long score)
        {
            // Declared before assignment so the delegate can remove itself from the static event.
            Action<GP_GamesResult> googleCallback = default(Action<GP_GamesResult>);
            googleCallback = delegate(GP_GamesResult response)
            {
                // Detaches on the first score-submitted event before reporting.
                GooglePlayManager.ActionSoreSubmited -= googleCallback;
                if (response.isFailure)
                {
                    // Failure becomes SUBMIT_SCORE_ERROR in the Google domain, with the plugin
                    // response code as nativeCode.
                    this.OnReportScoreFinished(new GBGameServicesError("Submit leaderboard score failed: " + response.message + "; " + response.response.ToString(), GBGameServicesError.SUBMIT_SCORE_ERROR, domain: GOOGLE_ERROR_DOMAIN, nativeCode: (int)response.response));
                }
                else
                {
                    this.OnReportScoreFinished(null);
                }
            };
            GooglePlayManager.ActionSoreSubmited += googleCallback;
            GooglePlayManager.instance.SubmitScoreById(leaderboardID, score);
        }

        public override void ReportAchievement(string achievementID, int stepsCompleted, double percentComplete)
        {
            Action<GP_GamesResult> googleCallback = null;
            googleCallback = delegate(GP_GamesResult response)
            {
                GooglePlayManager.ActionAchievementUpdated -= googleCallback;
                if (response.isFailure)
                {
                    // Failure becomes SUBMIT_ACHIEVEMENT_PROGRESS_ERROR in the Google domain, with
                    // the plugin response code as nativeCode.
                    this.OnReportAchievementFinished(new GBGameServicesError("Submit achievement progress failed: " + response.message + "; " + response.response.ToString(), GBGameServicesError.SUBMIT_ACHIEVEMENT_PROGRESS_ERROR, domain: GOOGLE_ERROR_DOMAIN, nativeCode: (int)response.response));
                }
                else
                {
                    this.OnReportAchievementFinished(null);
                }
            };
            GooglePlayManager.ActionAchievementUpdated += googleCallback;
            // The step count is sent to the plugin as an increment to the achievement.
            GooglePlayManager.instance.IncrementAchievementById(achievementID, stepsCompleted);
        }

        public override void ShowBanner(string title, string message)
        {
            // Only logs that banners are unsupported; no finished event is raised.
            Log("Show banner not supported for " + Name + ".");
        }

        public override void LoadScores(string leaderboardID, uint startRank, uint endRank, bool friendsOnly)
        {
            Action<GooglePlayResult> googleCallback = default(Action<GooglePlayResult>);
            // friendsOnly picks the friends collection, otherwise the global one; the time span is
            // all-time.
            GPCollectionType scope = friendsOnly ? GPCollectionType.FRIENDS : GPCollectionType.GLOBAL;
            GPBoardTimeSpan timespan = GPBoardTimeSpan.ALL_TIME;
            // The rank range is inclusive: startRank 1 and endRank 25 give 25 scores requested.
            uint requestCount = endRank - startRank + 1;
            googleCallback = delegate(GooglePlayResult response)
            {
                GooglePlayManager.ActionScoreRequestReceived -= googleCallback;
                if (response.isFailure)
                {
                    this.OnLoadScoresFinished(null, new GBGameServicesError("Load leaderboard scores error: " + response.message + "; " + response.response.ToString(), GBGameServicesError.LOAD_LEADERBOARD_SCORES_ERROR, domain: GOOGLE_ERROR_DOMAIN, nativeCode: (int)response.response));
                }
                else
                {
                    // On success, the scores are read from the plugin's leaderboard object for
                    // this ID.
                    GPLeaderBoard leaderboard = GooglePlayManager.instance.GetLeaderBoard(leaderboardID);
                    // The results constructor filters and wraps the scores, then calls this
                    // delegate with itself and a null error before returning, so
                    // OnLoadScoresFinished fires synchronously inside the plugin handler.
                    GBGooglePlayLeaderboardResults result = new GBGooglePlayLeaderboardResults(leaderboard, (int)requestCount, LocalPlayer as GBGooglePlayPlayer, scope, timespan, delegate(IGBLeaderboardResults lb, GBGameServicesError error)
                    {
                        if (error != null)
                        {
                            this.OnLoadScoresFinished(null, error);
                        }
                        else
                        {
                            this.OnLoadScoresFinished(lb, null);
                        }
                    });
                }
            };
            GooglePlayManager.ActionScoreRequestReceived += googleCallback;
            // Only the count derived from the rank range is passed; startRank itself is not.
            GooglePlayManager.instance.LoadPlayerCenteredScores(leaderboardID, timespan, scope, (int)requestCount);
        }
    }
}
