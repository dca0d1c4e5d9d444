/*
 * Hands the player's own base over to the shared logic. Every buy, move, swap, build, upgrade and
 * hero action goes straight to the matching command of _logic.Commands, and moving items or heroes
 * is always allowed. Fill levels come from the player model. The constructor subscribes to the
 * model's resource and limit events so that each change calls RaiseFilledChanged, and Dispose
 * removes both subscriptions before the base class disposes. Purchases run through
 * ResourceSpendTool with the player's own resources.
 */
using System;
using System.Collections.Generic;
using Rambo.Models;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;

namespace Rambo.Services.ModelServices
{
    /// <summary>
    /// The player's own map: every change is the player's command, paid from the player's
    /// resources.
    /// </summary>
    public class OwnMapItemLocation : MapItemLocation
    {
        public OwnMapItemLocation(ISharedLogic logic, IDataCenter dataCenter) : base(logic, dataCenter)
        {
            // Both events share one handler because a new amount or a new capacity each changes
            // the fill ratio. Both must be removed in Dispose, or the player model's events keep
            // holding this object.
            _dataCenter.PlayerModel.ResourceChanged += OnResourceChanged;
            _dataCenter.PlayerModel.ResourceLimitChanged += OnResourceChanged;
        }

        public override bool IsMovable(int itemId)
        {
            return true;
        }

        public override bool IsHeroMovable(int itemId)
        {
            return true;
        }

        public override bool IsHeroRemovable(int itemId)
        {
            return true;
        }

        public override void BuyMapItem(string defId, int x, int y, bool spendReal)
        {
            // Where move, swap and upgrade pass on the caller's callback, this and the other
            // forwarding calls pass null in that position.
            _logic.Commands.BuyMapItem(defId, x, y, spendReal, null);
        }

        public override void BuyMapItemInSlot(string defId, string slotId, bool spendReal)
        {
            _logic.Commands.BuyMapItemInSlot(defId, slotId, spendReal, null);
        }

        public override void MoveMapItem(int itemId, int x, int y, Action callback)
        {
            _logic.Commands.MoveMapItem(itemId, x, y, callback);
        }

        public override void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, Action callback)
        {
            _logic.Commands.SwapMapItems(itemId1, x1, y1, itemId2, x2, y2, callback);
        }

        public override void FinishMapItemBuilding(int itemId)
        {
            _logic.Commands.FinishMapItemBuilding(itemId, null);
        }

        public override void AbortMapItemBuilding(int itemId)
        {
            _logic.Commands.AbortMapItemBuilding(itemId, null);
        }

        public override void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal, Action callback)
        {
            _logic.Commands.StartMapItemUpgrade(itemId, instantly, spendReal, callback);
        }

        public override void FinishMapItemUpgrade(int itemId)
        {
            _logic.Commands.FinishMapItemUpgrade(itemId, null);
        }

        public override void PlaceHero(int heroId, int x, int y)
        {
            _logic.Commands.PlaceHero(heroId, x, y, null);
        }

        public override void MoveHeroToStorage(int itemId, int heroId)
        {
            _logic.Commands.MoveHeroToStorage(heroId, null);
        }

        public override ITickingStateStrategy CreateDamageStrategy(IMapItemModel model)
        {
            return new DamageStrategy(model, _logic, _logic.MapTicks);
        }

        public override float GetFilled(string resource)
        {
            var player = _dataCenter.PlayerModel;
            // The player's current amount and capacity of the named resource are handed to Filled,
            // so the ratio always reflects the live player model.
            return Filled(player.GetResource(resource), player.GetCapacity(resource));
        }

        public override void ProcessPurchasing(PlayerResources cost, bool checkBuilders, IGuiManager guiManager,
            ResourceSpendTool.Callback callback, Dictionary<string, int> materialCost = null)
        {
            var player = _dataCenter.PlayerModel;
            // The player's GetResourcesCost method, the map model and the player's resources go
            // into the spend tool. A MaterialSpendTool is built only when a material cost is
            // given; otherwise null is passed in its place.
            ResourceSpendTool.Process(cost, checkBuilders, guiManager, player.GetResourcesCost, _dataCenter.MapModel,
                player.Resources, callback, null, materialCost != null ? new MaterialSpendTool(materialCost, _logic) : null);
        }

        public override void Dispose()
        {
            // Mirrors the constructor. Both events lose the same handler before the base class
            // releases its own state.
            _dataCenter.PlayerModel.ResourceChanged -= OnResourceChanged;
            _dataCenter.PlayerModel.ResourceLimitChanged -= OnResourceChanged;
            base.Dispose();
        }

        private void OnResourceChanged(string resource, int value)
        {
            // The resource name and the new value are not passed on, since RaiseFilledChanged
            // takes no arguments.
            RaiseFilledChanged();
        }
    }
}
