/*
 * Drives a map item's construction timer through the shared ticking base. When the timer ends,
 * Tick finishes the building; speed-up and abort send the matching commands and report statistics.
 * Dialog keys are built once in the constructor from the definition name, and a clan item switches
 * the speed-up type the base reads.
 */
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Models.MapItemTickStateStrategies
{
    public class BuildStrategy : TickingStateStrategyBase
    {
        private readonly DialogLocaleKeys _speedupLocaleKeys;
        private readonly DialogLocaleKeys _abortLocaleKeys;
        private readonly ButtonEntry _buttonEntry;

        /// <summary>
        /// Stays "building" for ordinary items; the constructor replaces it with "clansSpeedups"
        /// when isClanItem is true.
        /// </summary>
        private string _speedupType = "building";

        public BuildStrategy(IMapItemModel model, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler scheduler,
            long duration, bool isClanItem)
            : base(model, logic, dataCenter, scheduler, duration)
        {
            _speedupLocaleKeys = new DialogLocaleKeys("speed_up_dialog_label", "build_speed_up_dialog_question", _model.MapItemDef.name);
            // Temporary items get their own abort question key, and all other items use the
            // regular one.
            _abortLocaleKeys = new DialogLocaleKeys("abort_build_label", _model.IsTemporary ? "abort_transient_build_question" : "abort_build_question", _model.MapItemDef.name);

            if (isClanItem)
            {
                _speedupType = "clansSpeedups";
            }
        }

        public override DialogLocaleKeys SpeedUpLocaleKeys
        {
            get { return _speedupLocaleKeys; }
        }

        public override DialogLocaleKeys AbortLocaleKeys
        {
            get { return _abortLocaleKeys; }
        }

        protected override string SpeedUpType
        {
            get { return _speedupType; }
        }

        public override void SpeedUp()
        {
            base.SpeedUp();
            // Taken after base.SpeedUp and before the command, then captured by the callback.
            // Dividing by 1000 and casting truncates, so 90500 becomes 90.
            int remainingSeconds = (int)(GetRemainingTime() / 1000);
            var speedUpCost = GetSpeedUpCost();
            _logic.Commands.SpeedUpMapItemBuilding(
                                        _model.ItemId,
                                        () => { Statistic.Events.BuildingSpeedUpEvent.SendEvent(_model, speedUpCost, (int)(_duration / 1000), remainingSeconds); }
                                    );
        }

        public override void SpeedUpClanMapItem(long time, bool freeSpeedup)
        {
            base.SpeedUpClanMapItem(time, freeSpeedup);
            int remainingSeconds = (int)(GetRemainingTime() / 1000);
            var speedUpCost = GetSpeedUpCostByTime(time);
            // Clan items go through the clan manager with the chosen time and free flag instead of
            // a logic command. The statistic is sent right away rather than from a callback.
            _dataCenter.ClanManager.SpeedupClanMapItemState(_model.ItemId, time, freeSpeedup);
            Statistic.Events.BuildingSpeedUpEvent.SendEvent(_model, speedUpCost, (int)(_duration / 1000), remainingSeconds);
        }

        public override void Abort()
        {
            // Read before AbortMapItemBuilding, so the event reports the time that was left when
            // the abort was requested.
            var remainingTimeSec = GetRemainingTime() / 1000;
            _model.AbortMapItemBuilding();

            Statistic.Events.BuildingAbortEvent buildingAbortEvent;
            if (Statistic.StatisticSystem.TryCreateEvent(out buildingAbortEvent))
            {
                buildingAbortEvent.BuildingName = _model.DefId;
                buildingAbortEvent.MarketType = _model.MapItemDef.marketType;
                buildingAbortEvent.BuildTime = (int)(_duration / 1000);
                buildingAbortEvent.RemainingBuildTime = (int)remainingTimeSec;
                Statistic.StatisticSystem.SendEvent(buildingAbortEvent);
            }
        }

        protected override void Tick()
        {
            _model.FinishMapItemBuilding();
        }

        protected override long GetTotalStateDuration()
        {
            // A definition without a buildDuration yields 0.
            return (long)_model.MapItemDef.buildDuration.GetValueOrDefault();
        }
    }
}
