/*
 * Drives a map item's upgrade timer through the shared ticking base. When the timer ends, Tick
 * finishes the upgrade; speed-up and abort send commands whose callbacks report statistics. Clan
 * items use the clan speed-up type and go through the clan manager for timed speed-ups. Dialog
 * keys are built on each read from the definition name, and the total duration comes from the
 * current level's upgrade data.
 */
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;
using Rambo.Statistic;
using Rambo.Statistic.Events;

namespace Rambo.Models.MapItemTickStateStrategies
{
    public class UpgradeStrategy : TickingStateStrategyBase
    {
        private ButtonEntry _buttonEntry;

        /// <summary>
        /// Replaced with "clansSpeedups" in the constructor for clan items.
        /// </summary>
        private string _speedupType = "building";

        public UpgradeStrategy(IMapItemModel model, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler scheduler, long duration, bool isClanItem)
            : base(model, logic, dataCenter, scheduler, duration)
        {
            if (isClanItem)
            {
                _speedupType = "clansSpeedups";
            }
        }

        protected override string SpeedUpType
        {
            get { return _speedupType; }
        }

        public override DialogLocaleKeys SpeedUpLocaleKeys
        {
            get { return new DialogLocaleKeys("speed_up_dialog_label", "upgrade_speed_up_dialog_question", _model.MapItemDef.name); }
        }

        public override void SpeedUp()
        {
            base.SpeedUp();
            // The remaining seconds and cost are taken before the command and captured by the
            // callback, so the statistic reflects the moment of the speed-up. Integer division
            // truncates, so 125999 gives 125.
            long remainingSeconds = GetRemainingTime() / 1000;
            var speedUpCost = GetSpeedUpCost();
            _logic.Commands.SpeedUpMapItemUpgrade(_model.ItemId,
                () =>
                {
                    UpgradeSpeedUpEvent upgradeSpeedUpEvent;
                    if (StatisticSystem.TryCreateEvent(out upgradeSpeedUpEvent))
                    {
                        upgradeSpeedUpEvent.BuildingName = _model.DefId;
                        upgradeSpeedUpEvent.MarketType = _model.MapItemDef.marketType;
                        upgradeSpeedUpEvent.UpgradeTime = (int) (_duration/1000);
                        upgradeSpeedUpEvent.RemainingUpgradeTime = (int) remainingSeconds;
                        // Only the "real" resource of the cost is reported.
                        upgradeSpeedUpEvent.SpeedUpCost = speedUpCost.GetResource("real");
                        StatisticSystem.SendEvent(upgradeSpeedUpEvent);
                    }
                });
        }

        public override void SpeedUpClanMapItem(long time, bool freeSpeedup)
        {
            base.SpeedUpClanMapItem(time, freeSpeedup);
            int remainingSeconds = (int)(GetRemainingTime() / 1000);
            var speedUpCost = GetSpeedUpCostByTime(time);
            // Unlike SpeedUp, the statistic is sent right after the clan manager call rather than
            // from a callback, and it uses the building speed-up event.
            _dataCenter.ClanManager.SpeedupClanMapItemState(_model.ItemId, time, freeSpeedup);

            Statistic.Events.BuildingSpeedUpEvent.SendEvent(_model, speedUpCost, (int)(_duration / 1000), remainingSeconds);
        }

        public override DialogLocaleKeys AbortLocaleKeys
        {
            get { return new DialogLocaleKeys("abort_upgrade_label", "abort_upgrade_question", _model.MapItemDef.name); }
        }

        public override void Abort()
        {
            // Read before the abort command, so the callback reports the time left when the abort
            // was issued.
            long remainingSeconds = GetRemainingTime() / 1000;
            _logic.Commands.AbortMapItemUpgrade(_model.ItemId,
                () =>
                {
                    UpgradeAbortEvent upgradeAbortEvent;
                    if (StatisticSystem.TryCreateEvent(out upgradeAbortEvent))
                    {
                        upgradeAbortEvent.BuildingName = _model.DefId;
                        upgradeAbortEvent.MarketType = _model.MapItemDef.marketType;
                        upgradeAbortEvent.UpgradeTime = (int)(_duration / 1000);
                        upgradeAbortEvent.RemainingUpgradeTime = (int)remainingSeconds;
                        StatisticSystem.SendEvent(upgradeAbortEvent);
                    }
                });
        }

        protected override void Tick()
        {
            _model.FinishMapItemUpgrade();
        }

        protected override long GetTotalStateDuration()
        {
            // Uses the current level definition's upgrade duration, not the duration passed to the
            // constructor.
            return (long)_model.MapItemLevelDef.upgrade.duration;
        }
    }
}
