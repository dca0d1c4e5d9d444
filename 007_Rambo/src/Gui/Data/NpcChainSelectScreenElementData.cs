/*
 * Holds everything a chain selection card needs for one event: its id, definition and current
 * stage index, whether it sits inside a set, and the restriction definitions used for tooltips.
 * For a set header, SetChildsData builds one child entry per event of the same set that the player
 * has a record for. The tooltip lists compare the hard and normal difficulty of the current stage;
 * each is built on first access and then cached for the object's lifetime.
 */
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.NpcChain;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Data
{
    // Используется для создания выбора конкретного ивента внутри сета
    // или для переключения по стадиям внутри выбранного дефиса
    public class NpcChainSelectScreenElementData : CarouselContentData
    {
        public string NpcChainEventDefId { get; private set; }

        public NpcChainEntity ChainEventDef { get; private set; }

        /// <summary>
        /// Zero-based index into ChainEventDef.stages; the tooltip builders and the in-progress
        /// handler index stages with it.
        /// </summary>
        public int StageIndex { get; private set; }
        
        /// <summary>
        /// True for entries made by SetChildsData; the card uses it to skip the group-header branch
        /// and to show the set preview.
        /// </summary>
        public bool IsChildItem { get; private set; }

        public List<NpcChainSelectScreenElementData> ChildsData { get; private set; }

        /// <summary>
        /// Caches for the tooltip properties; null means not yet built, and the built lists are
        /// never null, so each is computed once.
        /// </summary>
        private List<string> _normalAdvantagesListForTooltip;
        private List<string> _advantagesListForTooltip;
        private List<string> _disadvantagesListForTooltip;

        /// <summary>
        /// Restriction definitions by id; when null, GetDisadvantages skips every restriction.
        /// </summary>
        private Dictionary<string, NpcChainRestrictionRecord> _restrictionsDefs;

        public List<string> NormalAdvantagesListForTooltip
        {
            get
            {
                if (_normalAdvantagesListForTooltip == null)
                    _normalAdvantagesListForTooltip = GetNormalAdvantagesList();
                return _normalAdvantagesListForTooltip;
            }
        }

        public List<string> AdvantagesListForTooltip
        {
            get
            {
                if (_advantagesListForTooltip == null)
                    _advantagesListForTooltip = GetAdvantages();
                return _advantagesListForTooltip;
            }
        }

        public List<string> DisadvantagesListForTooltip
        {
            get
            {
                if (_disadvantagesListForTooltip == null)
                    _disadvantagesListForTooltip = GetDisadvantages();
                return _disadvantagesListForTooltip;
            }
        }
        
        public NpcChainSelectScreenElementData(
            string eventDefId, 
            NpcChainEntity chainEventDef, 
            int stageIndex, 
            Dictionary<string, NpcChainRestrictionRecord> restrictionsDefs,
            bool childItem = false)
        {
            NpcChainEventDefId = eventDefId;
            ChainEventDef = chainEventDef;
            StageIndex = stageIndex;
            IsChildItem = childItem;
            _restrictionsDefs = restrictionsDefs;
        }
        
        /// <summary>
        /// Rebuilds ChildsData on each call. An event joins when its chainsSetId equals this
        /// event's non-null one and the player has a record for it, so the header's own event is
        /// included too when it has a record. When this event has no set id the list stays empty,
        /// and the order follows the dictionary's enumeration.
        /// </summary>
        public void SetChildsData(ISharedLogic logic)
        {
            ChildsData = new List<NpcChainSelectScreenElementData>();
            
            Dictionary<string, NpcChainEntity> events = logic.Defs.npcChains.events;
            foreach (var ev in events)
            {
                if (ev.Value.chainsSetId == null || ev.Value.chainsSetId != ChainEventDef.chainsSetId || !logic.Data.self.npcChains.ContainsKey(ev.Key))
                    continue;
                
                // Each child starts at the player's current stage for that event rather than at
                // this entry's StageIndex.
                int stage = logic.Queries.NpcChain.GetCurrentStageIndex(ev.Key);
                // Children share this entry's restriction definitions and are marked as child
                // items.
                var data = new NpcChainSelectScreenElementData(ev.Key, ev.Value, stage, _restrictionsDefs, true);
                ChildsData.Add(data);
            }
        }

        private List<string> GetAdvantages()
        {
            var result = new List<string>();

            // Both the hard and normal keys must exist in the stage's difficulties, or the
            // dictionary indexer throws.
            NpcChainDifficulty hardVariant = ChainEventDef.stages[StageIndex].difficulties[NpcChainSelectScreenAvailableElementHandler.Difficulties.Hard.ToString().ToLowerInvariant()];
            NpcChainDifficulty normalVariant = ChainEventDef.stages[StageIndex].difficulties[NpcChainSelectScreenAvailableElementHandler.Difficulties.Normal.ToString().ToLowerInvariant()];
            
            // A missing multiplier counts as 1. For hard 1.5 and normal 1.2 the difference is
            // about 0.3, passed as about 30; an equal or lower hard value adds no line.
            double rewardMultDifference = (hardVariant.resourceRewardMultiplier ?? 1) - (normalVariant.resourceRewardMultiplier ?? 1);
            if (rewardMultDifference > 0)
            {
                result.Add("npcchain_building_reward_modifier_diff".Localize(rewardMultDifference * 100));
            }

            // Extra advantage keys come only from the hard variant and are localized one by one.
            if (hardVariant.advantagesInfos != null)
            {
                foreach (var advantage in hardVariant.advantagesInfos)
                {
                    result.Add(advantage.Localize());
                }
            }
            
            return result;
        }
        
        private List<string> GetNormalAdvantagesList()
        {
            var result = new List<string>();

            // Needs only the normal key; the list is empty when that variant lists no advantages.
            NpcChainDifficulty normalVariant = ChainEventDef.stages[StageIndex].difficulties[NpcChainSelectScreenAvailableElementHandler.Difficulties.Normal.ToString().ToLowerInvariant()];
            if (normalVariant.advantagesInfos != null)
            {
                foreach (var advantage in normalVariant.advantagesInfos)
                {
                    result.Add(advantage.Localize());
                }
            }

            return result;
        }

        private List<string> GetDisadvantages()
        {
            var result = new List<string>();

            NpcChainDifficulty hardVariant = ChainEventDef.stages[StageIndex].difficulties[NpcChainSelectScreenAvailableElementHandler.Difficulties.Hard.ToString().ToLowerInvariant()];
            NpcChainDifficulty normalVariant = ChainEventDef.stages[StageIndex].difficulties[NpcChainSelectScreenAvailableElementHandler.Difficulties.Normal.ToString().ToLowerInvariant()];
            
            // Uses the same rule as the reward multiplier: missing values count as 1, and only a
            // positive hard-minus-normal difference adds a line, scaled by 100.
            double buildingHealthDifference = (hardVariant.buildingHealthModifier ?? 1) - (normalVariant.buildingHealthModifier ?? 1);
            double buildingDamageDifference = (hardVariant.buildingDamageModifier ?? 1) - (normalVariant.buildingDamageModifier ?? 1);
            
            if (buildingHealthDifference > 0)
            {
                result.Add("npcchain_building_health_modifier_diff".Localize(buildingHealthDifference * 100));
            }

            if (buildingDamageDifference > 0)
            {
                result.Add("npcchain_building_damage_modifier_diff".Localize(buildingDamageDifference * 100));
            }

            if (hardVariant.disadvantagesInfos != null)
            {
                foreach (var disadvantage in hardVariant.disadvantagesInfos)
                {
                    result.Add(disadvantage.Localize());
                }
            }
            
            foreach (var restriction in hardVariant.restrictions)
            {
                // Restriction ids missing from the definitions are ignored.
                if (_restrictionsDefs == null || !_restrictionsDefs.ContainsKey(restriction))
                    continue;

                NpcChainRestrictionRecord restrictionDef = _restrictionsDefs[restriction];
                if (restrictionDef.heroRestrictions != null)
                {
                    foreach (HeroRestrictionDef rest in restrictionDef.heroRestrictions)
                    {
                        // Zero thresholds add nothing; positive ones are shown plus one, e.g. a
                        // level restriction of 9 appears as 10, and rank works the same way.
                        if (rest.HeroLevelGreaterThanRestriction != null && rest.HeroLevelGreaterThanRestriction.level > 0)
                        {
                            result.Add("npc_chain_select_hero_level_restriction_tooltip".Localize(rest.HeroLevelGreaterThanRestriction.level + 1));
                        }
                        
                        if (rest.HeroRankGreaterThanRestriction != null && rest.HeroRankGreaterThanRestriction.rank > 0)
                        {
                            result.Add("npc_chain_select_hero_rank_restriction_tooltip".Localize(rest.HeroRankGreaterThanRestriction.rank + 1));
                        }
                    }
                }
            }
            
            return result;
        }
    }
}
