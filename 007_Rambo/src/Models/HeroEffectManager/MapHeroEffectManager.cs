/*
 * Tracks the effects that heroes placed on the map, and the map's battle modifiers, spread to
 * other map items. It answers two questions: which effects reach a given item, and which items a
 * hero would reach from a given cell. Map events drive the shared source list. Map init adds one
 * source per modifier that yields effects. A new hero place adds a source built from that hero's
 * skills and set bonuses, and that source is rebuilt when the hero's boosts or abilities change.
 * Removing the hero place removes the source. Non-global effects also need the hero's place and
 * effect radius, while the nested effect classes decide applicability for each item.
 */
using System;
using System.Collections.Generic;
using evtedor.battle;
using evtedor.battle.skills;
using Rambo.Extension;
using Rambo.Models.HeroEffectManager.EffectSources;
using EffectData = Rambo.Views.Behaviours.MapItemMenuLabels.EffectData;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Resources;
using lanvetor.rambo.defData;

namespace Rambo.Models.HeroEffectManager
{
    /// <summary>
    /// Owners should call Dispose to detach the three map event handlers attached in the
    /// constructor.
    /// </summary>
    public sealed class MapHeroEffectManager : IDisposable
    {
        private readonly MapModel _map;
        private readonly HeroesModel _heroes;
        /// <summary>
        /// Holds one entry per modifier that has effects and one per hero place on the map. Hero
        /// entries are found by collection id, and all queries and event handlers read or change
        /// this one list.
        /// </summary>
        private readonly List<EffectSources.HeroEffectSource> _heroEffects;
        private readonly ISharedLogic _logic;

        public MapHeroEffectManager(MapModel map, HeroesModel heroes, ISharedLogic logic)
        {
            _map = map;
            _heroes = heroes;
            _logic = logic;

            // These three handlers are the only code that adds sources to _heroEffects or removes
            // them.
            _map.OnMapModelInited += OnMapModelInited;
            _map.MapItemModelCreated += OnMapItemModelCreated;
            _map.MapItemModelDestroyed += OnMapItemModelDestroyed;

            _heroEffects = new List<EffectSources.HeroEffectSource>();
        }

        /// <summary>
        /// A null modifier id list adds nothing. A modifier with neither a defense effect nor a set
        /// bonus yields null and gets no source.
        /// </summary>
        private void OnMapModelInited()
        {
            if (_map.BattleModifierIds != null)
            {
                foreach (var battleModifierId in _map.BattleModifierIds)
                {
                    List<HeroEffect> effects = GetEffectsFromModifier(battleModifierId);
                    if (effects == null)
                    {
                        continue;
                    }
                    _heroEffects.Add(new EffectSources.BattleModifierHeroEffectSource(effects, battleModifierId));
                }
            }
        }
        
        /// <summary>
        /// Tests the item at its own coordinates, truncated to int.
        /// </summary>
        public List<EffectSources.HeroEffectSource> GetHeroEffects(IMapItemModel mapItem)
        {
            return GetHeroEffects(mapItem, (int)mapItem.Coords.x, (int)mapItem.Coords.y);
        } 

