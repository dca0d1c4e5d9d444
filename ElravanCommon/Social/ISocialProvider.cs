using System;
using System.Collections.Generic;

namespace Elravan.Social
{
    /// <summary>
    /// Sign-in to one social platform: the user, the friends and the achievements there.
    /// </summary>
    public interface ISocialProvider
    {
        bool IsLoggedIn { get; }
        string UserLinkId { get; }
        string UserName { get; }
        string UserEmail { get; }
        string UserPicture { get; }
        IEnumerable<SocialUserData> FriendsData { get; }

        /// <summary>
        /// onInitialized is called once the provider is ready, logged in or not.
        /// </summary>
        void Init(Action onInitialized);
        void Uninit();
        void SetAutoLoginCancelled(bool value);
        void Login(Action onLogin, bool allowUiLogin);
        void Logout(Action onLogout, bool allowUiLogout);
        void LoadFriends(Action onLoaded);
        void InviteFriends(Action<object> onInvited);
        void RequestPermission(string id, Action<bool> onComplete);
        bool CheckPermission(string id);
        void GetAccessToken(Action<object> onComplete);
        void ReportAchievement(string id, uint level, float progress);
        void ResetAchievements();
        void ShowAchievementsUi(Action cb);
    }
}
