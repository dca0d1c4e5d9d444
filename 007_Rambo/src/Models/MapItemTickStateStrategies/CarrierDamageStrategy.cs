/*
 * Reports the timing of a map item's damage state without scheduling anything. Ticking is false,
 * the speed-up and abort actions do nothing, and both cost methods return null. The total duration
 * comes from the damage state's start and end, and the remaining time from its end and the current
 * time.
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
    public class CarrierDamageStrategy : ITickingStateStrategy
    {
        protected readonly IMapItemModel _model;
        protected readonly ISharedLogic _logic;
        protected long _duration;

        public CarrierDamageStrategy(IMapItemModel model, ISharedLogic logic)
        {
            _model = model;
            _logic = logic;

            // Fixed here from the damage state; SetDuration can replace it later without touching
            // the state itself.
            _duration = (long)(_model.DamageState.endTime - _model.DamageState.startTime);
        }

        public DialogLocaleKeys SpeedUpLocaleKeys { get { throw new NotImplementedException(); } }
        public DialogLocaleKeys AbortLocaleKeys { get { throw new NotImplementedException(); } }

        public void SpeedUp() { }

        public void SpeedUpClanMapItem(long time, bool freeSpeedup) { }

        public void Abort() { }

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
            get { return false; }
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
            // Not clamped, so it turns negative once the end time has passed, and elapsed time
            // then exceeds the duration.
            return (long) _model.DamageState.endTime - _logic.TimeProvider.GetTime();
        }

        public long GetDuration()
        {
            return _duration;
        }

        public void Dispose()
        {
        }
    }
}
