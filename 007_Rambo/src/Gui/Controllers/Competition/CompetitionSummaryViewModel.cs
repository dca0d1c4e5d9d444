/*
 * Drives the competition summary page from the competition model: which overview panel to show,
 * the opponent list, a low-level restriction message and a status-bar flag. While the event is
 * active and the player is below the required level, Overview becomes None and Opponents becomes
 * null. OnInit seeds the opponents with a single entry for the local player and subscribes to
 * period, score and opponent-refresh messages. Each refresh attempts the result calculation and
 * rebuilds the ranked list.
 */
using Assets.Scripts.Rambo.Social;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Services.ModelServices.Events;
using Rambo.Social;
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Gui.Controllers.Competition
{
    public class CompetitionSummaryViewModel : CompetitionContentViewModel
    {
        private static class LocaleKey
        {
            public const string LowLevelContent = "competition_low_level_content";
        }

        public enum OverviewType
        {
            None,
            Qualification,
            Progress,
            RewardCalculating,
            Result
        }

        /// <summary>
        /// Stays false until the first refresh completes, so the status bar appears only while
        /// opponents are loading for the first time.
        /// </summary>
        private bool _opponentsInitialized;

        private IList<TopPlayerGameData> _opponents;

        public CompetitionSummaryViewModel(IViewModelFactory factory) 
            : base(factory)
        {
        }

        /// <summary>
        /// The restriction applies only during the active period, so a low-level player still sees
        /// the content during calculating or rewarding.
        /// </summary>
        private bool IsRestricted => Model.Period.IsActive() && Model.IsLowLevel;

        private bool IsMainContentVisible => !IsRestricted;

        public string CompetitionId => Model.Id;

        /// <summary>
        /// Bindings are refreshed only once a model is set.
        /// </summary>
        public override bool CanRefreshBindings => Model != null;

        public override bool CanShowMatchmakingState => true;

        public override bool CanRefreshOpponent => true;

        public OverviewType Overview
        {
            get
            {
                if (!IsMainContentVisible)
                    return OverviewType.None;

                switch (Model.Period)
                {
                    case evtedor.modules.EventPeriod.Active:
                        // During the active period, qualification chooses between the progress
                        // panel and the qualification panel. Score messages re-raise Overview so
                        // that this choice can switch.
                        return Model.IsQualified ? OverviewType.Progress : OverviewType.Qualification;
                    case evtedor.modules.EventPeriod.Calculating:
                        return OverviewType.RewardCalculating;
                    case evtedor.modules.EventPeriod.Rewarding:
                        return OverviewType.Result;
                    default:
                        return OverviewType.None;
                }
            }
        }

        /// <summary>
        /// Each child view model is bound to this competition before it is returned, so the panels
        /// read the same competition as the summary.
        /// </summary>
        public T CreateCompetitionDependentVm<T>() where T : CompetitionDependentViewModel
        {
            var viewModel = CreateChildViewModel<T>();
            viewModel.Init(CompetitionId);
            return viewModel;
        }

        public IList<TopPlayerGameData> Opponents => IsMainContentVisible ? _opponents : null;

        /// <summary>
        /// MinLevel is shown plus one, so a MinLevel of 9 is displayed as 10.
        /// </summary>
        public string RestrictionText => IsRestricted ? LocaleKey.LowLevelContent.Localize(Model.MinLevel + 1) : null;

        public bool StatusBarVisible { get; private set; }

        #region Messages
        private void OnPeriodChanged(EventPeriodChanged eventParams)
        {
            if (Model.EventId != eventParams.EventId)
                return;

            // A period change can alter every derived value here, so all properties are re-raised.
            AllPropertiesChanged();
        }

        private void OnScoreChanged(CompetitionScoreChanged eventParameters)
        {
            if (Model.Id != eventParameters.CompetitionId)
                return;

            PropertyChanged(() => Overview);
        }

        #endregion

        #region Opponents

        private bool HasOpponentsData => Model.OpponentsData.Any();

        /// <summary>
        /// Builds a placeholder list holding only the local player at place 1. It is used until
        /// opponent data arrives, and whenever that data is empty.
        /// </summary>
        private IList<TopPlayerGameData> CreateEmptyOpponents()
        {
            var data = new PlayerGameData();
            data.SetEventParameters(Model.EventId, Model.StartTime);
            data.Init(Logic.Data.self, Logic.Clan);
            return new List<TopPlayerGameData> { new CompetitionPlayerGameData(data, Model.ScoreIcon, 1) };
        }

        private IList<TopPlayerGameData> CreateOpponents()
        {
            if (!HasOpponentsData)
                return CreateEmptyOpponents();

            // Places follow the order of the data and start at 1: the pre-increment gives the
            // first entry 1 and the second 2. ToList evaluates the sequence at once, so the
            // counter is used up here.
            var place = 0;
            var icon = Model.ScoreIcon;
            return Model.OpponentsData
                .Select(d => new CompetitionPlayerGameData(d, icon, ++place))
                .Cast<TopPlayerGameData>()
                .ToList();
        }

        private void OnOpponentsRefreshing(EventOpponentsRefreshing eventParameters)
        {
            if (Model.EventId != eventParameters.EventId)
                return;

            // The status bar is shown only for the first refresh; later refreshes keep showing the
            // current list without it.
            ChangeProperty(() => StatusBarVisible, !_opponentsInitialized);
        }

        private void OnOpponentsRefreshed(EventOpponentsRefreshed eventParameters)
        {
            if (Model.EventId != eventParameters.EventId)
                return;

            // The result calculation is attempted before the list is rebuilt, on every refresh for
            // this event.
            Model.TryCalculateResult();

            _opponentsInitialized = true;
            _opponents = CreateOpponents();
            PropertyChanged(() => Opponents);
            ChangeProperty(() => StatusBarVisible, false);
        }

        #endregion

        protected override void OnInit(string competitionId)
        {
            base.OnInit(competitionId);
            // Seeded here so the carousel has the local player before any refresh message arrives.
            _opponents = CreateEmptyOpponents();

            var dispatcher = Use<IEventDispatcher>();
            dispatcher.Subscribe<CompetitionScoreChanged>(this, OnScoreChanged);
            dispatcher.Subscribe<EventPeriodChanged>(this, OnPeriodChanged);
            dispatcher.Subscribe<EventOpponentsRefreshing>(this, OnOpponentsRefreshing);
            dispatcher.Subscribe<EventOpponentsRefreshed>(this, OnOpponentsRefreshed);
        }
    }
}
