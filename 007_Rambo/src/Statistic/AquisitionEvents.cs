/*
 * Holds string constants that name acquisition statistics events, so every caller uses the same
 * spelling for each key.
 */
namespace Statistic
{
    /// <summary>
    /// Because these are const, each value is copied into the calling code at compile time, so
    /// changing a value needs a rebuild of every assembly that refers to it.
    /// </summary>
    public static class AquisitionEvents
    {
        public const string purchase = "EVENT_TOKEN_PURCHASE";
        public const string firstpurchase = "EVENT_TOKEN_FIRST_PURCHASE";
        public const string completetutorial = "EVENT_TOKEN_COMPLETE_TUTORIAL";
        /// <summary>
        /// The level constants are not declared in numeric order; look them up by name.
        /// </summary>
        public const string completelevel5 = "EVENT_TOKEN_COMPLETE_LEVEL_5";
        public const string completelevel20 = "EVENT_TOKEN_COMPLETE_LEVEL_20";
        public const string completelevel12 = "EVENT_TOKEN_COMPLETE_LEVEL_12";
        public const string completelevel10 = "EVENT_TOKEN_COMPLETE_LEVEL_10";
        public const string completehqlevel10 = "EVENT_TOKEN_COMPLETE_HQ_LEVEL_10";
        public const string completehqlevel6 = "EVENT_TOKEN_COMPLETE_HQ_LEVEL_6";
        public const string completehqlevel5 = "EVENT_TOKEN_COMPLETE_HQ_LEVEL_5";
        public const string ad_invite = "EVENT_TOKEN_AD_INVITE";
        public const string fb_connected = "EVENT_TOKEN_FB_CONNECTED";
        public const string ad_start = "EVENT_TOKEN_AD_START";
        public const string ad_finish_monetized = "EVENT_TOKEN_AD_FINISH_MONETIZED";
        public const string ad_finish = "EVENT_TOKEN_AD_FINISH";
        public const string re_engage = "EVENT_TOKEN_RE_ENGAGE";
        public const string delta_init = "EVENT_TOKEN_DELTA_INIT";
        public const string user_registered = "EVENT_TOKEN_USER_REGISTERED";
        public const string trial_started = "EVENT_TOKEN_TRIAL_STARTED";
        public const string subscription_purchase = "EVENT_TOKEN_SUBSCRIPTION_PURCHASE";
    }
}
