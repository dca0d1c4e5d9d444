/*
 * Shows an inbox message whose body opens an external link. The view model exposes the message's
 * externalUrl and a header view model, and the view binds that header and opens the link in the
 * browser when its button is pressed.
 */
using UnityEngine;
using Rambo;
using Rambo.Tutorial;

namespace Rambo.Gui.Controllers.Inbox
{
    [Resource("Gui/InboxWindow/InboxMessageWithUrlView")]
    class InboxMessageWithUrlView : GuiView<InboxMessageWithUrlViewModel>
    {
        [SerializeField]private SpecialButton openUrlButton;

        private InboxTopViewModel _topViewModel;
        
        public InboxTopViewModel TopViewModel
        {
            get { return _topViewModel; }
            set
            {
                _topViewModel = value;
                var topView = GuiManager.ShowComponent<InboxTopView>(transform, value);
                // Places the header as the first child of this view's transform, ahead of the body
                // content.
                topView.transform.SetSiblingIndex(0);
            }
        }
        
        public override void OnCreate()
        {
            base.OnCreate();
            openUrlButton.onClick.AddListener(OnUrlButtonClicked);
        }
        
        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => TopViewModel, vm => vm.TopViewModel);
        }

        private void OnUrlButtonClicked()
        {
            Application.OpenURL(ViewModel.Url);
        }
    }
    
    class InboxMessageWithUrlViewModel : InboxBodyViewModelBase
    {
        public InboxMessageWithUrlViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        public InboxTopViewModel TopViewModel
        {
            // Each read builds a new header view model from the current message, without a period.
            get { return CreateTopViewModel(); }
        }

        public string Url
        {
            get { return Message.externalUrl; }
        }

        protected override void OnMessageSet()
        {
            base.OnMessageSet();
            if(Message == null)
                return;

            // A non-null message must carry a link; a message without one throws here instead of
            // reaching the button, while a null message skips the check.
            if(string.IsNullOrEmpty(Message.externalUrl))
                throw new System.NullReferenceException("externalUrl is null or empty, Message.id " + Message.id);
        }

        private InboxTopViewModel CreateTopViewModel()
        {
            var topModel = CreateChildViewModel<InboxTopViewModel>();
            topModel.Init(Message);
            return topModel;
        }
    }
}
