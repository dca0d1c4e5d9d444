/*
 * Tracks a map item's damage state and clears it when the state ends. The constructor schedules a
 * one-off event at the damage end time; when the event fires, OnTick cancels it and sends the
 * clear-damage command. Speed-up, abort and Dispose only cancel the scheduled event, and neither
 * speed-up nor abort sends a command or has a cost.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Models.ClanBase;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;

namespace Rambo.Models.MapItemTickStateStrategies
{
    public class DamageStrategy : ITickingStateStrategy
    {
        protected readonly IMapItemModel _model;
        protected readonly ISharedLogic _logic;
        protected readonly ITickScheduler _scheduler;
        protected readonly ITickEvent _tickEvent;
        protected long _duration;

        public DamageStrategy(IMapItemModel model, ISharedLogic logic, ITickScheduler scheduler)
        {
            _model = model;
            _logic = logic;
            _scheduler = scheduler;

            _duration = (long)(_model.DamageState.endTime - _model.DamageState.startTime);
            // Scheduled once here, so a later change to the damage end time is not picked up.
            // SetDuration changes only the reported duration.
            _tickEvent = _scheduler.AddAt(_model.DamageState.endTime, OnTick);
        }

        public DialogLocaleKeys SpeedUpLocaleKeys { get { throw new NotImplementedException(); } }
        public DialogLocaleKeys AbortLocaleKeys { get { throw new NotImplementedException(); } }

        public void SpeedUp()
        {
            StopTimer();
        }

        public void SpeedUpClanMapItem(long time, bool freeSpeedup)
        {
            StopTimer();
        }

        public void Abort()
        {
            StopTimer();
        }

        public PlayerResources GetSpeedUpCost()
        {
            return null;
        }

        public virtual PlayerResources GetSpeedUpCostByTime(long speedupTime)
        {
            return null;
        }

        public bool Ticking
        {
            get { return true; }
        }

        public void SetDuration(long duration)
        {
            _duration = duration;
        }

        public long GetElapsedTime()
        {
            return _duration - GetRemainingTime();
        }

        public long GetRemainingTime()
        {
            // Time left until the damage end time; it turns negative once that time has passed.
            return (long)_model.DamageState.endTime - _logic.TimeProvider.GetTime();
        }

        public long GetDuration()
        {
            return _duration;
        }

        private void StopTimer()
        {
            _tickEvent.Dispose();
        }

        public void Dispose()
        {
            StopTimer();
        }

        private void OnTick()
        {
            // Cancelling before the clear command means any later Dispose, speed-up or abort only
            // repeats the cancellation.
            StopTimer();
            _logic.Commands.ClearMapItemDamage(_model.ItemId);
        }
    }
}
