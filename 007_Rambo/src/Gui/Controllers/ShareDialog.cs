/*
 * Dialog where the user types a message and shares it through a Facebook button. Init gives the
 * button a handler that calls TryShare and stores the caller's callback. TryShare passes the input
 * text to that callback and closes the dialog. OnDispose releases the button before base cleanup.
 */
namespace Rambo.Gui.Controllers
{
    using Elravan.Locale;
    using Rambo.Gui.Controllers.Elements;
    using Rambo.Social;
    using Rambo.Social.SocialButtonClickHandlers;
    using RSG;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    [Resource("Gui/ShareDialog")]
    public class ShareDialog : GuiController
    {
        [SerializeField]
        private StretchedTitle _title;

        [SerializeField]
        private InputField _userMessage;

        [SerializeField]
        private FacebookButton _shareButton;

        private Action<string> _onShare;

        public void Init(Action<string> onShare)
        {
            _shareButton.InitShare(_logic, new FacebookShareHandler(TryShare));
            _onShare = onShare;

            _title.SetText(Locale.TryGet("share_dialog_title"));
        }

        protected override void OnDispose()
        {
            _shareButton.Dispose();

            base.OnDispose();
        }

        private void TryShare()
        {
            if (_onShare != null)
            {
                _onShare(_userMessage.text);
            }
            // The dialog closes even when no callback was given.
            Close();
        }
    }
}
