/*
 * Implements map item actions for the clan carrier. Every build, move, swap, upgrade and hero
 * placement is sent as a carrier server command. The member's clan role decides what may be
 * edited, moved or removed. Fill levels and purchase checks use the clan's resources instead of
 * the player's. The location subscribes to changes of clan resources so it can raise the filled
 * change event, and it unsubscribes in Dispose.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Tools;

namespace Rambo.Services.ModelServices
{
    /// <summary>
    /// The clan's carrier: changes are server commands of the clan, paid from the clan's
    /// resources, which cannot be bought; the member's role decides what may be moved.
    /// </summary>
    public class CarrierMapItemLocation : MapItemLocation
    {
        public CarrierMapItemLocation(ISharedLogic logic, IDataCenter dataCenter) : base(logic, dataCenter)
        {
            // The subscription exists only if the clan and its resources are present at
            // construction; Dispose checks the same condition.
            if (_logic.Clan != null && _logic.Clan.resources != null)
                _logic.Clan.resources.ItemChanged += OnClanResourceChanged;
        }

        public override bool IsMovable(int itemId)
        {
            // itemId is not used: any carrier item is movable exactly when the role may edit
            // carrier items.
            return _dataCenter.ClanManager.GetSelfRole().CanEditCarrierItems();
        }

        public override bool IsHeroMovable(int itemId)
        {
            // The role decides, given whether the hero belongs to the player's own clan.
            return _dataCenter.ClanManager.GetSelfRole().CanMoveCarrierHeroes(_dataCenter.HeroesModel.IsOwnClanHero(itemId));
        }

        public override bool IsHeroRemovable(int itemId)
        {
            return _dataCenter.ClanManager.GetSelfRole().CanRemoveCarrierHeroes(_dataCenter.HeroesModel.IsOwnClanHero(itemId));
        }

        public override void BuyMapItem(string defId, int x, int y, bool spendReal)
        {
            // spendReal is dropped, and no completion callback is passed.
            _logic.ServerCommands.BuyCarrierMapItem(defId, x, y, null);
        }

        public override void BuyMapItemInSlot(string defId, string slotId, bool spendReal)
        {
            _logic.ServerCommands.BuyCarrierMapItemInSlot(defId, slotId, null);
        }

        public override void MoveMapItem(int itemId, int x, int y, Action callback)
        {
            _logic.ServerCommands.MoveCarrierMapItem(itemId, x, y, callback);
        }

        public override void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, Action callback)
        {
            _logic.ServerCommands.SwapCarrierMapItems(itemId1, x1, y1, itemId2, x2, y2, callback);
        }

        public override void FinishMapItemBuilding(int itemId)
        {
            _logic.ServerCommands.FinishCarrierMapItemBuilding(itemId, null);
        }

        public override void AbortMapItemBuilding(int itemId)
        {
            _logic.ServerCommands.AbortCarrierMapItemBuilding(itemId, null);
        }

        public override void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal, Action callback)
        {
            // spendReal is dropped, while instantly and the callback are forwarded.
            _logic.ServerCommands.UpgradeCarrierMapItem(itemId, instantly, callback);
        }

        public override void FinishMapItemUpgrade(int itemId)
        {
            _logic.ServerCommands.FinishCarrierMapItemUpgrade(itemId, null);
        }

        public override void PlaceHero(int heroId, int x, int y)
        {
            _logic.ServerCommands.PlaceCarrierHero(heroId, x, y, null);
        }

        public override void MoveHeroToStorage(int itemId, int heroId)
        {
            // Only itemId is sent; heroId is not used by the command.
            _logic.ServerCommands.RemoveCarrierHero(itemId, null);
        }

        public override ITickingStateStrategy CreateDamageStrategy(IMapItemModel model)
        {
            return new CarrierDamageStrategy(model, _logic);
        }

        public override float GetFilled(string resource)
        {
            var clan = _dataCenter.ClanManager;
            // The filled value is computed from the clan's stock and capacity for that resource.
            return Filled(clan.GetResource(resource), clan.GetResourceCapacity(resource));
        }

        /// <summary>
        /// Clan resources that fall short are told to the player; nothing is bought.
        /// </summary>
        public override void ProcessPurchasing(PlayerResources cost, bool checkBuilders, IGuiManager guiManager,
            ResourceSpendTool.Callback callback, Dictionary<string, int> materialCost = null)
        {
            PlayerResources deficit;
            // With enough clan resources, the callback is told yes twice and the purchase goes
            // ahead.
            if (_dataCenter.ClanManager.IsResourcesEnough(cost, out deficit))
            {
                callback(true, true);
                return;
            }

            // On a shortfall, only this dialog is shown. checkBuilders, materialCost and the
            // deficit are not used, and the callback runs only on the path above.
            var dialog = guiManager.ShowDialog<SimpleDialog>();
            dialog.InitOkDialog("error_title".Localize(), "clan_not_enough_resources".Localize(), "ok_button".Localize(), false);
        }

        public override void Dispose()
        {
            // This mirrors the constructor's check, so removing a handler that was never added
            // causes no error.
            if (_logic.Clan != null && _logic.Clan.resources != null)
                _logic.Clan.resources.ItemChanged -= OnClanResourceChanged;
            base.Dispose();
        }

        private void OnClanResourceChanged(string resource, int? value)
        {
            // Any clan resource change raises the filled change event, whatever the resource.
            RaiseFilledChanged();
        }
    }
}
