/*
 * Shows the clan perk grade research countdown on a map item and uses the clan speed-up type. Tick
 * and Abort are empty and the dialog key properties throw, so neither the timer ending nor an
 * abort changes anything through this strategy.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Models.MapItemTickStateStrategies
{
    public class PerkResearchStrategy : TickingStateStrategyBase
    {
        public PerkResearchStrategy(IMapItemModel model, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler scheduler, long duration)
            : base(model, logic, dataCenter, scheduler, duration)
        {
            
        }

        protected override string SpeedUpType
        {
            get { return "clansSpeedups"; }
        }

        public override DialogLocaleKeys SpeedUpLocaleKeys
        {
            get { throw new NotImplementedException(); }
        }

        public override DialogLocaleKeys AbortLocaleKeys
        {
            get { throw new NotImplementedException(); }
        }

        public override void Abort()
        {
            
        }

        protected override void Tick()
        {
            
        }

        /// <summary>
        /// The end time comes from the clan's perk grade research rather than from this item's own
        /// state or the duration passed in.
        /// </summary>
        public override long GetEndTime()
        {
            return (long) _logic.Clan.perkGradeResearch.endTime;
        }
    }
}
