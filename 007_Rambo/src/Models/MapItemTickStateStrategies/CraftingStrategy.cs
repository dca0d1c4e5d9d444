/*
 * Runs the workshop crafting timer through the shared ticking base and forwards tick, speed-up and
 * abort to server commands for this item. The speed-up cost starts from the base price and may
 * lower its "real" resource by a percentage discount.
 */
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using Elravan.Common;

namespace Rambo.Models.MapItemTickStateStrategies
{
    public class CraftingStrategy : TickingStateStrategyBase
    {
        private readonly DialogLocaleKeys _speedupLocaleKeys;
        private readonly DialogLocaleKeys _abortLocaleKeys;

        public CraftingStrategy(WorkshopModel model, ISharedLogic logic, 
            IDataCenter dataCenter, ITickScheduler scheduler,
            long duration)
            : base(model, logic, dataCenter, scheduler, duration)
        {
            _speedupLocaleKeys = new DialogLocaleKeys("speed_up_dialog_label", "craft_speed_up_dialog_question", "equipment");
            _abortLocaleKeys = new DialogLocaleKeys("abort_craft_label", "abort_craft_question", _model.MapItemDef.name);
        }

        protected override string SpeedUpType
        {
            get { return "craft"; }
        }

        public override DialogLocaleKeys SpeedUpLocaleKeys
        {
            get { return _speedupLocaleKeys; }
        }

        public override DialogLocaleKeys AbortLocaleKeys
        {
            get { return _abortLocaleKeys; }
        }

        protected override void Tick()
        {
            // Each timer tick is sent as a server command for this item; no local state is changed
            // here.
            _logic.ServerCommands.TickCraft(_model.ItemId);
        }

        public override void SpeedUp()
        {
            base.SpeedUp();
            _logic.ServerCommands.CollectCraft(_model.ItemId, true);
        }

        public override void Abort()
        {
            _logic.ServerCommands.AbortCraft(_model.ItemId);
        }

        public override PlayerResources GetSpeedUpCost()
        {
            PlayerResources speedUpCost = base.GetSpeedUpCost();
            // The discount is read from the data center's workshop model, not from the model
            // passed to this strategy.
            WorkshopModel model = _dataCenter.MapModel.WorkshopModel;
            if (!model.ActiveBlueprintSpeedUpDiscountAvailable())
            {
                return speedUpCost;
            }
            int discount = model.SpeedUpDiscount;
            if (discount <= 0)
            {
                return speedUpCost;
            }
            // Only the "real" resource is reduced, and the result is truncated. A cost of 199 with
            // a 25 percent discount gives 199 * 0.75 = 149.25, which is stored as 149.
            int discountedRealCost = (int)(speedUpCost["real"] * ((100 - discount) / 100f));

            speedUpCost.SetResource("real", discountedRealCost);

            return speedUpCost;
        }
    }
}
