/*
 * Counts down a map item's expiry. The duration comes from the definition's expireDuration, and
 * when the timer ends Tick sends the expire command for the item. Abort does nothing, and both
 * dialog key properties throw.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;

namespace Rambo.Models.MapItemTickStateStrategies
{
    class ExpiringStrategy : TickingStateStrategyBase
    {
        public ExpiringStrategy(IMapItemModel model, ISharedLogic logic, IDataCenter dataCenter, ITickScheduler scheduler)
            : base(model, logic, dataCenter, scheduler, (long)model.MapItemDef.expireDuration)
        {
        }

        public override DialogLocaleKeys SpeedUpLocaleKeys
        {
            get { throw new NotImplementedException(); }
        }

        public override DialogLocaleKeys AbortLocaleKeys
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Left empty, so an abort request leaves the expiry countdown running.
        /// </summary>
        public override void Abort()
        {

        }

        protected override void Tick()
        {
            _logic.Commands.ExpireMapItem(_model.ItemId);
        }
    }
}
