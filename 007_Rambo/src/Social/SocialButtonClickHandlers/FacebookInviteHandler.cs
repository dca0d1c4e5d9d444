using Elravan.Auth;
using Elravan.Social;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Social.SocialButtonClickHandlers
{
	/// <summary>
	/// The invite button: opens the Facebook invite when the player is logged in there; else logs
	/// in first and invites once the login has been linked to the account.
	/// </summary>
	public class FacebookInviteHandler : ISocialButtonClickHandler
	{
		private readonly IAuthManager _authManager;

		/// <summary>
		/// Takes what the invite buttons hand every handler; only the auth manager is needed here.
		/// </summary>
		public FacebookInviteHandler(ISharedLogic logic, IAuthManager authManager, IGuiManager guiManager)
		{
			_authManager = authManager;
		}

		public void Handle()
		{
			if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
			{
				SocialManager.Instance.InviteFriends(SocialPlatform.Facebook);
				return;
			}

			// Removing before adding keeps repeated clicks from stacking subscriptions.
			_authManager.AuthComplete -= OnAuthComplete;
			_authManager.AuthComplete += OnAuthComplete;
			SocialManager.Instance.Login(SocialPlatform.Facebook, true);
		}

		private void OnAuthComplete(AuthData authData)
		{
			_authManager.AuthComplete -= OnAuthComplete;
			if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
			{
				SocialManager.Instance.InviteFriends(SocialPlatform.Facebook);
			}
		}

		/// <summary>
		/// Must be called, or the auth manager keeps this handler alive through the event.
		/// </summary>
		public void Dispose()
		{
			_authManager.AuthComplete -= OnAuthComplete;
		}
	}
}
