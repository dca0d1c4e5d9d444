/*
 * Provides the result panel's place text and reward availability from the competition model and
 * refreshes them when event messages arrive. Result-calculated messages are matched by event id
 * and refresh both properties. Reward-collected messages are matched by competition id and refresh
 * only reward availability. Subscriptions are made when the container is set and released on
 * dispose.
 */
using Elravan.Locale;
using Rambo.Services.ModelServices.Events;

namespace Rambo.Gui.Controllers.Competition
{
    public class CompetitionSummaryResultViewModel : CompetitionDependentViewModel
    {
        public CompetitionSummaryResultViewModel(IViewModelFactory factory)
            : base(factory)
        {
        }

        public string PlaceText
        {
            get
            {
                // The not-qualified message takes precedence over any place or result state.
                if (!Model.IsQualified)
                    return "competition_summary_result_not_qualified".Localize();

                // Place is zero-based, so a Place of 0 is shown as 1. Until the result is
                // calculated the text is empty, and the view uses that to hide the place.
                return Model.IsResultCalculated ? "competition_summary_result_place".Localize(Model.Place + 1) : string.Empty;
            }
        }

        public bool IsRewardAvailable => Model.IsRewardsAvailable;

        #region Messages
        private void OnResultCalculated(EventResultCalculated parameters)
        {
            if (Model.EventId != parameters.EventId)
                return;

            PropertyChanged(() => IsRewardAvailable);
            PropertyChanged(() => PlaceText);
        }
        private void OnRewardCollected(CompetitionRewardCollected parameters)
        {
            if (Model.Id != parameters.CompetitionId)
                return;

            PropertyChanged(() => IsRewardAvailable);
        }
        #endregion

        #region VM Behaviour

        protected override void OnDispose()
        {
            base.OnDispose();
            Use<IEventDispatcher>().Release(this);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            var dispatcher = Use<IEventDispatcher>();
            dispatcher.Subscribe<EventResultCalculated>(this, OnResultCalculated);
            dispatcher.Subscribe<CompetitionRewardCollected>(this, OnRewardCollected);
        }
        #endregion

        /// <summary>
        /// Collection is only requested here; the button's visibility changes through
        /// OnRewardCollected and not in this method.
        /// </summary>
        public void CollectRewards()
        {
            Model.TryCollectRewards();
        }
    }
}
