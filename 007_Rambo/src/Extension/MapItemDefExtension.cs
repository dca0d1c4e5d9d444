/*
 * Static extension helpers that turn map item definitions and resource storage level definitions
 * into values for display and cost. GetNewLevelItems goes through every map item definition and,
 * for the next headquarters level, reports items whose first restriction value equals that level
 * or whose allowed count rises, using the private helpers IsEntryAvailable and DeltaAmount. The
 * capacity methods read a base value from the level's capacity dictionary and scale it by perk
 * values only when the item is storage-perkable. No state is kept, so every result comes from the
 * arguments alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Perks;
using Rambo.SharedLogic;
using Rambo.Utils;
using evtedor.modules.perks;
using lanvetor.rambo.defData;
using Test.StateTools;

namespace Rambo.Extension
{
    public static class MapItemDefExtension
    {
        /// <summary>
        /// Mines have only a trigger range, so they become the band 0..triggerRange; other
        /// range-bounded definitions use their own min and max, and any other definition gives
        /// null.
        /// </summary>
        public static IRangeBoundedModel GetRangeBoundedModel(this MapItemDef def)
        {
            var mineDef = def as MineDef;
            if (mineDef != null)
            {
                return new DummyRangeBoundedModel(0, mineDef.triggerRange);
            }
            var rangeBounded = def as RangeBoundedMapItemDef;
            if (rangeBounded != null)
            {
                return new DummyRangeBoundedModel(rangeBounded.minRange, rangeBounded.maxRange);
            }
            return null;
        }

        /// <summary>
        /// Fixed min/max pair that lets a definition be passed where an IRangeBoundedModel is
        /// expected.
        /// </summary>
        private class DummyRangeBoundedModel : IRangeBoundedModel
        {
            public DummyRangeBoundedModel(int minRange, int maxRange)
            {
                MinRange = minRange;
                MaxRange = maxRange;
            }

            public int MinRange { get; private set; }

            public int MaxRange { get; private set; }
        }

        public static bool IsBattle(this MapItemDef def)
        {
            // Any battle type other than the three listed names counts as a battle, including null
            // or unknown values.
            return def.battleType != "None" && def.battleType != "Obstacle" && def.battleType != "LockedArea";
        }

        public static bool IsTurret(this MapItemDef def)
        {
            return def is TowerDef;
        }

        public static int GetBaseCapacity(this ResourceStorageLevelDef levelDef, string res)
        {
            // A resource missing from the dictionary gives 0 rather than throwing.
            return levelDef.capacity.ContainsKey(res) ? levelDef.capacity[res] : 0;
        }

        public static long GetCapacity(this ResourceStorageLevelDef levelDef, string res, ISharedLogic logic, string mapItemDefId, IPerksProvider perkProvider)
        {
            var baseCap = 0;
            // TryGetValue fills baseCap, so an absent resource falls through and returns 0 without
            // scaling.
            if (levelDef.capacity.TryGetValue(res, out baseCap) && logic.Queries.Perks.IsStoragePerkable(mapItemDefId))
            {
                var plus = 0f;
                PerkSource.GetPerksWithParam(res, ref plus, perkProvider.getBuildingStorePerk);

                // plus is used as a fraction, e.g. base 1000 with plus 0.25 gives 1250; Math.Round
                // rounds halves to the nearest even number.
                return (long)Math.Round(baseCap * (1 + plus));
            }
            return baseCap;
        }
        public static List<Pair<string, float>> GetCapacityPerks(this ResourceStorageLevelDef levelDef, string res, ISharedLogic logic, string mapItemDefId, IPerksProvider perkProvider)
        {
            if (!logic.Queries.Perks.IsStoragePerkable(mapItemDefId))
            {
                return null;
            }
            // Null also stands for a resource this level does not store, not only for an item that
            // is not perkable.
            if (!levelDef.capacity.ContainsKey(res)) return null;

            var sourceId = PerkProviderBase.getResourceTypeEffectId("Store", res);
            // Values must arrive boxed as double, because unboxing any other boxed type throws
            // InvalidCastException before the narrowing to float.
            var src = HaxeHelper.ToDictionary<float>(perkProvider.getSourceValueMap(sourceId), o => (float)(double)o);

            int baseValue = levelDef.capacity[res];
            // Each entry pairs a source key with the rounded base capacity times that source's
            // value, so the entries are per-source amounts rather than multipliers.
            return src.Select(kvp => new Pair<string, float>(kvp.Key, (float) Math.Round(baseValue * kvp.Value))).ToList();
        }


        public static List<NextLevelItemEntry> GetNewLevelItems(this MapItemDef headquartersDef, IEnumerable<MarketType> allowedTypes, int level, DefData defs)
        {
            List<NextLevelItemEntry> result = new List<NextLevelItemEntry>();

            // Every check below looks at the level after the current one.
            int nextLevel = level + 1;

            foreach (var mapItemDef in defs.mapItems.Values)
            {
                if (!DefTools.Allows(allowedTypes, mapItemDef))
                    continue;

                // The new case is tested first, so an item that is new at this level is never also
                // reported as available.
                if (mapItemDef.IsEntryNew(nextLevel))
                { 
                    result.Add(new NextLevelItemEntry(mapItemDef.icon, 0.5f, "new".Localize(), NextLevelItemEntry.StateType.New, mapItemDef.name, mapItemDef.shortDesc));
                }
                else if (headquartersDef.IsEntryAvailable(mapItemDef, nextLevel) && headquartersDef.DeltaAmount(mapItemDef, nextLevel) > 0)
                {
                    // The label carries the count increase, e.g. an allowance going from 2 to 3
                    // shows "x1".
                    result.Add(new NextLevelItemEntry(mapItemDef.icon, 0.5f, ("x" + headquartersDef.DeltaAmount(mapItemDef, nextLevel)).AsLocalized(), NextLevelItemEntry.StateType.Available, mapItemDef.name, mapItemDef.shortDesc));
                }
            }

            return result;
        }

        public static PlayerResources GetBuildCost(this MapItemDef def, int level)
        {
            var mistDef = def as MineDef;
            if (mistDef != null)
            {
                // Only mines whose level entry is a MineLevelDef take a per-level cost; every
                // other case falls back to the definition's buildCost.
                var mineDefLevelDef = mistDef.levels[level] as MineLevelDef;
                if (mineDefLevelDef != null)
                {
                    return PlayerResources.Create(mineDefLevelDef.buildCost);
                }
            }
            return PlayerResources.Create(def.buildCost);
        }

        public static string GetFormattedName(this MapItemDef def)
        {
            if (!def.rank.HasValue)
            {
                return def.name.Localize();
            }
            
            // The number after the name is rank + 1, so rank 0 shows as the first numeral;
            // right-to-left locales swap the two parts.
            return string.Format(Locale.Current != null && Locale.Current.RTL ? "{1} {0}" : "{0} {1}", def.name.Localize(), Formatter.ToRoman(def.rank.Value + 1));
        }

        public static PlayerResources GetClanBuildCost(this MapItemDef def)
        {
            return ClanResources.Create(def.buildCost);
        }

        public static PlayerResources GetClanUpgradeCost(this MapItemDef def, int level)
        {
            // Reads the upgrade cost stored on the given level, so level must be a valid index
            // into levels.
            return ClanResources.Create(def.levels[level].upgrade.cost);
        }

        public static bool IsEntryNew(this MapItemDef mapItemDef, int newLevel)
        {
            // Only the first value in restriction.mapItems is compared; a null or empty
            // restriction means never new.
            return mapItemDef.restriction != null && mapItemDef.restriction.mapItems != null && mapItemDef.restriction.mapItems.Count > 0 && mapItemDef.restriction.mapItems.Values.First() == newLevel;
        }

        private static bool IsEntryAvailable(this MapItemDef headquartersDef, MapItemDef mapItemDef, int newHqLevel)
        {
            // The entry at newHqLevel must be a HeadquartersLevelDef for the lookup below to work.
            var newHQLevelDef = headquartersDef.levels[newHqLevel] as HeadquartersLevelDef;
            if (!newHQLevelDef.mapItemsAmount.ContainsKey(mapItemDef.type))
                return false;

            // Available when there is no restriction or the new level is at or above the first
            // restriction value.
            return mapItemDef.restriction == null || mapItemDef.restriction.mapItems == null || mapItemDef.restriction.mapItems.Count == 0 ||  !(newHqLevel < mapItemDef.restriction.mapItems.Values.First());
        }

        private static int DeltaAmount(this MapItemDef headquartersDef, MapItemDef mapItemDef, int nextHQLevel)
        {
            // The previous level is read below, so level 0 has nothing to compare against.
            if(nextHQLevel < 1)
                throw new ArgumentOutOfRangeException("nextHQLevel should be greater than 0");
            var nextHQLevelDef = headquartersDef.levels[nextHQLevel] as HeadquartersLevelDef;
            var currHQLevelDef = headquartersDef.levels[nextHQLevel - 1] as HeadquartersLevelDef;
            // A type missing at a level counts as 0, so a type first listed with 2 gives a delta
            // of 2.
            int currAmount = currHQLevelDef.mapItemsAmount.ContainsKey(mapItemDef.type)? currHQLevelDef.mapItemsAmount[mapItemDef.type] : 0;
            int nextAmount = nextHQLevelDef.mapItemsAmount.ContainsKey(mapItemDef.type) ? nextHQLevelDef.mapItemsAmount[mapItemDef.type] : 0;

            return nextAmount - currAmount;
        }

        public static MapItemLevelDef GetLevelDef(this MapItemDef def, int index)
        {
            int size = def.levels.Length;
            // Indexes past the end clamp to the last level, e.g. 3 levels and index 7 give index
            // 2; negative indexes are not clamped.
            index = index < size ? index : size - 1;
            return def.levels[index];
        }
    }
}
