/*
 * Market entry for a map item whose count per market type is capped, with the cap tied to the
 * guerilla facility's level. The overrides give the base MapItemElement the current count, the
 * limit, the facility level needed for one more item and the material cost. OnInfoClicked opens an
 * info dialog at level 0 without boosts.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using Rambo.Gui.Data;
using Rambo.Gui.Data.MapItemDetails;
using Rambo.Models;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using evtedor.battle;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;

#endregion

namespace Rambo.Gui.Controllers.Elements.Market
{
    internal class TemporaryMapItemElement : MapItemElement
    {
        #region Protected Methods

        /// <summary>
        /// Facility level needed to place one more item, where slotCount is the current count plus
        /// one. The result is the larger of the item's own facility restriction (0 when absent) and
        /// the level required for that slot count. For example, with 2 items placed, a restriction
        /// of 4 and level 5 needed for 3 items, it returns 5.
        /// </summary>
        protected override int GetRequiredLimitControllingBuildingLevel()
        {
            var slotCount = GetItemsCount() + 1;
            var minimumDefLevel = 0;
            var limitBuilding = _dataCenter.MapModel.GetGuerillaFacilityDefId();
            if (_logic.Defs.mapItems[Data.DefId].restriction != null &&
                _logic.Defs.mapItems[Data.DefId].restriction.mapItems != null &&
                _logic.Defs.mapItems[Data.DefId].restriction.mapItems.ContainsKey(limitBuilding))
            {
                minimumDefLevel = _logic.Defs.mapItems[Data.DefId].restriction.mapItems[limitBuilding];
            }
            return Math.Max(minimumDefLevel, _dataCenter.MapModel.GetRequiredGuerillaFacilityLevelForCertainCountLimit(Data.Def.marketType, slotCount));
        }

        protected override int GetCurrentLimitControllingBuildingLevel()
        {
            return _dataCenter.MapModel.GetGuerillaFacilityLevel();
        }

        protected override string GetLimitControllingBuildingUpgradeRequiredText()
        {
            return "guerillaFacility_upgrade_required";
        }

        protected override int GetItemsLimit()
        {
            return _logic.Queries.GetMarketTypeLimit(Data.Def.marketType);
        }

        protected override int GetItemsCount()
        {
            return _dataCenter.MapModel.GetMapItemsCountByMarketType(Data.Def.marketType);
        }

        /// <summary>
        /// Returns an empty list, not null, when the def has no material cost.
        /// </summary>
        protected override List<KeyValuePair<string, int>> GetCostList()
        {
            if (Data.Def.materialBuildCost != null)
                return Data.Def.materialBuildCost.ToList();
            return new List<KeyValuePair<string, int>>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows level 0 details with no stat boosts and the empty perk boost from GetPerksBoost.
        /// </summary>
        public void OnInfoClicked()
        {
            var dialog = _guiManager.ShowDialog<InfoDialog>();
            var mapitemDetails = MapItemDetails<MapItemLevelDef>.Create(Data.DefId, _logic, _dataCenter.PerkManager);
            var init = mapitemDetails.GetInfoDetails(0, new List<KeyValuePair<string, MapObjectStatsBoost>>(), GetPerksBoost());
            dialog.Init(Data.Def, 0, init);
        }

        public MapObjectStatsBoost GetPerksBoost()
        {
            return new MapObjectStatsBoost();
        }

        /// <summary>
        /// Also hides every resource cost widget.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            foreach (var resource in _resources)
            {
                resource.gameObject.SetActive(false);
            }
        }

        #endregion
    }
}