        /// <summary>
        /// Returns a new list of copied sources, one per origin, each holding only the effects that
        /// reach the item when it sits at (x, y). The cell may differ from the item's stored
        /// position. Items that cannot be boosted by heroes get an empty list.
        /// </summary>
        public List<EffectSources.HeroEffectSource> GetHeroEffects(IMapItemModel mapItem, int x, int y)
        {
            var result = new List<EffectSources.HeroEffectSource>();
            if (!mapItem.CanBeBoostedByHero())
            {
                return result;
            }
            foreach (var entry in _heroEffects)
            {
                var effects = entry.Effects;
                foreach (var effect in effects)
                {
                    bool isAffect;
                    if (effect.Global)
                    {
                        isAffect = true;
                    }
                    else
                    {
                        // Non-global effects need a hero place, and non-hero sources such as
                        // battle modifiers give null here, so their non-global effects never reach
                        // any item.
                        var heroPlace = GetHeroPlace(entry);
                        if (heroPlace == null)
                        {
                            continue;
                        }
                        // Compares the item at the queried cell with the place's cell, its
                        // footprint size and the hero's effect radius.
                        isAffect = _map.BattleMapHelper.isItemInRadius(mapItem.ItemId, x, y, (int)heroPlace.Coords.x, (int)heroPlace.Coords.y, heroPlace.Size, heroPlace.Hero.GetEffectRadius());
                    }

                    if (!isAffect)
                    {
                        continue;
                    }
                     

                    if (!effect.IsApplicable(mapItem))
                    {
                        continue;
                    }

                    // Groups by origin: the first matching effect of an entry creates an empty
                    // copy, and later effects are appended to it. An entry with three matching
                    // effects therefore yields one copy holding all three.
                    var existingSource = result.Find(s => entry.HasSameOrigin(s));
                    if (existingSource == null)
                    {
                        existingSource = entry.CopyWithoutEffects();
                        result.Add(existingSource);
                    }

                    existingSource.Effects.Add(effect);
                }
            }

            return result;
        }
        
