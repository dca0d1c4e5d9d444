/*
 * Holds the one chat user shown in a blocked-users row and exposes its name and actions. Every
 * member checks that a user has been set first: with none, the name is empty, the tooltip is off,
 * and visit and unblock do nothing.
 */
using Elravan.Common;
using Rambo.Services.ModelServices;
using Rambo.Chat;

namespace Rambo.Gui.Controllers.Chat
{
    public class ChatBlockedUserViewModel : ViewModelBase
    {
        private ChatUser _data;

        public ChatBlockedUserViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        private bool IsValid { get { return !(_data == null); } }

        /// <summary>
        /// Automatic binding refresh is turned off, so views update only through the
        /// PropertyChanged calls in UpdateState.
        /// </summary>
        public override bool CanRefreshBindings { get { return false; } }

        public ChatUser Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateState();
            }
        }

        public string UserName { get { return IsValid ? Data.Name : string.Empty; } }
        /// <summary>
        /// A user with a null or empty MapId can't be visited.
        /// </summary>
        public bool CanVisit { get { return IsValid && !string.IsNullOrEmpty(Data.MapId); } }
        public bool IsTooltipEnabled { get { return IsValid; } }

        /// <summary>
        /// CanVisit is not raised here, because the view reads it directly when it builds the
        /// tooltip.
        /// </summary>
        private void UpdateState()
        {
            PropertyChanged(() => UserName);
            PropertyChanged(() => IsTooltipEnabled);
        }

        public void VisitUser()
        {
            if (!IsValid)
            {
                return;
            }

            GameStateManager.MapVisitPreview(Data.MapId, Data.UserId);
        }

        public void UnblockUser()
        {
            if (!IsValid)
            {
                return;
            }

            // Unblocking goes to the chat model. The dialog list then refreshes through its
            // OnBlockedUsersChanged subscription.
            Use<IDataCenter>().Chat.UnblockUser(Data);
        }
    }
}
