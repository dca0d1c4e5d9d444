/*
 * Fills the hero-related fields of an IHeroDataFillable statistics event from the player's shared
 * game data in one call. It reads three sources in turn: the player's squads, the map items of
 * type heroPlace, and every owned hero, and it then reads the boost-card counts. Per-squad and
 * per-base-hero fields are filled by position for the first four entries. Counts, maxima and
 * running averages cover all heroes. Joined hero-place strings are built in StringBuilders and
 * written last, and the ability and talent strings are each split at 512 characters across two
 * fields.
 */
using System.Linq;
using System.Text;
using Rambo.Extension;
using Rambo.SharedLogic;
using evtedor;
using lanvetor;
using lanvetor.rambo;
using lanvetor.rambo.gameData;

namespace Rambo.Statistic.Events
{
    public static class HeroDataFiller
    {
        #region public

        /// <summary>
        /// Extension method that reads every value from logic.Data. Squad hero, base-hero and boost
        /// fields are assigned only when a matching entry exists, so otherwise they keep the
        /// event's prior values.
        /// </summary>
        public static void SetHeroesData(this IHeroDataFillable evnt, ISharedLogic logic)
        {
            // Squads are numbered in the order the Values collection enumerates them. Only indexes
            // 0 to 3 map to fields, so any further squads are skipped.
            var squads = logic.Data.self.squads.Values.ToList();
            for (var i = 0; i < squads.Count; i++)
            {
                var squad = squads[i];
                Hero hero = null;
                // A squad with no hero id, or with an id not found among the heroes, leaves the
                // hero fields untouched but still reports its unit def id.
                if (squad.heroId != null && logic.Data.self.heroes.ContainsKey(squad.heroId.Value))
                {
                    hero = logic.Data.self.heroes[squad.heroId.Value];
                }
                switch (i)
                {
                    case 0:
                    {
                        if (hero != null)
                        {
                            evnt.Squad1HeroId = hero.defId;
                            // Level is reported as the stored level plus one, so a stored 4 gives
                            // 5; rank is the fusion counter.
                            evnt.Squad1HeroLevel = hero.level + 1;
                            evnt.Squad1HeroRank = hero.fusionCounter;
                        }
                        // UnitId becomes null when the squad has no units.
                        evnt.Squad1UnitId = squad.units != null ? squad.units.defId : null;
                        break;
                    }
                    case 1:
                    {
                        if (hero != null)
                        {
                            evnt.Squad2HeroId = hero.defId;
                            evnt.Squad2HeroLevel = hero.level + 1;
                            evnt.Squad2HeroRank = hero.fusionCounter;
                        }
                        evnt.Squad2UnitId = squad.units != null ? squad.units.defId : null;
                        break;
                    }
                    case 2:
                    {
                        if (hero != null)
                        {
                            evnt.Squad3HeroId = hero.defId;
                            evnt.Squad3HeroLevel = hero.level + 1;
                            evnt.Squad3HeroRank = hero.fusionCounter;
                        }
                        evnt.Squad3UnitId = squad.units != null ? squad.units.defId : null;
                        break;
                    }
                    case 3:
                    {
                        if (hero != null)
                        {
                            evnt.Squad4HeroId = hero.defId;
                            evnt.Squad4HeroLevel = hero.level + 1;
                            evnt.Squad4HeroRank = hero.fusionCounter;
                        }
                        evnt.Squad4UnitId = squad.units != null ? squad.units.defId : null;
                        break;
                    }
                }
            }

            var BaseHerosNamesBuilder = new StringBuilder();
            var BaseHerosAbilitiesBuilder = new StringBuilder();
            var BaseHerosTalentsBuilder = new StringBuilder();
            var BaseHerosSetsBuilder = new StringBuilder();

            // Each map item whose defId is heroPlace is cast to HeroPlace to find which hero is
            // placed there.
            var heroPlaces = logic.Data.map.items.Where(pair => pair.Value.defId == "heroPlace").ToList();
            for (var i = 0; i < heroPlaces.Count; i++)
            {
                var heroId = (heroPlaces[i].Value as global::lanvetor.rambo.gameData.HeroPlace).heroId;
                var heroData = logic.Data.self.heroes[heroId];
                // A pipe goes before every entry except the first, which keeps all four strings
                // aligned entry by entry.
                if (i > 0)
                {
                    BaseHerosNamesBuilder.Append("|");
                    BaseHerosAbilitiesBuilder.Append("|");
                    BaseHerosTalentsBuilder.Append("|");
                    BaseHerosSetsBuilder.Append("|");
                }
                // Each name entry is defId;fusionCounter;level and uses the raw stored level, not
                // plus one. For example, two places holding hero A (rank 2, level 4) and hero B
                // (rank 0, level 1) give A;2;4|B;0;1.
                BaseHerosNamesBuilder.Append(heroData != null ? heroData.defId : string.Empty)
                            .Append(";")
                            .Append(heroData != null ? heroData.fusionCounter.ToString() : string.Empty)
                            .Append(";")
                            .Append(heroData != null ? heroData.level.ToString() : string.Empty);
                BaseHerosAbilitiesBuilder.Append(heroData != null ? HeroSkillsExtension.StringifyHeroAbilities(heroData.heroId, logic) : string.Empty);
                                
                BaseHerosSetsBuilder.Append(heroData != null ? HeroSkillsExtension.StringifyHeroSets(heroData.heroId, logic) : string.Empty);
                
                BaseHerosTalentsBuilder.Append(heroData != null ? HeroSkillsExtension.StringifyHeroTalents(heroData.heroId, logic) : string.Empty);
            }

            // Aggregates are reset first so that repeated calls on one event do not build on
            // earlier totals.
            evnt.HeroTotalCount = 0;
            evnt.MaxHeroLevel = 0;
            evnt.MaxHeroRank = 0;
            evnt.OneTalentHeroCount = 0;
            evnt.TwoTalentHeroCount = 0;
            evnt.AvgHeroLevel = 0f;
            evnt.AvgHeroRank = 0f;
            int j = 0;
            foreach (var hero in logic.Data.self.heroes.Values)
            {
                // Post-increment: currentHeroCount holds the count before this hero, and
                // HeroTotalCount holds the count including it.
                int currentHeroCount = evnt.HeroTotalCount++;
                if (hero.level + 1 > evnt.MaxHeroLevel)
                {
                    evnt.MaxHeroLevel = hero.level + 1;
                }
                // Running mean: new = (old × previous count + value) / new count. Displayed levels
                // 1 then 3 give 1, then (1×1+3)/2 = 2. With no heroes the loop never runs and the
                // averages stay 0.
                evnt.AvgHeroLevel = (evnt.AvgHeroLevel * currentHeroCount + (hero.level + 1)) / evnt.HeroTotalCount;

                if (hero.fusionCounter > evnt.MaxHeroRank)
                {
                    evnt.MaxHeroRank = hero.fusionCounter;
                }
                evnt.AvgHeroRank = (evnt.AvgHeroRank * currentHeroCount + hero.fusionCounter) / evnt.HeroTotalCount;

                // Only heroes with exactly one or two skill slots are counted; a null array or any
                // other length adds nothing.
                if (hero.skillSlots != null)
                {
                    if (hero.skillSlots.Length == 1)
                    {
                        evnt.OneTalentHeroCount++;
                    }
                    if (hero.skillSlots.Length == 2)
                    {
                        evnt.TwoTalentHeroCount++;
                    }
                }
                // Heroes on the primary map that have a map item fill BaseHero1 to BaseHero4 in
                // enumeration order. j keeps incrementing past four, but later heroes are not
                // recorded.
                if (hero.mapId == logic.Data.self.primaryMap)
                {
                    if (hero.mapItemId != null)
                    {
                        switch (j)
                        {
                            case 0:
                            {
                                evnt.BaseHero1Name = hero.defId;
                                evnt.BaseHero1Level = hero.level + 1;
                                evnt.BaseHero1Rank = hero.fusionCounter;
                                break;
                            }
                            case 1:
                            {
                                evnt.BaseHero2Name = hero.defId;
                                evnt.BaseHero2Level = hero.level + 1;
                                evnt.BaseHero2Rank = hero.fusionCounter;
                                break;
                            }
                            case 2:
                            {
                                evnt.BaseHero3Name = hero.defId;
                                evnt.BaseHero3Level = hero.level + 1;
                                evnt.BaseHero3Rank = hero.fusionCounter;
                                break;
                            }
                            case 3:
                            {
                                evnt.BaseHero4Name = hero.defId;
                                evnt.BaseHero4Level = hero.level + 1;
                                evnt.BaseHero4Rank = hero.fusionCounter;
                                break;
                            }
                        }
                        j++;
                    }
                }
            }

            // Each boost-card count is copied only when its key is present.
            var boostHeroCards = logic.Data.self.heroBoostConsumables;
            if (boostHeroCards != null)
            {
                if (boostHeroCards.ContainsKey(ReservedDefId.BoostHeroCard1))
                {
                    evnt.BoostHero1Count = boostHeroCards[ReservedDefId.BoostHeroCard1];
                }
                if (boostHeroCards.ContainsKey(ReservedDefId.BoostHeroCard2))
                {
                    evnt.BoostHero2Count = boostHeroCards[ReservedDefId.BoostHeroCard2];
                }
                if (boostHeroCards.ContainsKey(ReservedDefId.BoostHeroCard3))
                {
                    evnt.BoostHero3Count = boostHeroCards[ReservedDefId.BoostHeroCard3];
                }
                if (boostHeroCards.ContainsKey(ReservedDefId.BoostHeroCard4))
                {
                    evnt.BoostHero4Count = boostHeroCards[ReservedDefId.BoostHeroCard4];
                }
            }

            var BaseHerosAbilities = BaseHerosAbilitiesBuilder.ToString();
            // The abilities string fills two fields, the first 512 characters and the remainder,
            // so 700 characters split as 512 and 188.
            evnt.Squad1HeroAbilities  = GetFirstPart(BaseHerosAbilities);
            evnt.Squad2HeroAbilities  = GetRemainderPart(BaseHerosAbilities);

            var BaseHerosTalents = BaseHerosTalentsBuilder.ToString();
            // The talents string is split the same way into Squad3HeroAbilities and
            // Squad4HeroAbilities.
            evnt.Squad3HeroAbilities = GetFirstPart(BaseHerosTalents);
            evnt.Squad4HeroAbilities = GetRemainderPart(BaseHerosTalents);

            // This joined name string replaces the BaseHero1Name value written in the hero loop,
            // and the joined sets string goes to CustomInfo1.
            evnt.BaseHero1Name = BaseHerosNamesBuilder.ToString();
            evnt.CustomInfo1 = BaseHerosSetsBuilder.ToString();

        }
        #endregion

        /// <summary>
        /// Returns at most the first 512 characters; a shorter string comes back whole.
        /// </summary>
        private static string GetFirstPart(string str) => str.Substring(0, System.Math.Min(str.Length, 512));

        /// <summary>
        /// Returns everything after the first 512 characters, or empty when the string fits, so
        /// this helper and GetFirstPart together cover the whole string.
        /// </summary>
        private static string GetRemainderPart(string str) => str.Length > 512 ? str.Substring(512) : string.Empty;
    }
}
