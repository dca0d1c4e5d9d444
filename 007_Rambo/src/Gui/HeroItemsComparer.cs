/*
 * Orders hero lists and describes hero stats. The comparers work on hero ids, or on hero def ids
 * for rare heroes. They read the data center's defs and player data to rank heroes by use, receipt
 * position or required headquarters level. Three composite comparers stack child comparers in
 * different orders and directions. A static helper maps speed and range values to localized bands
 * and maps a speed ratio to a squad position label.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Utils;
using Rambo.Services.ModelServices;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;


namespace Rambo.Gui {
    // basic comparers for heroes list ordering
    public class ClanWarHeroesItemComparer : IComparer<int> {
        private readonly HashSet<int> _usedHeroes;
        public ClanWarHeroesItemComparer(HashSet<int> usedHeroes) {
            _usedHeroes = usedHeroes;
        }

        /// <summary>
        /// Heroes in the used set sort after the rest, and two used or two unused heroes compare
        /// equal, so only this split decides order. For example, a used and b unused returns 1.
        /// </summary>
        public int Compare(int a, int b) {
            bool aUsed = _usedHeroes.Contains(a);
            bool bUsed = _usedHeroes.Contains(b);
            if ((aUsed && bUsed) || (!aUsed && !bUsed)){
                return 0;
            }

            return aUsed ? 1 : -1;
        }
    }

    public class HeroItemsComparer : MetaComparer<int> {
        /// <summary>
        /// Child comparers are added in this order, with different boolean flags than the sacrifice
        /// comparers below, whose chains start with the locked comparer instead.
        /// </summary>
        public HeroItemsComparer(IDataCenter dataCenter) {
            AddChildComparer(new NewHeroesItemComparer(dataCenter));
            AddChildComparer(new InactiveHeroesItemComparer(dataCenter, true));
            AddChildComparer(new SquadHeroesItemComparer(dataCenter, false));
            AddChildComparer(new BasesMinesHeroesItemComparer(dataCenter, false));
            AddChildComparer(new LockedHeroesItemComparer(dataCenter, false));
            AddChildComparer(new FuseHeroesItemComparer(dataCenter, false));
        }
    }
    
    public class SacrificeHeroItemsComparer : MetaComparer<int> {
        public SacrificeHeroItemsComparer(IDataCenter dataCenter) {
            AddChildComparer(new LockedHeroesItemComparer(dataCenter, true));
            AddChildComparer(new SquadHeroesItemComparer(dataCenter, true));
            AddChildComparer(new BasesMinesHeroesItemComparer(dataCenter, true));
            AddChildComparer(new InactiveHeroesItemComparer(dataCenter, true));
            AddChildComparer(new FuseHeroesItemComparer(dataCenter, true));
        }
    }
    
    public class SacrificeHeroItemsForRareComparer : MetaComparer<int> {
        public SacrificeHeroItemsForRareComparer(IDataCenter dataCenter, string rareHeroDefId) {
            // The same chain as the sacrifice comparer, with the rare receipt comparer placed
            // ahead of it.
            AddChildComparer(new RareHeroReceiptComparer(dataCenter, rareHeroDefId, true));
            AddChildComparer(new LockedHeroesItemComparer(dataCenter, true));
            AddChildComparer(new SquadHeroesItemComparer(dataCenter, true));
            AddChildComparer(new BasesMinesHeroesItemComparer(dataCenter, true));
            AddChildComparer(new InactiveHeroesItemComparer(dataCenter, true));
            AddChildComparer(new FuseHeroesItemComparer(dataCenter, true));
        }
    }

    public class RareHeroReceiptComparer : IComparer<int> {
        private readonly IDataCenter _dataCenter;
        bool _reversive;
        private string _rareHeroDefId;

        public RareHeroReceiptComparer(IDataCenter dataCenter, string rareHeroDefId, bool reversive = false) {
            _dataCenter = dataCenter;
            _reversive = reversive;
            _rareHeroDefId = rareHeroDefId;
        }

        public int Compare(int a, int b) {
            // Reads the receipt and both heroes on every call, so it expects both ids in the
            // player's heroes and the rare def id in the hero defs.
            HeroDef_rareReceipt_element[] fusionHeroData = (_dataCenter.Defs.heroes[_rareHeroDefId].rareReceipt);
            Hero aHero = _dataCenter.Data.self.heroes[a];
            Hero bHero = _dataCenter.Data.self.heroes[b];
            // Index of the first receipt entry with the hero's def id whose fusionCounter does not
            // exceed the hero's, or -1 when no entry matches.
            int aHeroPartIndex = System.Array.FindIndex(fusionHeroData,
                x => x.defId == aHero.defId &&
                     !(x.fusionCounter > aHero.fusionCounter));
            int bHeroPartIndex = System.Array.FindIndex(fusionHeroData,
                x => x.defId == bHero.defId &&
                     !(x.fusionCounter > bHero.fusionCounter));

            // A higher index sorts first unless reversive is set. For example, with a at index 2
            // and b at -1, this returns -1 normally and 1 when reversive, which puts heroes
            // outside the receipt first.
            if (aHeroPartIndex != bHeroPartIndex)
            {
                if (aHeroPartIndex > bHeroPartIndex)
                {
                    return _reversive ? 1 : -1;
                }
                
                return _reversive ? -1 : 1;
            }

            return 0;
        }
    }
    
    
    public class RareHeroDefsComparer : IComparer<string> {
        private IDataCenter _dataCenter;

        public RareHeroDefsComparer(IDataCenter dataCenter) {
            _dataCenter = dataCenter;
        }
        
        public int Compare(string a, string b) {
            // A null on either side counts as equal, so nulls are not ordered.
            if (a == null || b == null) {
                return 0;
            }
            HeroDef firstRare = _dataCenter.Defs.heroes[a];
            HeroDef secondRare = _dataCenter.Defs.heroes[b];
            int firstLevelRequirements = GetRequiredHeadquartesLevel(firstRare.restriction);
            int secondLevelRequirements = GetRequiredHeadquartesLevel(secondRare.restriction);
            // A lower required headquarters level sorts first; for example, 3 against 5 returns
            // -1.
            if (firstLevelRequirements > secondLevelRequirements) {
                return 1;
            }
            else if (firstLevelRequirements < secondLevelRequirements) {
                return -1;
            }

            return 0;
        }

        private int GetRequiredHeadquartesLevel(RestrictionsDef restriction) {
            if ((restriction != null) && (restriction.mapItems != null)) {
                int level;
                // The headquarters entry wins, and clanHeadquarters is read only when it is
                // absent. A missing restriction, a missing map or both keys absent gives level 0.
                if (restriction.mapItems.TryGetValue("headquarters", out level) ||
                    restriction.mapItems.TryGetValue("clanHeadquarters", out level)) {
                    return level;
                }
            }
            return 0;
        }


 
    }
    
    public static class HeroRatingsHelper {
        /// <summary>
        /// Keys are the lower bounds of each band, listed in ascending order; the range table holds
        /// the same bands.
        /// </summary>
        private static readonly Dictionary<int, string> _speedValues = new Dictionary<int, string>() {
            {0,   "value_description_very_small"},
            {200, "value_description_small"},
            {400, "value_description_medium"},
            {600, "value_description_high"},
            {800, "value_description_very_high"}
        };

        private static readonly Dictionary<int, string> _rangeValues = new Dictionary<int, string>() {
            {0,   "value_description_very_small"},
            {200, "value_description_small"},
            {400, "value_description_medium"},
            {600, "value_description_high"},
            {800, "value_description_very_high"}
        };


        public static string GetMoveSpeedDescription(int speed) {
            return GetDescByValue(_speedValues, speed);
        }

        public static string GetAttackRangeDescription(int range) {
            return GetDescByValue(_rangeValues, range);
        }

        private static string GetDescByValue(Dictionary<int, string> values, int value) {
            // Starts from the band at key 0, so values below 0 still get the lowest band.
            string description = values[0];//first value
            // Keeps the last key not above the value and stops at the first larger key, which
            // relies on the keys coming back in their listed ascending order. For example, 450
            // passes 0, 200 and 400, stops at 600 and yields the medium band.
            foreach (var key in values.Keys) {
                if (value >= key) {
                    description = values[key]; // save description of best value
                }
                else {
                    break;
                }
            }
            return description.Localize();
        }

        public static string GetSquadPosition(double squadSpeedPercent) {
            // A ratio above 1 is ahead, below 1 is behind, and exactly 1 is center; for example,
            // 1.05 gives the ahead label.
            if (squadSpeedPercent > 1) {
                return "squad_position_ahead".Localize();
            }
            if (squadSpeedPercent < 1) {
                return "squad_position_behind".Localize();
            }
            return "squad_position_center".Localize();
        }
    }
}
