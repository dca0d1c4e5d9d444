/*
 * Feeds the blocked-users dialog from the chat model. It supplies the title, the help text and the
 * current blocked list, and refreshes whenever that list changes.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Chat;
using Rambo.Services.ModelServices;

namespace Rambo.Gui.Controllers.Chat
{
    public class BlockedUsersDialogViewModel : ListDialogViewModel<ChatUser>
    {
        public BlockedUsersDialogViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// The chat model is fetched from IDataCenter on each access rather than cached.
        /// </summary>
        private ChatRoom Model { get { return Use<IDataCenter>().Chat; } }

        public override LocalizedString Title { get { return "chat_title_blocked_users".Localize(); } }
        public override LocalizedString HelpTooltipText { get { return "blocked_users_dialog_help_tooltip".Localize(); } }
        /// <summary>
        /// The list is re-read from the model each time it is requested.
        /// </summary>
        public override IList<ChatUser> ItemsData { get { return Model.GetBlockedUsers(); } }
        /// <summary>
        /// No item is preselected.
        /// </summary>
        public override ChatUser TargetItemData { get { return null; } }

        protected override void OnDispose()
        {
            Model.OnBlockedUsersChanged -= Refresh;
            base.OnDispose();
        }

        /// <summary>
        /// Subscribing here pairs with the unsubscribe in OnDispose, so Refresh stops firing once
        /// the model is disposed.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Model.OnBlockedUsersChanged += Refresh;
        }
    }
}
