/*
 * Clan chat channel view bound to ClanChatChannelViewModel. With no clan, it shows a lock panel
 * whose button leads to the clan screen and hides the system messages button and clan container.
 * Otherwise it shows the clan's announcement when one exists. Its buttons open the clan system
 * messages dialog or send the view model's clan mention.
 */
using Rambo.Chat;
using Elravan.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    [Resource("Gui/Chat/ClanChatChannelView")]
    public class ClanChatChannelView : ChatChannelView<ClanChatChannelViewModel>
    {
        [SerializeField] private LockPanel _lockPanel;
        [SerializeField] private Button _systemMessagesButton;
        [SerializeField] private GameObject _announcementContainer;
        [SerializeField] private GameObject _clanContainer;
        [SerializeField] private Text _announcementText;
        [SerializeField] private Button _clanMentionButton;

        /// <summary>
        /// The getter reports lock panel visibility. The setter shows the lock panel, hides the
        /// system messages button and clan container, and locks the chat view, or does the reverse.
        /// </summary>
        private bool HasRestriction
        {
            get { return _lockPanel.IsVisible; }
            set
            {
                _systemMessagesButton.gameObject.SetActive(!value);
                _clanContainer.SetActive(!value);
                _lockPanel.SetVisible(value);
                ChatView.Lock(value);
            }
        }

        private string Announcement
        {
            get { return _announcementText.text; }
            set { _announcementText.text = value; }
        }

        private bool AnnouncementVisible
        {
            get { return _announcementContainer.activeSelf; }
            set { _announcementContainer.SetActive(value); }
        }

        /// <summary>
        /// Closes the channel selector, then asks either the carrier screen or the local screen,
        /// chosen by game state, to open clans. If that screen is not found, nothing else happens.
        /// </summary>
        private void OnShowClanWindow()
        {
            GuiManager.Close<ChatChannelSelectorView>();
            if (GameStateTools.IsCarrier(GameStateManager.GameState))
            {
                ScreenCarrier carrierScreen = GuiManager.TryGet<ScreenCarrier>();
                if (carrierScreen != null)
                {
                    carrierScreen.OnClansClicked();
                }
            }
            else
            {
                ScreenLocal carrierScreen = GuiManager.TryGet<ScreenLocal>();
                if(carrierScreen != null)
                {
                    carrierScreen.OpenClanButton();
                }
            }
        }

        private void OnSystemMessagesButtonClicked()
        {
            GuiManager.ShowDialog<ClanSystemMessagesDialogView>();
        }

        protected override void Start()
        {
            base.Start();
            // The message and button texts are localization keys resolved inside LockPanel.Init.
            _lockPanel.Init("chat_join_the_alliance_tooltip", "goto_button", OnShowClanWindow);
            _systemMessagesButton.onClick.AddListener(OnSystemMessagesButtonClicked);
            // Clicks are forwarded to the view model, which sends the mention through the chat
            // room.
            _clanMentionButton.onClick.AddListener(OnClanMentionButtonClicked);
        }

        private void OnClanMentionButtonClicked()
        {
            ViewModel.OnClanMention();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => HasRestriction, vm => vm.HasRestriction);
            Bind(() => Announcement, vm => vm.Announcement);
            Bind(() => AnnouncementVisible, vm => vm.AnnouncementVisible);
        }
    }
}
