/*
 * Runs the research upgrade timer by handing finishing, speeding up, aborting and the total
 * duration to the data center's research model. Dialog keys are rebuilt on each read, so they
 * carry the name of whatever item the research model reports as upgrading at that moment.
 */
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;

namespace Rambo.Models.MapItemTickStateStrategies
{
    public class ResearchStrategy : TickingStateStrategyBase
    {
	    public ResearchStrategy(IMapItemModel model, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler scheduler, int duration)
            : base(model, logic, dataCenter, scheduler, duration)
	    {}

        protected override string SpeedUpType
        {
            get { return "upgrades"; }
        }

        public override DialogLocaleKeys SpeedUpLocaleKeys
        {
            get { return new DialogLocaleKeys("speed_up_dialog_label", "research_speed_up_dialog_question", GetObjectName()); }
        }

        public override void SpeedUp()
        {
            base.SpeedUp();
            // The research model is asked to speed up its current upgrade only after the base
            // speed-up has run.
            _dataCenter.ResearchModel.TrySpeedUpUpgrade();
        }

        public override DialogLocaleKeys AbortLocaleKeys
        {
            get { return new DialogLocaleKeys("abort_research_label", "abort_research_question", GetObjectName()); }
        }

        private string GetObjectName()
        {
            return _dataCenter.ResearchModel.GetUpgradingItemName();
        }

        public override void Abort()
        {
            _dataCenter.ResearchModel.TryAbortUpgrade();
        }

        protected override void Tick()
        {
            _dataCenter.ResearchModel.TryFinishUpgrade();
        }

        protected override long GetTotalStateDuration()
        {
            // The total duration comes from the research model's current upgrade item, not from
            // the duration passed to the constructor.
            return _dataCenter.ResearchModel.GetUpgradeItemDuration();
        }
    }
}
