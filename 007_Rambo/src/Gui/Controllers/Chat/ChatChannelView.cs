/*
 * Base view for one chat channel. It shows the bound title in upper case and puts a chat
 * component, built from the bound chat model, into its container.
 */
using Elravan.Locale;
using Rambo.Chat;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    public abstract class ChatChannelView<TViewModel> : GuiView<TViewModel> where TViewModel : ChatChannelViewModel
    {
        [SerializeField] private Transform _chatContainer;
        [SerializeField] private Text _titleText;

        protected ChatView ChatView { get; private set; }

        private LocalizedString Title { get { return default(LocalizedString); } set { _titleText.text = value.ToUpper(); } }
        /// <summary>
        /// Each value that is set shows a new ChatView in the container and keeps it in ChatView
        /// for subclasses.
        /// </summary>
        private ChatViewModel Chat { get { return default(ChatViewModel); } set { ChatView = GuiManager.ShowComponent<ChatView>(_chatContainer, value); } }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Title, vm => vm.Title);
            Bind(() => Chat, vm => vm.Chat);
        }
    }
}
