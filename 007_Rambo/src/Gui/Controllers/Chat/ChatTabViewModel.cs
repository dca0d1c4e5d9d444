using Rambo.Chat;

namespace Rambo.Gui.Controllers.Chat
{
    /// <summary>
    /// A chat channel's tab: its icon and the count of messages not read yet, kept current as the
    /// chat's counts change.
    /// </summary>
    public abstract class ChatTabViewModel : ViewModelBase
    {
        protected ChatTabViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public abstract string SpriteName { get; }

        public abstract int NewMessagesCount { get; }

        protected ChatRoom Model
        {
            get { return DataCenter.Chat; }
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Model.OnNewMessagesCountChanged += OnNewMessagesCountChanged;
        }

        private void OnNewMessagesCountChanged()
        {
            PropertyChanged(() => NewMessagesCount);
        }

        protected override void OnDispose()
        {
            Model.OnNewMessagesCountChanged -= OnNewMessagesCountChanged;
            base.OnDispose();
        }
    }
}
