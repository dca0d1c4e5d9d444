/*
 * Country chat tab with the sprite name "country"; its new-message count is the model's unread
 * count for the country channel.
 */
using Rambo.Chat;

namespace Rambo.Gui.Controllers.Chat
{
    public class CountryChatTabViewModel : ChatTabViewModel
    {
        public override string SpriteName => "country";

        public override int NewMessagesCount => Model.UnreadMessagesCount(ChatChannel.Country);

        public CountryChatTabViewModel(IViewModelFactory factory) : base(factory)
        {
        }
    }
}