        /// <summary>
        /// Maps each item id to the effects the hero would apply from (x, y). If the hero already
        /// has a stored source, its effects are used; otherwise the effects are built fresh from
        /// the hero's skills and bonuses.
        /// </summary>
        public Dictionary<int, List<HeroEffect>> GetAffectedItems(HeroModel hero, int x, int y)
        {
            var heroSource = _heroEffects.FindHeroId(hero.CollectionId);
            List<HeroEffect> effects;
            if (heroSource == null)
            {
                effects = GetEffectsFromHero(hero);
            }
            else
            {
                effects = heroSource.Effects;
            }
            var result = new Dictionary<int, List<HeroEffect>>();
            int[] radiusIds = null;
            int[] globalRadiusIds = null;
            foreach (var effect in effects)
            {
                if (effect.Global)
                {
                    if (globalRadiusIds == null)
                    {
                        // Global effects query with a radius argument of 0 instead of the hero's
                        // radius. Each id array is fetched at most once and shared by all effects
                        // of that kind.
                        globalRadiusIds = _map.BattleMapHelper.getItemsInRadius(x, y, 1, 0);
                    }
                    PopulateAffectedItems(globalRadiusIds, effect, result);
                }
                else
                {
                    if (radiusIds == null)
                    { 
                        radiusIds = _map.BattleMapHelper.getItemsInRadius(x, y, 1, hero.GetEffectRadius());
                    }
                    PopulateAffectedItems(radiusIds, effect, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves a hero source to its place through the current location's heroes and the hero's
        /// map item id. Any other kind of source gives null.
        /// </summary>
        private HeroPlaceModel GetHeroPlace(EffectSources.HeroEffectSource source)
        {
            if (!(source is EffectSources.HeroHeroEffectSource heroSource))
            {
                return null;
            }

            var heroModel = _heroes.CurrentLocationHeroes[heroSource.HeroId];
            return _map.GetMapItem<HeroPlaceModel>(heroModel.Data.mapItemId.Value);
        }

        /// <summary>
        /// Adds the effect to each listed item it applies to, creating the item's list on the first
        /// hit. An item hit by two effects ends up with both in its list.
        /// </summary>
        private void PopulateAffectedItems(int[] itemIds, HeroEffect effect, Dictionary<int, List<HeroEffect>> result)
        {
             
            foreach (var id in itemIds)
            {
                var mapItem = _map.GetMapItem<IMapItemModel>(id);

                if (!effect.IsApplicable(mapItem))
                {
                    continue;
                }


                if (!result.TryGetValue(id, out var effects))
                {
                    effects = result[id] = new List<HeroEffect>();
                }
                effects.Add(effect);
            }
        }
        
        /// <summary>
        /// Appends one effect per ranged building boost in the skill. A level of -1, the default,
        /// uses the hero's regular skill power; any other level uses slot skill power at that
        /// level. The list is passed by ref but only appended to.
        /// </summary>
        private void AddEffects(ref List<HeroEffect> list, HeroModel hero, string skillId, int level = -1)
        {
            var defs = GetRangeBuildingBoostSkillDefs(hero.GetSkillDef(skillId));

            foreach (var def in defs)
            {
                // def.Key is the effect's index within the hero skill def and selects the battle
                // effect at the same index.
                var battleDef = GetBattleBuildingBoostDef(_logic, skillId, def.Key);
                if (level == -1)
                {
                    list.Add(new HeroSkillEffect(def.Value, battleDef, hero.CalculateSkillPowerForView(skillId, def.Key)));
                }
                else
                {
                    list.Add(new HeroSkillEffect(def.Value, battleDef, hero.CalculateSlotSkillPowerForView(skillId, level, def.Key)));
                }
            }
        }

        /// <summary>
        /// Builds the hero's effects in this order: main skill, rare skill if present, then each
        /// slot skill at its level. A skill is kept only if its type matches the location kind. One
        /// non-global BonusEffect per ability set bonus follows.
        /// </summary>
        private List<HeroEffect> GetEffectsFromHero(HeroModel hero)
        {
            var effectsList = new List<HeroEffect>();

            // Clan-skill locations take skills of type "clan"; every other location takes
            // "defense".
            var skillsType = GameStateTools.IsClanSkillLocation(GameStateManager.GameState)
                ? "clan"
                : "defense";

            if (string.IsNullOrEmpty(skillsType) || hero.GetSkillDef(hero.Def.skillId).type == skillsType)
            {
                AddEffects(ref effectsList, hero, hero.Def.skillId);
            }

            if (hero.Data.rareSkillId != null)
            {
                if (string.IsNullOrEmpty(skillsType) || hero.GetSkillDef(hero.Data.rareSkillId).type == skillsType)
                {
                    AddEffects(ref effectsList, hero, hero.Data.rareSkillId);
                }
            }
            if (hero.SlotSkills != null)
            {
                foreach (var slotSkill in hero.SlotSkills)
                {
                    if (string.IsNullOrEmpty(skillsType) || hero.GetSkillDef(slotSkill.SkillId).type == skillsType)
                    {
                        AddEffects(ref effectsList, hero, slotSkill.SkillId, slotSkill.Level);
                    }
                }
            }
            
            var bonusData = hero.GetAbilitySetBonuses();
            if (bonusData.Length > 0)
            {
                foreach (var bonus in bonusData)
                {
                    effectsList.Add(new BonusEffect(bonus, _logic, false));
                }
            }

            return effectsList;
        }
        
        /// <summary>
        /// A defense effect yields one HeroSkillEffect per ranged building boost of its skill,
        /// using regular power when the level is -1 and slot power otherwise. Without one, a set
        /// bonus yields a single global BonusEffect. The defense effect is checked first, so it
        /// wins when both are present, and a modifier with neither returns null.
        /// </summary>
        private List<HeroEffect> GetEffectsFromModifier(string battleModifierId)
        {
            var def = _logic.Defs.battleModifiers[battleModifierId];
            if (def.modification.defenseEffect != null)
            {
                var effectsList = new List<HeroEffect>();
                var heroSkillId = def.modification.defenseEffect.skillId;
                var heroSlotSkillLevel = def.modification.defenseEffect.level;
                var defs = GetRangeBuildingBoostSkillDefs(_logic.Defs.heroSkills[heroSkillId]);

                foreach (var effectDef in defs)
                {
                    var battleDef = GetBattleBuildingBoostDef(_logic, heroSkillId, effectDef.Key);
                    if (heroSlotSkillLevel == -1)
                    {
                        effectsList.Add(new HeroSkillEffect(effectDef.Value, battleDef,  
                            DefTools.CalculateSkillPowerForView(_logic, heroSkillId, heroSlotSkillLevel, effectDef.Key)));
                    }
                    else
                    {
                        effectsList.Add(new HeroSkillEffect(effectDef.Value, battleDef,  
                            DefTools.CalculateSlotSkillPowerForView(_logic, heroSkillId, heroSlotSkillLevel, effectDef.Key)));
                    }
                }   
                return effectsList;
            }
            
            if (def.modification.defenseAbilitySetBonus != null)
            {
                return new List<HeroEffect>()
                {
                    new BonusEffect(def.modification.defenseAbilitySetBonus, _logic, true)
                };
            }
            return null;
        }
        
        /// <summary>
        /// Takes the battle skill effect at the same index as the hero skill effect. The result is
        /// null when that effect is not a RangeSkill.
        /// </summary>
        private static RangeSkill GetBattleBuildingBoostDef(ISharedLogic logic, string skillId, int effectIndex)
        {
            return logic.GetBattleHeroSkillDef(skillId).effects[effectIndex] as RangeSkill;
        }

        /// <summary>
        /// Lazily yields (index, effect) pairs for effects that count as ranged building boosts.
        /// Indexes keep their position in the full array, so for effects [a, boost, b, boost] it
        /// yields indexes 1 and 3.
        /// </summary>
        private static IEnumerable<Pair<int, HeroSkillEffectDef>> GetRangeBuildingBoostSkillDefs(HeroSkillDef skillDef)
        {
            for (var index = 0; index < skillDef.effects.Length; index++) 
            {
                var effect = skillDef.effects[index];
                if (DefTools.IsRangedBuildingBoost(effect, true))
                {
                    yield return new Pair<int, HeroSkillEffectDef>(index, effect);
                }
            }
        }
            
        /// <summary>
        /// Registers a source for each new hero place and rebuilds it whenever the place's boost
        /// stats or the hero's abilities change.
        /// </summary>
        private void OnMapItemModelCreated(IMapItemModel mapItem, bool a)
        {
            if (mapItem is HeroPlaceModel heroPlace)
            {
                _heroEffects.Add(new EffectSources.HeroHeroEffectSource(GetEffectsFromHero(heroPlace.Hero), heroPlace.Hero.CollectionId));
                heroPlace.BoostStatsChanged += () =>
                {
                    OnHeroSkillsChanged(heroPlace.Hero);
                };
                heroPlace.Hero.AbilitiesChanged += () =>
                {
                    OnHeroSkillsChanged(heroPlace.Hero);
                };
                
            }
        }

        /// <summary>
        /// Replaces the effects on the existing source, so its position in the list stays the same.
        /// Nothing happens if the source has already been removed.
        /// </summary>
        private void OnHeroSkillsChanged(HeroModel hero)
        {
            var effectsSource = _heroEffects.FindHeroId(hero.CollectionId);
            if (effectsSource != null)
            {
                effectsSource.Effects = GetEffectsFromHero(hero);    
            }
        }

        private void OnMapItemModelDestroyed(IMapItemModel mapItem)
        {
            if (mapItem is HeroPlaceModel heroPlace)
            {
                // If no source matches, FindHeroId gives null and Remove finds nothing to remove.
                _heroEffects.Remove(_heroEffects.FindHeroId(heroPlace.Hero.CollectionId));
            }
        }

        public void Dispose()
        {
            _map.MapItemModelCreated -= OnMapItemModelCreated;
            _map.MapItemModelDestroyed -= OnMapItemModelDestroyed;
            _map.OnMapModelInited -= OnMapModelInited;
        }

        #region HeroEffectItems

        /// <summary>
        /// The shape every effect shares: whether it ignores radius, the stat boost it gives an
        /// item, whether it applies to that item at all, and its label data.
        /// </summary>
        public abstract class HeroEffect
        {
            public abstract bool Global
            {
                get;
            }

            public abstract MapObjectStatsBoost GetStatsBoost(IMapItemModel mapItem);

            public abstract bool IsApplicable(IMapItemModel mapItem);
            
            public abstract EffectData GetEffectData();
        }

        private class HeroSkillEffect : HeroEffect
        {
            private readonly HeroSkillEffectDef _skillDef;
            private readonly RangeSkill _battleDef;
            private readonly int _power;

            public HeroSkillEffect(HeroSkillEffectDef skillDef, RangeSkill battleDef, int power)
            {
                _skillDef = skillDef;
                _battleDef = battleDef;
                _power = power;
            }

            /// <summary>
            /// Reads the flag from whichever boost kind the def carries, checking
            /// rangeBuildingBoost first. A missing flag counts as false.
            /// </summary>
            public override bool Global
            {
                get
                {
                    if (_skillDef.rangeBuildingBoost != null)
                    {
                        return _skillDef.rangeBuildingBoost.global ?? false;
                    }
                    if (_skillDef.armorReducingExplosion != null)
                    {
                        return _skillDef.armorReducingExplosion.global ?? false;
                    }
                    return false;
                }
            }

            public bool AffectTemporary
            {
                get
                {
                    if (_skillDef.rangeBuildingBoost != null)
                    {
                        return _skillDef.rangeBuildingBoost.affectTemporary;
                    }

                    return false;
                }
            }

            /// <summary>
            /// Null means no boost. The battle def must accept the item's def id, and temporary
            /// items also need AffectTemporary. A battle def that is not a BuildingBoost returns an
            /// empty boost, which still counts as applicable. Otherwise the boost is scaled by
            /// power and kept only if the item accepts it.
            /// </summary>
            public override MapObjectStatsBoost GetStatsBoost(IMapItemModel mapItem)
            {
                bool applicable = _battleDef.isApplicableBuildingDefId(mapItem.DefId);
                if(!applicable)
                {
                    return null;
                }

                if (mapItem.IsTemporary && !AffectTemporary)
                {
                    return null;
                }

                var result = new MapObjectStatsBoost();
                var buildingBoostDef = _battleDef as BuildingBoost;
                if (buildingBoostDef == null)
                {
                    return result;
                }
                
                buildingBoostDef.mod(result, _power);
                if (!mapItem.IsSkillBoostApplicable(result))
                {
                    return null;
                }

                return result;
            }

            /// <summary>
            /// Applicability means producing a non-null boost, so the whole boost is computed just
            /// for this test.
            /// </summary>
            public override bool IsApplicable(IMapItemModel mapItem)
            {
                return GetStatsBoost(mapItem) != null;
            }
            
            /// <summary>
            /// Skill effects supply no label data.
            /// </summary>
            public override EffectData GetEffectData()
            {
                return null;
            }
        }

        private class BonusEffect : HeroEffect
        {
            private readonly HeroAbilitySetBonusDef _bonusDef;
            private readonly List<HeroAbilityEffectDef> _effects;
            private readonly bool _global;

            /// <summary>
            /// Looks up the bonus def, then the effect defs of the rank entry that GetByIndexOrLast
            /// picks for bonus.rank. All lookups happen once, at construction.
            /// </summary>
            public BonusEffect(HeroAbilityBonusData bonus, ISharedLogic logic, bool global)
            {
                _global = global;
                _bonusDef = logic.Defs.heroAbilitySetBonuses[bonus.id];
                _effects = new List<HeroAbilityEffectDef>();
                var bonusLevelDef = Rambo.Utils.Utils.GetByIndexOrLast(_bonusDef.ranks, bonus.rank);
                foreach (var effectId in bonusLevelDef.effects)
                {
                    _effects.Add(logic.Defs.heroAbilityEffects[effectId]);
                }
            }

            public override bool Global
            {
                get
                {
                    return _global;
                }
            }

            /// <summary>
            /// Set bonuses give no stat boost here; only their applicability and label data are
            /// used.
            /// </summary>
            public override MapObjectStatsBoost GetStatsBoost(IMapItemModel mapItem)
            {
                return null;
            }

            /// <summary>
            /// Only battle items qualify, and then only when at least one of the bonus's ability
            /// effects applies to the item's def.
            /// </summary>
            public override bool IsApplicable(IMapItemModel mapItem)
            {
                if (!mapItem.MapItemDef.IsBattle())
                {
                    return false;
                }
                foreach (var effect in _effects)
                {
                    if (DefTools.IsApplicable(effect, mapItem.MapItemDef, mapItem.DefId))
                    {
                        return true;
                    }
                }
                return false;
            }
            
            /// <summary>
            /// The label shows the bonus icon and its localized name.
            /// </summary>
            public override EffectData GetEffectData()
            {
                return new EffectData(){Icon = _bonusDef.icon, Text = _bonusDef.name.Localize()};
            }
        }

        #endregion
    }
}
