/*
 * Draws an inbox message with a top section. The view binds the view model's TopViewModel to its
 * own TopViewModel setter, and the setter shows an InboxTopView under this view. The view model
 * builds that child from the message and from Overrides, which subclasses can supply.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common;
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using Elravan.Resources;
using Rambo.Services.ViewServices;
using Rambo.Gui.Controllers.Inbox;

namespace Rambo.Gui.Controllers.Inbox
{
	[Rambo.Resource("Gui/InboxWindow/InboxMessageView")]
	internal class InboxMessageView : InboxMessageView<InboxMessageViewModel>
	{
	}
}

namespace Rambo.Gui.Controllers.Inbox
{
	internal class InboxMessageView<TViewModel> : GuiView<TViewModel> where TViewModel : InboxMessageViewModel
	{
		public InboxTopViewModel TopViewModel
		{
			get
			{
				// The getter always returns null; this property only acts when the binding assigns
				// it.
				return null;
			}
			set
			{
				var topView = GuiManager.ShowComponent<InboxTopView>(transform, value);
				// Moved to index 0, so the top view is the first child of this view.
				topView.transform.SetSiblingIndex(0);
			}
		}

		protected override void PrepareBindings()
		{
			base.PrepareBindings();
			// The binding reads the view model's TopViewModel and writes it into this view's
			// setter.
			Bind<InboxTopViewModel>(() => TopViewModel, _ => _.TopViewModel);
		}
	}

    internal class InboxMessageViewModel : InboxBodyViewModelBase
    {
        public InboxMessageViewModel(IViewModelFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Null here means the message is shown without overrides.
        /// </summary>
        protected virtual InboxMessageOverrides Overrides { get { return null; } }

        public InboxTopViewModel TopViewModel
        {
            // Every read builds and initialises a new child view model.
            get { return CreateTopViewModel(); }
        }

        private InboxTopViewModel CreateTopViewModel()
        {
            var viewModel = CreateChildViewModel<InboxTopViewModel>();
            viewModel.Init(new InboxMessageDataProvider(Message, Overrides));
            return viewModel;
        }
    }
}
