/*
 * Clan chat tab with the sprite name "clan"; its new-message count is the model's unread count for
 * the clan channel.
 */
using Rambo.Chat;

namespace Rambo.Gui.Controllers.Chat
{
    public class ClanChatTabViewModel : ChatTabViewModel
    {
        public override string SpriteName => "clan";

        public override int NewMessagesCount => Model.UnreadMessagesCount(ChatChannel.Clan);

        public ClanChatTabViewModel(IViewModelFactory factory) : base(factory)
        {
        }
    }
}
