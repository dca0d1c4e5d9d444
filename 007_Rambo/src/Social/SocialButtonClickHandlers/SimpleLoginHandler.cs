using System;
using Elravan.Locale;
using Elravan.Social;
using Rambo.Auth;
using Rambo.Gui.Controllers;
using Rambo.Services.ViewServices;

namespace Rambo.Social.SocialButtonClickHandlers
{
	/// <summary>
	/// The sign-in button of one platform: logs in when the player is not logged in there, else
	/// asks whether to log out. The extra action (closing a popup) runs on every click.
	/// </summary>
	public class SimpleLoginHandler : ISocialButtonClickHandler
	{
		private readonly IGuiManager _guiManager;
		private readonly SocialPlatform _platform;
		private readonly Action _additionalClickAction;

		public SimpleLoginHandler(IGuiManager guiManager, SocialPlatform platform, Action additionalClickAction = null)
		{
			_guiManager = guiManager;
			_platform = platform;
			_additionalClickAction = additionalClickAction;
		}

		public void Handle()
		{
			if (_additionalClickAction != null)
			{
				_additionalClickAction();
			}

			if (!SocialManager.Instance.IsLoggedIn(_platform))
			{
				SocialManager.Instance.Login(_platform, true);
				return;
			}

			var dialog = _guiManager.ShowDialog<SimpleDialog>();
			dialog.InitYesNoDialog("logout_title".Localize(),
				"logout_question".Localize(SocialPlatformDataProvider.GetSocialPlatformLabel(_platform)),
				"yes_button".Localize(), "no_button".Localize());
			dialog.OnYesCallback += () => SocialManager.Instance.Logout(_platform, true);
		}

		public void Dispose()
		{
		}
	}
}
