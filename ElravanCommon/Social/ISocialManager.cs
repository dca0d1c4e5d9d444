using System;

namespace Elravan.Social
{
    /// <summary>
    /// Sign-in to the social platforms, one provider per platform.
    /// </summary>
    public interface ISocialManager
    {
        event Action<SocialPlatform> LoggedIn;

        void Login(SocialPlatform platform, bool interactive);
        void Logout(SocialPlatform platform, bool allowUiLogout = true);
        bool IsLoggedIn(SocialPlatform platform);

        /// <summary>
        /// The user's id on the platform, or null when the platform has no provider.
        /// </summary>
        string GetId(SocialPlatform platform);

        /// <summary>
        /// The platform's token that proves the link, passed to onComplete when it arrives.
        /// </summary>
        void GetAccessToken(SocialPlatform platform, Action<object> onComplete);
    }
}
