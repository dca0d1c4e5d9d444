/*
 * Builds the list of defs from the guerilla defense, support and temporary-buff markets that first
 * become available at this facility's next level, for a "new items" display. Each match becomes a
 * transient entry labelled as new and carries its def's rank. The list is sorted before it is
 * returned.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Services.ModelServices;
using Rambo.SharedLogic;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class GuerillaFacilityModel : MapItemModel<GuerillaFacilityDef, MapItemLevelDef>, INewItemsContainable
    {
        public GuerillaFacilityModel(MapItem item,
            GuerillaFacilityDef def,
            ISharedLogic sharedLogic,
            ITickScheduler tickScheduler,
            ObstaclesController obstaclesController,
            IDataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        /*
         * INewItemsContainable
         **/
        public List<NextLevelItemEntry> GetNewLevelItems()
        {
            // Level + 1 must index MapItemDef.levels, so at the last level there is nothing to
            // list; with 5 levels and Level 4, 5 >= 5 returns null.
            if (Level + 1 >= MapItemDef.levels.Length) return null;

            var marketTypes = new MarketType[] {MarketType.GuerillaDefense, MarketType.GuerillaSupport, MarketType.GuerillaTemporaryBuff};
            var items = new List<NextLevelItemEntry>();
            var level = Level + 1;
            // Every map item def is scanned, and only those allowed for one of the three market
            // types that are new at the next level are kept.
            foreach (MapItemDef def in _sharedLogic.Defs.mapItems.Values)
            {
                if (DefTools.Allows(marketTypes, def) && def.IsEntryNew(level))
                {
                    var item = new NextLevelTransientItemEntry(def.icon, 0.5f, "new".Localize(),
                        NextLevelItemEntry.StateType.New, def.name, def.shortDesc);
                    item.Rank = def.rank;
                    items.Add(item);
                }
            }

            // List.Sort uses the entries' default comparer.
            items.Sort();
            return items;
        }
        public bool UseStateView => false;
    }
}
