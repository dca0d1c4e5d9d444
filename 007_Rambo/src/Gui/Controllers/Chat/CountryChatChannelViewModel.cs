/*
 * Country channel view model that fixes the channel to Country and titles it with the localized
 * country chat key.
 */
using Elravan.Locale;
using Rambo.Chat;

namespace Rambo.Gui.Controllers.Chat
{
    public class CountryChatChannelViewModel : ChatChannelViewModel
    {
        protected override ChatChannel ChatChannel => ChatChannel.Country;
        public override LocalizedString Title => "chat_title_country".Localize();

        public CountryChatChannelViewModel(IViewModelFactory factory) : base(factory)
        {
        }
    }
}
