/*
 * Base for inbox body view models: assigning Message stores it, runs the OnMessageSet then
 * OnInitialize hooks and raises change for every property, while bindings refresh only once a
 * message is set.
 */
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.Inbox
{
    internal abstract class InboxBodyViewModelBase : ViewModelBase
    {
        private InboxMessage _message;

        protected InboxBodyViewModelBase(IViewModelFactory factory) : base(factory)
        {
        }

        public InboxMessage Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnMessageSet();
                OnInitialize();

                AllPropertiesChanged();
            }
        }

        public override bool CanRefreshBindings
        {
            get { return Message != null; }
        }

        protected virtual void OnMessageSet()
        {
        }

        protected virtual void OnInitialize()
        {
        }
    }
}
