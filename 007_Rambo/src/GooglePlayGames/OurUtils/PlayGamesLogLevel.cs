#if UNITY_ANDROID || UNITY_IPHONE

namespace GooglePlayGames.OurUtils
{
    using UnityEngine;

    /// <summary>
    /// An enumeration of the possible log levels.
    /// </summary>
    public enum PlayGamesLogLevel
    {
        /// <summary>
        /// Verbose logs the extra debug information which should be
        /// turned off for release.
        /// </summary>
        Verbose,

        /// <summary>
        /// Errors represent a highly unexpected issue which we want to
        /// log to debug, but should be stripped when released.  This is
        /// information you only need when actively debugging the
        /// product.
        /// </summary>
        Errors,

        /// <summary>
        /// Warnings mean there is a problem, but the SDK or game can
        /// likely recover from it.  These should be rare.  Warnings
        /// we expect to potentially occur in released products that we
        /// want as visible as possible for debugging are still
        /// logged.s
        /// </summary>
        Warnings,

        /// <summary>
        /// Informational logging is logging that can be stripped for
        /// released product, but is valuable for tracing the cause of
        /// an issue when debugging.
        /// </summary>
        Info,
    }
}
#endif // UNITY_ANDROID || UNITY_IPHONE
