/*
 * Country chat channel view that adds a button opening the blocked users dialog; its listener is
 * attached in Start after the base setup.
 */
using Rambo.Chat;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    [Resource("Gui/Chat/CountryChatChannelView")]
    public class CountryChatChannelView : ChatChannelView<CountryChatChannelViewModel>
    { 
        [SerializeField] private Button _blockedUsersButton;
        
        private void OnBlockedUsersButtonClicked()
        {
            GuiManager.ShowDialog<BlockedUsersDialogView>();
        }

        protected override void Start()
        {
            base.Start();
            _blockedUsersButton.onClick.AddListener(OnBlockedUsersButtonClicked);
        }
    }
}
