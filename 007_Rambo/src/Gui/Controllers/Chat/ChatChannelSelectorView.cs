/*
 * Tabbed chat window with one country tab and one clan tab. Each tab uses ChatTabView with its own
 * tab model, plus a matching channel body view. The close button is wired in Start, and SelectChat
 * hands channel switches to the view model.
 */
using Rambo.Chat;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    [Resource("Gui/Chat/ChatChannelSelectorView")]
    class ChatChannelSelectorView : TabsManagerView<ChatChannelSelectorViewModel>
    {
        [SerializeField] private Button _closeButton;

        protected override void Start()
        {
            base.Start();
            _closeButton.onClick.AddListener(Close);
        }

        protected override void RegisterTabs()
        {
            RegisterTabView<ChatTabView, CountryChatTabViewModel>();
            RegisterTabView<ChatTabView, ClanChatTabViewModel>();

            RegisterBodyView<CountryChatChannelView>();
            RegisterBodyView<ClanChatChannelView>();
        }

        public void SelectChat(ChatChannel chatId)
        {
            ViewModel.SelectChat(chatId);
        }
    }
}
