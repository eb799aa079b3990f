using UnityEngine;
using System;

namespace Rentavel
{
    /// <summary>
    /// Game services error.  This error standardizes the errors that we receive back from Game Center/Google Play Services/whatever and allows the developer to handle errors in a standard way.
    /// </summary>
    public class GBGameServicesError : Exception
    {
        /// <summary>
        /// Default code when none is given; -1 is also the default native code.
        /// </summary>
        public const int UNKNOWN_ERROR = -1;
        public const int NULL_LEADERBOARD = 1;
        public const int AUTHENTICATION_CANCELLED_OR_DISABLED = 2;
        public const int NOT_AUTHENTICATED = 3;
        public const int COULD_NOT_LOAD_USER_IMAGE = 4;
        public const int LOAD_FRIENDS_FOR_PLAYER_NOT_SUPPORTED = 5;
        public const int LOAD_FRIENDS_ERROR = 6;
        public const int LOAD_LOCAL_PLAYER_ERROR = 7;
        public const int SUBMIT_SCORE_ERROR = 8;
        public const int SUBMIT_ACHIEVEMENT_PROGRESS_ERROR = 9;
        public const int LOAD_LEADERBOARD_SCORES_ERROR = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="GBGameServicesError"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="code">Code.  This value will be the same between all Game Services.</param>
        /// <param name="domain">Domain.  This is a string representation of the Game Services.</param>
        /// <param name="nativeCode">Native code.  This is the Game Services error code.</param>
        public GBGameServicesError(string message, int code = UNKNOWN_ERROR, string domain = "Rentavel", int nativeCode = UNKNOWN_ERROR) : base(message)
        {
            this.Code = code;
            this.Domain = domain;
            this.NativeCode = nativeCode;
        }

        /// <summary>
        /// The error code for this exception.
        /// </summary>
        /// <value>The code.</value>
        public int Code { get; private set; }
        /// <summary>
        /// The error code for this exception from the underlying native SDK (e.g. Google Play Services).
        /// </summary>
        /// <value>The native code.</value>
        public int NativeCode { get; private set; }
        /// <summary>
        /// The domain where the error took place, e.g. Google Play
        /// </summary>
        /// <value>The domain.</value>
        public string Domain { get; private set; }

        public override string ToString()
        {
            // Includes both codes and the domain so a single log line is enough to identify the
            // failure.
            return "GBGameServicesError: " + base.Message + "; code=" + Code + "; " + Domain + "; nativeCode=" + NativeCode;
        }

        /// <summary>
        /// Creates a CouldNotLoadImageException with default messaging.
        /// </summary>
        /// <returns>The could not load image exception.</returns>
        public static GBGameServicesError CreateCouldNotLoadImageException()
        {
            return new GBGameServicesError("Could not load user image", GBGameServicesError.COULD_NOT_LOAD_USER_IMAGE);
        }

        /// <summary>
        /// Creates a CouldNotLoadImageException appending the specified error to the message.
        /// </summary>
        /// <returns>The could not load image exception.</returns>
        /// <param name="e">E.</param>
        public static GBGameServicesError CreateCouldNotLoadImageException(Exception e)
        {
            if (e == null)
            {
                return CreateCouldNotLoadImageException();
            }
            else
            {
                return new GBGameServicesError("Could not load user image: " + e, GBGameServicesError.COULD_NOT_LOAD_USER_IMAGE);
            }
        }
    }
}
