/*
 * Base model for one chat channel. Subclasses supply the channel and its title.
 */
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Chat
{
    public abstract class ChatChannelViewModel : ViewModelBase
    {
        protected ChatChannelViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        protected abstract ChatChannel ChatChannel { get; }
        /// <summary>
        /// Every read builds a new child ChatViewModel and initializes it with the subclass's
        /// channel, so two reads return different instances.
        /// </summary>
        public ChatViewModel Chat { get { return CreateChatViewModel(); } }
        public abstract LocalizedString Title { get; }

        private ChatViewModel CreateChatViewModel()
        {
            ChatViewModel chat = CreateChildViewModel<ChatViewModel>();
            chat.Initialize(ChatChannel);
            return chat;
        }
    }
}
