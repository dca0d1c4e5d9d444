/*
 * Drives a competition indicator's visibility, end time and score icon from the CompetitionModel
 * looked up by CompetitionId. CanRefreshBindings stays false while that id is null. Each
 * subscribed dispatcher event re-raises Visible, and the active-state event also refreshes the end
 * time and the icon. Every handler ignores events meant for other competitions.
 */
using Rambo.Models;
using Rambo.Services.ModelServices.Events;
using evtedor.modules;
using System;
using System.Linq.Expressions;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    public class CompetitionIndicatorViewModel : PrimaryLocationOnlyIconViewModel
    {
        public string CompetitionId { get; private set; }

        private CompetitionModel Model => DataCenter.CompetitionsModel[CompetitionId];
        private bool IsStarted => Model.Period == EventPeriod.Active;
        private bool IsFinished => Model.Period == EventPeriod.Rewarding;

        public CompetitionIndicatorViewModel(IViewModelFactory factory) : base(factory)
        {

        }

        public override bool CanRefreshBindings => CompetitionId != null;

        public override string IconName => "pedestal";

        public override bool Visible
        {
            get
            {
                if (!base.Visible || Model.IsRestricted)
                {
                    return false;
                }

                // && binds tighter than ||. In the rewarding period the indicator therefore shows
                // when rewards wait to be collected, or when the result is not yet calculated and
                // the player qualified and is not low level. Rewards already collected with the
                // result calculated gives false.
                if (IsFinished) return Model.IsRewardsAvailable || !Model.IsResultCalculated && Model.IsQualified && !Model.IsLowLevel;

                // Outside the rewarding period, visibility follows Period.IsActive().
                return Model.Period.IsActive();
            }
        }

        public override int Weight => WeightConstants.COMPETITION;
        /// <summary>
        /// During the rewarding period a fixed "reward" icon replaces the model's score icon.
        /// </summary>
        public string ScoreIcon => IsFinished ? 
            "reward" : Model.ScoreIcon;

        private void UpdateEndTime()
        {
            // While the competition is active the countdown targets FinishTime; in any other
            // period it targets EndTime.
            EndTime = IsStarted ? Model.FinishTime : Model.EndTime;
        }

        private void OnCompetitionActiveStateChanged(CompetitionActiveStateChanged parameters)
        {
            // Competition events are matched on Model.Id, while the result and restriction events
            // are matched on Model.EventId.
            if (Model.Id != parameters.CompetitionId) return;
            PropertyChanged(() => Visible);
            UpdateEndTime();
            PropertyChanged(() => ScoreIcon);
        }

        private void OnRewardChanged(CompetitionRewardCollected parameters)
        {
            if (Model.Id != parameters.CompetitionId) return;
            PropertyChanged(() => Visible);
        }

        private void OnResultCalculated(EventResultCalculated parameters)
        {
            if (Model.EventId != parameters.EventId) return;
            PropertyChanged(() => Visible);
        }

        private void OnEventRestrictionStateChanged(EventRestrictionStateChanged parameters)
        {
            if (Model.EventId != parameters.EventId) return;
            PropertyChanged(() => Visible);
        }
        
        public override void OnContainerSet()
        {
            base.OnContainerSet();

            Use<IEventDispatcher>().Subscribe<CompetitionActiveStateChanged>(this, OnCompetitionActiveStateChanged);
            Use<IEventDispatcher>().Subscribe<CompetitionRewardCollected>(this, OnRewardChanged);
            Use<IEventDispatcher>().Subscribe<EventResultCalculated>(this, OnResultCalculated);
            Use<IEventDispatcher>().Subscribe<EventRestrictionStateChanged>(this, OnEventRestrictionStateChanged);
        }

        /// <summary>
        /// Sets the id first, since every property resolves the model through it, then pushes the
        /// end time and all properties at once.
        /// </summary>
        public void Initialize(string competitionId)
        {
            CompetitionId = competitionId;
            UpdateEndTime();
            AllPropertiesChanged();
        }
    }
}
