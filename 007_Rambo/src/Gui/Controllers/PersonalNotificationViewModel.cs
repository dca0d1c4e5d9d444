using Rambo.Initialization;
using Rambo.Initialization.Tasks;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The message of a personal notification; marking it read asks the server to delete it, so it
    /// is not shown at the next start.
    /// </summary>
    public class PersonalNotificationViewModel : ViewModelBase
    {
        private PersonalMessage _personalMessage;

        public PersonalNotificationViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public PersonalMessage PersonalMessage
        {
            get { return _personalMessage; }
            set
            {
                _personalMessage = value;
                PropertyChanged(() => MessageText);
            }
        }

        public string MessageText
        {
            get { return _personalMessage != null ? _personalMessage.Text : string.Empty; }
        }

        public void MarkAsRead()
        {
            if (_personalMessage == null)
                return;

            new DeletePersonalNotificationRequest(Logic.SessionId, _personalMessage.Id).Start();
        }
    }
}
