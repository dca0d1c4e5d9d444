/*
 * Grants the Facebook login reward: the constructor subscribes to the social manager's LoggedIn
 * event, and a Facebook login sends ApplyFacebookReward unless the player data already marks the
 * reward received. Dispose removes the subscription.
 */
using System;
using Elravan.SharedLogic;
using Elravan.Social;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Social
{
    public class FacebookReward : IDisposable
    {
        private readonly ISharedLogic _logic;
        private readonly ISocialManager _socialManager;

        public FacebookReward(ISharedLogic logic, ISocialManager socialManager)
        {
            _logic = logic;
            _socialManager = socialManager;
            _socialManager.LoggedIn += OnLoggedIn;
        }

        public void Dispose()
        {
            if (_socialManager != null)
            {
                _socialManager.LoggedIn -= OnLoggedIn;
            }
        }

        private void OnLoggedIn(SocialPlatform platform)
        {
            // The event's platform must be Facebook, and the login is confirmed again through the
            // shared SocialManager.Instance, not the injected manager.
            if (platform != SocialPlatform.Facebook || !SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
            {
                return;
            }

            var receiveFacebookRewardRes = _logic.Data.self.facebookRewardReceived;
            // A null flag counts as not received, so the reward command is sent.
            if (receiveFacebookRewardRes != null && receiveFacebookRewardRes.Value)
            {
                // already applied
                return;
            }
            var apply = true;
            // The command is issued with no callback, so this class does not learn the result.
            _logic.Commands.ApplyFacebookReward(apply, null);
        }
    }
}
