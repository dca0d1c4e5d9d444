using System;
using System.Collections.Generic;

namespace Elravan.Social
{
    /// <summary>
    /// Sign-in to the social platforms, one provider per platform.
    /// </summary>
    public interface ISocialManager
    {
        /// <summary>
        /// Raised once every provider has finished its Init.
        /// </summary>
        event Action Initialized;
        event Action<SocialPlatform> LoggedIn;
        event Action<SocialPlatform> LoggedOut;
        event Action<SocialPlatform> FriendsLoaded;
        event Action<SocialPlatform, object> FriendsInvited;

        /// <summary>
        /// For each platform, the friends' platform ids mapped to their game user ids.
        /// </summary>
        Dictionary<SocialPlatform, Dictionary<string, string>> FriendsIdMap { get; }

        void Init();
        void Uninit();
        void SetAutoLoginCancelled(SocialPlatform platform, bool value);
        void Login(SocialPlatform platform, bool interactive);
        void Logout(SocialPlatform platform, bool allowUiLogout = true);
        void LoadFriends(SocialPlatform platform);
        void InviteFriends(SocialPlatform platform);
        bool IsLoggedIn(SocialPlatform platform);

        /// <summary>
        /// The user's id on the platform, or null when the platform has no provider.
        /// </summary>
        string GetId(SocialPlatform platform);
        string GetUserName(SocialPlatform platform);
        string GetUserEmail(SocialPlatform platform);
        string GetUserPicture(SocialPlatform platform);
        IEnumerable<SocialUserData> GetFriendsData(SocialPlatform platform);
        void RequestPermission(SocialPlatform platform, string permissionId, Action<bool> onComplete);
        bool CheckPermission(SocialPlatform platform, string permissionId);

        /// <summary>
        /// The platform's token that proves the link, passed to onComplete when it arrives.
        /// </summary>
        void GetAccessToken(SocialPlatform platform, Action<object> onComplete);

        void ReportAchievement(string id, uint level, float progress);
        void ShowAchievementsUi(SocialPlatform platform, Action onCompletion = null);
    }
}
