/*
 * Runs the academy building's map view. It adds a research button to the building's menu and keeps
 * an upgrade tooltip over the building in step with game state. Init subscribes three handlers and
 * OnDispose removes the same three, so the two methods must stay paired. Most triggers lead to
 * UpdateUpgradeTooltip, which looks through unit, action and mine definitions for an upgrade the
 * player is allowed to take and can afford. A change in research sales rebuilds the menu buttons
 * instead.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine.Events;
using lanvetor.rambo.defData;

namespace Rambo.Views
{
    public class AcademyView : MapItemView<AcademyModel>
    {
        public AcademyView()
        {
        }


        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, IDataCenter dataCenter, IGuiManager guiManager, bool swappable)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable);
            // Each handler added here must also be removed in OnDispose, so the shared models stop
            // calling into a disposed view.
            _model.UpdateResearchStatus += UpdateUpgradeTooltip;
            DataCenter.GlobalMapModel.MapItemStateChanged += OnKeyItemStateChanged;
            DataCenter.SalesModel.ResearchSaleChanged += OnSaleChanged;
        }

        private void OnSaleChanged()
        {
            // Rebuilding the buttons lets AddMenuButtons switch between the regular and the
            // discounted research button when a sale starts or ends.
            InitMenuButtons();
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            // While the academy is being built or upgraded it shows no research button. In any
            // other state it adds exactly one of the two research buttons, using the discounted
            // one when a research sale is active.
            if (_model.State.stateId != "building" && _model.State.stateId != "upgrade") {
                if (DataCenter.SalesModel.GetActiveResearchSale() != null) {
                    buttons.Add(CanvasButtonType.ResearchDiscount, OnResearchClicked);
                } else {
                    buttons.Add(CanvasButtonType.Research, OnResearchClicked);
                }
            }
        }

        private void OnResearchClicked()
        {
            _guiManager.ShowDialog<ResearchDialog>().Init(0);
        }

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            UpdateUpgradeTooltip();
        }
        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            UpdateUpgradeTooltip();
        }

        protected override void OnDispose()
        {
            _model.UpdateResearchStatus -= UpdateUpgradeTooltip;
            DataCenter.GlobalMapModel.MapItemStateChanged -= OnKeyItemStateChanged;
            DataCenter.SalesModel.ResearchSaleChanged -= OnSaleChanged;
            base.OnDispose();
        }

        /// <summary>
        /// This reacts to any map item, not only this one, because cellId is never checked: every
        /// item that reaches idle makes the tooltip re-evaluate.
        /// </summary>
        private void OnKeyItemStateChanged(string cellId, string stateId) {
            if (stateId == "idle") {
                UpdateUpgradeTooltip();
            }
        }

        private void UpdateUpgradeTooltip()
        {
            // Without a menu manager there is nowhere to show the tooltip, so the call does
            // nothing. SwitchState and OnMapObjectInited call this method again later.
            if (_menuManager == null) {
                return;
            }
            var isTutorialMode = this.DataCenter.Data.self.tutorialStage != null;
            // The tooltip stays hidden during the tutorial, whenever the academy is not idle, and
            // while the academy is selected.
            if (isTutorialMode || _model.State.stateId != "idle" || IsThisSelected) {
                _menuManager.HideTooltip();
                return;
            }

            // The checks stop at the first upgradable entry, trying units first, then actions,
            // then mines.
            if (IsAnyUnitUpgradable() || IsAnyActionUpgradable() || IsAnyMineUpgradable()) {
                _menuManager.ShowTooltip("upgrade_button".Localize());
            } else {
                _menuManager.HideTooltip();
            }
        }
        
        /// <summary>
        /// An entry counts as upgradable when its current level defines an upgrade, that upgrade's
        /// restriction is satisfied and the player has enough resources for its cost. The action
        /// and mine scans use the same test.
        /// </summary>
        private bool IsAnyUnitUpgradable()
        {
            foreach (var unitEntry in DataCenter.Defs.units) {
                var levelId = DataCenter.ResearchModel.GetUnitLevel(unitEntry.Key);
                var level = unitEntry.Value.levels[levelId];
                if (level.upgrade != null && DataCenter.RestrictionManager.IsRestrictionSatisfied(level.upgrade.restriction) &&
                    DataCenter.PlayerModel.IsResourcesEnough(PlayerResources.Create(level.upgrade.cost))) {
                    return true;
                }
            }
            
            return false;
        }
        
        private bool IsAnyActionUpgradable()
        {
            foreach (var actionEntry in DataCenter.Defs.actions) {
                // Actions with no levels have nothing to research and are skipped.
                if (actionEntry.Value.levels != null) {
                    var levelId = DataCenter.ResearchModel.GetActionLevel(actionEntry.Key);
                    var level = actionEntry.Value.levels[levelId];
                    if (level.upgrade != null && DataCenter.RestrictionManager.IsRestrictionSatisfied(level.upgrade.restriction) &&
                        DataCenter.PlayerModel.IsResourcesEnough(PlayerResources.Create(level.upgrade.cost))) {
                        return true;
                    }
                }
            }
            
            return false;
        }

        private bool IsAnyMineUpgradable()
        {
            foreach (var mapItemEntry in DataCenter.Defs.mapItems) {
                var mapItem = mapItemEntry.Value;
                // Only mine definitions are checked; other map items are ignored.
                if (mapItem is MineDef) {
                    var levelId = DataCenter.ResearchModel.GetMineLevel(mapItemEntry.Key);
                    var level = mapItem.levels[levelId] as MineLevelDef;
                    if (level.upgrade != null && DataCenter.RestrictionManager.IsRestrictionSatisfied(level.upgrade.restriction) &&
                        DataCenter.PlayerModel.IsResourcesEnough(PlayerResources.Create(level.upgrade.cost))) {
                        return true;
                    }
                }
            }
            
            return false;
        }
    }
}
