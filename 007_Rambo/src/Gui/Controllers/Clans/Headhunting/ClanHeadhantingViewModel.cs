/*
 * Headhunting screen state: whether the event is active and whether a result can be calculated,
 * plus a factory for the timer child view model. It subscribes to HeadhuntingModel's period and
 * result events when the container is set and removes them on dispose. A period change refreshes
 * both properties, and a result change refreshes only IsResultCalculating.
 */
using Elravan.Locale;
using Rambo.Gui.MvvmTimer;
using Rambo.Models;
using Rambo.Models.Headhunting;
using Rambo.Services.ModelServices;
using lanvetor.rambo.clanData;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
	public class ClanHeadhantingViewModel : ViewModelBase
	{
		public ClanHeadhantingViewModel(IViewModelFactory factory) :
			base(factory)
		{
		}

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Model.EventPeriodChanged += UpdateProperties;
            Model.ResultChanged += OnResultChanged;
        }

		protected override void OnDispose()
        {
            Model.EventPeriodChanged -= UpdateProperties;
            Model.ResultChanged -= OnResultChanged;
            base.OnDispose();
		}

        private void OnResultChanged(ClanHeadhuntingResult result)
        {
            PropertyChanged(() => IsResultCalculating);
        }

        private void UpdateProperties()
        {
            PropertyChanged(() => EventEnabled);
            PropertyChanged(() => IsResultCalculating);
        }

        /// <summary>
        /// Each call creates a new timer child view model.
        /// </summary>
        public ITimerViewModel GetTimerViewModel()
        {
            return CreateChildViewModel<HeadhuntingTimerViewModel>();
        }

        public bool EventEnabled
        {
            get
            {
                return Model.IsActive(Logic.Clan);
            }
        }

        public bool IsResultCalculating
        {
            get { return Model.CanCalculateResult(); }
        }

        /// <summary>
        /// Resolved through the container on every read, so it works only after the container has
        /// been set.
        /// </summary>
        private HeadhuntingModel Model
        {
            get { return Use<IDataCenter>().HeadhuntingModel; }
        }
    }
}
