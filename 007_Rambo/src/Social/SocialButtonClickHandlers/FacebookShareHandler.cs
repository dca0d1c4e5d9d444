using System;
using Elravan.Social;

namespace Rambo.Social.SocialButtonClickHandlers
{
	/// <summary>
	/// A click runs the extra action, then shares: at once when the player is logged in to
	/// Facebook, else once the login it starts has logged in.
	/// </summary>
	public class FacebookShareHandler : ISocialButtonClickHandler
	{
		private readonly Action _shareCallback;
		private readonly Action _additionalClickAction;

		public FacebookShareHandler(Action shareCallback, Action additionalClickAction = null)
		{
			_shareCallback = shareCallback;
			_additionalClickAction = additionalClickAction;
		}
		
		public void Handle()
		{
			if (_additionalClickAction != null)
			{
				_additionalClickAction();
			}

			if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
			{
				// Removing before adding keeps repeated clicks from stacking duplicate
				// subscriptions.
				SocialManager.Instance.LoggedIn -= OnLoggedIn;
				SocialManager.Instance.LoggedIn += OnLoggedIn;
				SocialManager.Instance.Login(SocialPlatform.Facebook, true);
				return;
			}

			_shareCallback();
		}

		/// <summary>
		/// Ignores login events from other platforms and failed logins.
		/// </summary>
		private void OnLoggedIn(SocialPlatform platform)
		{
			if (platform != SocialPlatform.Facebook)
			{
				return;
			}
			if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
			{
				return;
			}
			SocialManager.Instance.LoggedIn -= OnLoggedIn;
			_shareCallback();
		}

		/// <summary>
		/// Must be called, or the singleton keeps this handler alive through the event.
		/// </summary>
		public void Dispose()
		{
			SocialManager.Instance.LoggedIn -= OnLoggedIn;
		}
	}
}
