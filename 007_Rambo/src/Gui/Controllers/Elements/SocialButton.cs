/*
 * Sets up one social-platform button: the label shows the platform's login-state text, an optional
 * status line is shown or hidden, and a click callback is forwarded to the inner colored button.
 * Initialize reads the login state from the social manager at the moment it is called, so it has
 * to be called again to show a later login.
 */
using Elravan.Locale;
using Elravan.Rambo.Resources;
using Elravan.Social;
using Rambo.Auth;
using Rambo.Utils.GuiEffect;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    class SocialButton : MonoBehaviour
    {
        [SerializeField] private ColoredButton _button;
        [SerializeField] private Text _label;
        [SerializeField] private Text _status;

        public void Initialize(SocialPlatform platform)
        {
            bool loggedIn     = SocialManager.Instance.IsLoggedIn(platform);
            _label.text       = SocialPlatformDataProvider.GetSocialPlatformLoginStatus(platform, loggedIn);
            SetColor(loggedIn, platform);
        }

        public void SetStatus(LocalizedString localizedString)
        {
            // A null string hides the status line, though the text is still assigned.
            _status.gameObject.SetActive(localizedString != null);
            _status.text = localizedString;
        }

        private void SetColor(bool loggedIn, SocialPlatform platform)
        {
            // Only the Google button changes look, grey when logged out and reset when logged in;
            // other platforms keep whatever effect they have.
            if (platform == SocialPlatform.Google)
            {
                if (loggedIn)
                {
                    GuiEffect.Reset(_button.gameObject, this);
                }
                else
                {
                    GuiEffect.GrayEffect(_button.gameObject, this);
                }
            }
        }

        public void SetCallback(Action callback)
        {
            _button.SetCallback(callback);
        }
    }
}
