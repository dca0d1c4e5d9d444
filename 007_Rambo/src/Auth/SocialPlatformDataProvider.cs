/*
 * Maps a social platform to localization keys for the texts shown around account linking: the
 * platform's display name, a continue-with button caption, a reason to connect, and a
 * connected-or-connect status label. Each method picks a key in a switch and returns it localized.
 * In the first three methods, a platform without a case logs a message under the Battle tag and
 * the empty key is still passed to Localize.
 */
using Elravan.Locale;
using Elravan.Social;
using Elravan.Log;

namespace Rambo.Auth
{
    static class SocialPlatformDataProvider
    {
        /// <summary>
        /// Gives the platform's display name, which the secondary presenters put into their
        /// warnings; for example, Google gives the "social_google" key.
        /// </summary>
        public static LocalizedString GetSocialPlatformLabel(SocialPlatform platform)
        {
            string localeKey = string.Empty;

            switch (platform)
            {
                case SocialPlatform.ODIN:
                    localeKey = "social_device";
                    break;
                case SocialPlatform.Facebook:
                    localeKey = "social_facebook";
                    break;
                case SocialPlatform.GameCenter:
                    localeKey = "social_game_center";
                    break;
                case SocialPlatform.Google:
                    localeKey = "social_google";
                    break;
                case SocialPlatform.Apple:
					localeKey = "social_apple";
					break;
				default:
                    Tracer.Log("Unhandled social platform: " + platform, TagType.Battle);
                    break;
            }

            return localeKey.Localize();
        }

        /// <summary>
        /// Gives the caption for a button that continues with that platform's account; for example,
        /// Facebook gives "choose_progress_continue_with_facebook".
        /// </summary>
        public static LocalizedString GetSocialPlatformButtonLabel(SocialPlatform platform)
        {
            string localeKey = string.Empty;

            switch (platform)
            {
                case SocialPlatform.ODIN:
                    localeKey = "choose_progress_continue_with_device";
                    break;
                case SocialPlatform.Facebook:
                    localeKey = "choose_progress_continue_with_facebook";
                    break;
                case SocialPlatform.GameCenter:
                    localeKey = "choose_progress_continue_with_game_center";
                    break;
                case SocialPlatform.Google:
                    localeKey = "choose_progress_continue_with_google";
                    break;
				case SocialPlatform.Apple:
                    localeKey = "choose_progress_continue_with_apple";
					break;
				default:
                    Tracer.Log("Unhandled social platform: " + platform, TagType.Battle);
                    break;
            }

            return localeKey.Localize();
        }

        public static LocalizedString GetSocialPlatformReasonLabel(SocialPlatform platform)
        {
            string localeKey = string.Empty;

            switch (platform)
            {
                // ODIN keeps the empty key without logging, unlike a platform that has no case.
                case SocialPlatform.ODIN:
                    break;
                case SocialPlatform.Facebook:
                    localeKey = "connect_facebook_reason";
                    break;
                case SocialPlatform.GameCenter:
                    localeKey = "connect_game_center_reason";
                    break;
                case SocialPlatform.Google:
                    localeKey = "connect_game_service_reason";
                    break;
				case SocialPlatform.Apple:
					localeKey = "connect_apple_reason";
					break;
				default:
                    Tracer.Log("Unhandled social platform: " + platform, TagType.Battle);
                    break;
            }

            return localeKey.Localize();
        }

        /// <summary>
        /// Only Apple gets its own pair of keys. Every other platform shares the generic pair and
        /// nothing is logged. For example, Google with loggedIn false gives "connect_label", and
        /// Apple with loggedIn true gives "already_connected_with_apple_label".
        /// </summary>
        public static LocalizedString GetSocialPlatformLoginStatus(SocialPlatform platform, bool loggedIn)
		{
			string localeKey = string.Empty;

			switch (platform)
			{
                case SocialPlatform.Apple:
                    localeKey = loggedIn ? "already_connected_with_apple_label" : "connect_with_apple_label";
                    break;
                default:
                    localeKey = loggedIn ? "already_connected_label" : "connect_label";
                    break;
			}

			return localeKey.Localize();
		}
    }
}
