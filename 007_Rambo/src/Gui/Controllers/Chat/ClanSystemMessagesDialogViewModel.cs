/*
 * Supplies the clan system messages dialog with the chat model's filtered messages for the clan
 * notification channel, targets the newest one, and marks that channel viewed once the container
 * is set.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Chat
{
    public class ClanSystemMessagesDialogViewModel : ListDialogViewModel<ChatMessage>
    {
        public ClanSystemMessagesDialogViewModel(IViewModelFactory factory):base(factory)
        {
        }

        private ChatRoom Model => this.Use<IDataCenter>().Chat;

        public override LocalizedString Title => "clan_system_messages_dialog_title".Localize();
        public override LocalizedString HelpTooltipText => "clan_system_messages_dialog_help_tooltip".Localize();

        /// <summary>
        /// Fetched from the model on every access, so TargetItemData queries it again; an empty
        /// list gives a null target.
        /// </summary>
        public override IList<ChatMessage> ItemsData => Model.GetFilteredMessages(ChatChannel.ClanNotify);

        public override ChatMessage TargetItemData => ItemsData.LastOrDefault();


        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Model.SetChannelViewed(ChatChannel.ClanNotify);
        }
    }
}
