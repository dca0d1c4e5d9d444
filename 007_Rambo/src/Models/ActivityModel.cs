/*
 * Exposes one activity's schedule and stage and period state, read from Logic.Queries at the
 * current time, and keeps a single pending tick that fires when the activity's current period
 * ends. IChildModel.Initialize sets the id once, schedules that tick and subscribes to the
 * player's activity data. When that activity's entry changes, the tick is rescheduled. When the
 * tick fires, the activity is refreshed if no longer valid, the tick is rescheduled and
 * ActivityPeriodChanged is dispatched. OnDispose cancels the tick and removes the subscriptions.
 */
using System;

using Elravan.SharedLogic;

namespace Rambo.Models
{
    using Rambo.ServcieContainer;
    using Rambo.Services;
    using Rambo.Services.ModelServices;
    using Rambo.Services.ModelServices.Events;

    public class ActivityModel : ModelBase, IChildModel
    {
        /// <summary>
        /// Pending callback for the end of the current period; null when nothing is scheduled or
        /// the activity has passed.
        /// </summary>
        private Elravan.Common.ITickEvent _periodChangedTick;

        public ActivityModel()
            : base()
        {
        }


        void IChildModel.Initialize(string activityId)
        {
            // Id doubles as the initialized flag, so a second call throws rather than rebinding
            // the model to another activity.
            if (Id != null)
            {
                throw new InvalidOperationException("Activity model was initialized!");
            }
            // Id must be set before scheduling, because every query the tick relies on is keyed by
            // it.
            Id = activityId;

            UpdatePeriodChangedTick();

            // Subscribe for player activities changes.
            Subscribe(Logic.Data.self);
        }

        /// <summary>
        /// Read afresh on every access, so each time-dependent property below reflects the moment
        /// it is read.
        /// </summary>
        private long CurrentTime { get { return Logic.TimeProvider.GetTime(); } }

        public string Id { get; private set; }

        public bool IsExpected { get { return Logic.Queries.IsExpectedActivity(Id, CurrentTime); } }

        public bool IsPassed { get { return Logic.Queries.IsPassedActivity(Id, CurrentTime); } }

        public bool IsActive { get { return Logic.Queries.IsActiveActivity(Id, CurrentTime); } }

        public int StagesCount { get { return Logic.Queries.GetActivityStagesCount(Id); } }


        public double StartTime { get { return Logic.Queries.GetActivityStartTime(Id); } }

        public double Duration { get { return Logic.Queries.GetActivityDuration(Id); } }

        public double FinishTime { get { return Logic.Queries.GetActivityFinishTime(Id); } }


        public int? StageIndex { get { return Logic.Queries.GetActivityStageIndex(Id, CurrentTime); } }

        public double? CurrentStageFinishTime { get { return Logic.Queries.GetActivityCurrentStageFinishTime(Id, CurrentTime); } }


        public double? CurrentStageRemainingTime
        {
            get
            {
                return Logic.Queries.GetActivityCurrentStageRemainingTime(Id, CurrentTime);
            }
        }

        public double CurrentPeriodFinishTime { get { return Logic.Queries.GetActivityCurrentPeriodFinishTime(Id, CurrentTime); } }

        public double CurrentPeriodRemainingTime { get { return Logic.Queries.GetActivityCurrentPeriodRemainingTime(Id, CurrentTime); } }


        private void OnPeriodChanged()
        {
            // Refreshing first means the rescheduled tick and the listeners of the event see the
            // updated activity state.
            TryUpdateActivity();
            UpdatePeriodChangedTick();
            Use<IEventDispatcher>().Dispatch(new ActivityPeriodChanged(Id));
        }


        private void Subscribe(string activitytId, lanvetor.rambo.gameData.ActivityData activityData)
        {
            // Changes to other activities, and entries set to null, leave the tick alone.
            if (Id != activitytId || activityData == null)
            {
                return;
            }
            UpdatePeriodChangedTick();
        }

        private void Subscribe(lanvetor.DispatchingDictionary<string, lanvetor.rambo.gameData.ActivityData, lanvetor.rambo.gameData.ActivityData> activities)
        {
            if (activities == null)
            {
                return;
            }
            // Handles later changes, then runs the handler once for the entry already present, or
            // with null when there is none, which it ignores.
            activities.ItemChanged += Subscribe;
            Subscribe(Id, activities.ContainsKey(Id)
                ? activities[Id]
                : null);
        }

        private void Subscribe(lanvetor.rambo.gameData.PlayerData playerData)
        {
            // Hooks the player's activities-changed event, then subscribes to the collection
            // currently held.
            playerData.activitiesChanged += Subscribe;
            Subscribe(playerData.activities);
        }

        private void Unscribe(lanvetor.rambo.gameData.PlayerData playerData)
        {
            playerData.activitiesChanged -= Subscribe;
            // The collection may be null, in which case only the player-level handler is removed.
            if (playerData.activities == null)
            {
                return;
            }
            playerData.activities.ItemChanged -= Subscribe;
        }


        private void TryUpdateActivity()
        {
            if (Logic.Queries.IsValidActivity(Id, CurrentTime))
            {
                return;
            }
            // Only reached when the activity is no longer valid at the current time.
            Logic.Commands.UpdateActivity(Id, null);
        }

        private void UpdatePeriodChangedTick()
        {
            // Cancelling first keeps at most one tick pending per model.
            DisposePeriodChangedTick();
            if (IsPassed)
            {
                return;
            }
            // Fires after the remaining time of the current period; for example, a remaining time
            // of 30 schedules OnPeriodChanged 30 units from now on the global ticker.
            _periodChangedTick = Use<ITickingService>().Global.AddIn(CurrentPeriodRemainingTime, OnPeriodChanged);
        }

        private void DisposePeriodChangedTick()
        {
            if (_periodChangedTick != null)
                _periodChangedTick.Dispose();
            _periodChangedTick = null;
        }


        protected override void OnDispose()
        {
            base.OnDispose();
            DisposePeriodChangedTick();

            // Unsubscribe player activities changes.
            if (Logic.Data != null)
            {
                Unscribe(Logic.Data.self);
            }
        }


        public double GetStageDuration(int stageIndex)
        {
            return Logic.Queries.GetActivityStageDuration(Id, stageIndex);
        }

        public double GetStageStartTime(int stageIndex)
        {
            return Logic.Queries.GetActivityStageStartTime(Id, stageIndex);
        }

        public double GetStageFinishTime(int stageIndex)
        {
            return Logic.Queries.GetActivityStageFinishTime(Id, stageIndex);
        }
    }
}
