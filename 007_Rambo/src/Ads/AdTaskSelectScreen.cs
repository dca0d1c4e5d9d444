/*
 * Shows the ad task screen over the rest of the GUI and closes it as soon as any view other than a
 * help tooltip becomes the top view. Init must be called after creation. It moves the screen to
 * the last sibling so it draws on top, initializes the offerwall content with this controller's
 * container, subscribes to TopChanged, hides the main screen's info panel buttons and fits the
 * rect to the device safe area. OnDispose removes the subscription, and OnClose restores the
 * regular GUI.
 */
using UnityEngine;
using Rambo.Extension;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;

namespace Rambo.Ads
{
    [Resource("Gui/AdTaskSelectScreen")]
    public class AdTaskSelectScreen : GuiController
    {
        [SerializeField] private Rambo.Gui.Controllers.AdOfferwallContent _offerwallContent;

        public AdTaskSelectScreen()
        {
        }

        public void Init()
        {
            gameObject.transform.SetAsLastSibling();
            ShareContainer(_offerwallContent);
            _offerwallContent.Init();
            _guiManager.TopChanged += OnTopChanged;
            _guiManager.TryGet<ScreenMain>(screen => screen.HideInfoPanelsButtons());
            ResizeScreenRect();
        }

        private void ResizeScreenRect()
        {
            var rect = (RectTransform)transform;
            rect.ResetRectTransform();
            DeviceSafeAreaProvider.ResizeRectBySafeArea(rect, false);
        }

        protected override void OnDispose()
        {
            if (_offerwallContent != null)
            {
                _offerwallContent.Dispose();
            }

            if (null != _guiManager)
            {
                _guiManager.TopChanged -= OnTopChanged;
            }

            base.OnDispose();
        }

        /// <summary>
        /// A help tooltip may open over this screen without closing it, and any other new top view
        /// closes it.
        /// </summary>
        private void OnTopChanged(IGuiView top)
        {
            if (top is HelpTooltipView)
            {
                return;
            }
            Close();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GuiManagerTools.ShowGui(_guiManager, _dataCenter, _logic.Clan);
            transform.SetAsLastSibling();
        }

        public override bool OnAndroidBackButton()
        {
            Close();
            return true;
        }
    }
}
