/*
 * Tracks the building-boost and bonus effects of heroes placed on the map and works out which
 * effects reach which map items. It listens to map item creation and destruction. Each hero place
 * caches its hero's effects under the hero's collection id, and the cache is rebuilt when the
 * place's boost stats or the hero's abilities change and dropped when the place is destroyed.
 * GetHeroEffects looks from one item towards all cached heroes, while GetAffectedItems looks from
 * one hero at a position towards the items around it. Effects come from the base, rare and slot
 * skills that match the location's skill type, plus ability set bonuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Extension;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using evtedor.battle;
using evtedor.battle.skills;

namespace Rambo.Models
{
	public sealed class MapHeroEffectManager : IDisposable
	{
		/// <summary>
		/// Public view of an effect: a stat boost for an item, which is null when there is none,
		/// and menu label data, which may also be null.
		/// </summary>
		public interface IHeroEffect
		{
			MapObjectStatsBoost GetStatsBoost(IMapItemModel mapItem);
			MapItemMenuLabels.EffectData GetEffectData();
		}

		private readonly MapModel _map;
		private readonly HeroesModel _heroes;
		/// <summary>
		/// Cached effects keyed by hero collection id; only heroes whose hero place has been
		/// created appear here.
		/// </summary>
		private readonly Dictionary<int, List<HeroEffect>> _heroEffects;
		private readonly ISharedLogic _logic;

		public MapHeroEffectManager(MapModel map, HeroesModel heroes, ISharedLogic logic)
		{
			_map = map;
			_heroes = heroes;
			_logic = logic;
			_map.MapItemModelCreated += OnMapItemModelCreated;
			_map.MapItemModelDestroyed += OnMapItemModelDestroyed;
			_heroEffects = new Dictionary<int, List<HeroEffect>>();
		}



		#region Public

		public Dictionary<int, List<IHeroEffect>> GetHeroEffects(IMapItemModel mapItem)
		{
			return GetHeroEffects(mapItem, (int)mapItem.Coords.x, (int)mapItem.Coords.y);
		}

		/// <summary>
		/// The result is keyed by hero collection id. Items that cannot be boosted by a hero get an
		/// empty dictionary. A non-global effect counts only when the item at x, y lies within the
		/// hero's effect radius around its place, and every effect that is kept must also pass
		/// IsApplicable.
		/// </summary>
		public Dictionary<int, List<IHeroEffect>> GetHeroEffects(IMapItemModel mapItem, int x, int y)
		{
			var result = new Dictionary<int, List<IHeroEffect>>();
			if (!mapItem.CanBeBoostedByHero())
			{
				return result;
			}
			foreach (var kvp in _heroEffects)
			{
				var heroCollectionId = kvp.Key;
				var effects = kvp.Value;
				foreach (var effect in effects)
				{
					bool isEffectApplicable = effect.Global;
					if (!isEffectApplicable)
					{
						// Needs the hero to be among the current location's heroes and to have a
						// map item id, because GetHeroPlace indexes both directly.
						var heroPlace = GetHeroPlace(heroCollectionId);
						isEffectApplicable = _map.BattleMapHelper.isItemInRadius(
							mapItem.ItemId,
							x, y,
							(int)heroPlace.Coords.x, (int)heroPlace.Coords.y, heroPlace.Size,
							heroPlace.Hero.GetEffectRadius());
					}
					if (!isEffectApplicable)
					{
						continue;
					}
					if (!effect.IsApplicable(mapItem))
					{
						continue;
					}
					List<IHeroEffect> list;
					if (!result.TryGetValue(heroCollectionId, out list))
					{
						list = result[heroCollectionId] = new List<IHeroEffect>();
					}
					list.Add(effect);
				}
			}
			return result;
		}

		/// <summary>
		/// Unlike GetHeroEffects, this result is keyed by affected item id. A hero with no cached
		/// entry has its effects built here without being stored in the cache.
		/// </summary>
		public Dictionary<int, List<IHeroEffect>> GetAffectedItems(HeroModel hero, int x, int y)
		{
			List<HeroEffect> effects;
			if (!_heroEffects.TryGetValue(hero.CollectionId, out effects))
			{
				effects = GetEffectsFromHero(hero);
			}
			var result = new Dictionary<int, List<IHeroEffect>>();
			// кэшируем предвычисленные списки элементов поля, в которых будет проверяться
			// применимость эффекта
			int[] itemsInDefaultRange = null;
			// Global effects use the item list the helper returns for a radius argument of 0, and
			// the others use the hero's effect radius. Each list is fetched at most once per call,
			// however many effects share it.
			int[] itemsInGlobalRange = null;
			foreach (var effect in effects)
			{
				if (effect.Global)
				{
					if (itemsInGlobalRange == null)
					{
						itemsInGlobalRange = _map.BattleMapHelper.getItemsInRadius(x, y, 1, 0);
					}
					PopulateAffectedItems(itemsInGlobalRange, effect, result);
				}
				else
				{
					if (itemsInDefaultRange == null)
					{
						itemsInDefaultRange = _map.BattleMapHelper.getItemsInRadius(x, y, 1, hero.GetEffectRadius());
					}
					PopulateAffectedItems(itemsInDefaultRange, effect, result);
				}
			}
			return result;
		}

		#endregion // Public

		#region Private

		private HeroPlaceModel GetHeroPlace(int heroCollectionId)
		{
			var hero = _heroes.CurrentLocationHeroes[heroCollectionId];
			return _map.GetMapItem<HeroPlaceModel>(hero.Data.mapItemId.Value);
		}

		/// <summary>
		/// Adds the effect to each listed item that accepts it, creating that item's list on its
		/// first hit.
		/// </summary>
		private void PopulateAffectedItems(int[] itemIds, HeroEffect effect, Dictionary<int, List<IHeroEffect>> result)
		{
			foreach (int itemId in itemIds)
			{
				var mapItem = _map.GetMapItem<IMapItemModel>(itemId);
				if (!effect.IsApplicable(mapItem))
				{
					continue;
				}
				List<IHeroEffect> list;
				if (!result.TryGetValue(itemId, out list))
				{
					list = result[itemId] = new List<IHeroEffect>();
				}
				list.Add(effect);
			}
		}

		#endregion // Private



		#region Effects

		/// <summary>
		/// Adds Global and IsApplicable to the public interface; code outside this class sees only
		/// IHeroEffect.
		/// </summary>
		private abstract class HeroEffect : IHeroEffect
		{
			public abstract bool Global { get; }

			public abstract MapObjectStatsBoost GetStatsBoost(IMapItemModel mapItem);
			public abstract bool IsApplicable(IMapItemModel mapItem);
			public abstract MapItemMenuLabels.EffectData GetEffectData();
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
			/// False when the skill def has no range building boost or leaves global unset.
			/// </summary>
			public override bool Global { get { return _skillDef.rangeBuildingBoost != null ? _skillDef.rangeBuildingBoost.@global.GetValueOrDefault(false) : false; } }
			public bool AffectTemporary { get { return _skillDef.rangeBuildingBoost != null ? _skillDef.rangeBuildingBoost.affectTemporary : false; } }

			/// <summary>
			/// Returns null when the battle skill does not cover the item's def id, when the item
			/// is temporary and the skill does not affect temporary items, or when the item rejects
			/// the computed boost. A battle def that is not a BuildingBoost gives an empty boost,
			/// which still counts as applicable.
			/// </summary>
			public override MapObjectStatsBoost GetStatsBoost(IMapItemModel mapItem)
			{
				if (!_battleDef.isApplicableBuildingDefId(mapItem.DefId))
				{
					return null;
				}
				if (mapItem.IsTemporary && !AffectTemporary)
				{
					return null;
				}
				var effect = new MapObjectStatsBoost();
				var boost = _battleDef as BuildingBoost;
				if (boost == null)
				{
					return effect;
				}
				boost.mod(effect, _power);
				if (!mapItem.IsSkillBoostApplicable(effect))
				{
					return null;
				}
				return effect;
			}

			public override bool IsApplicable(IMapItemModel mapItem)
			{
				return GetStatsBoost(mapItem) != null;
			}

			public override MapItemMenuLabels.EffectData GetEffectData()
			{
				return null;
			}
		}

		private class BonusEffect : HeroEffect
		{
			private HeroAbilitySetBonusDef _bonusDef;
			private readonly List<HeroAbilityEffectDef> _effects;

			/// <summary>
			/// Resolves the bonus def and its rank's effect defs once, at construction, choosing
			/// the rank with GetByIndexOrLast.
			/// </summary>
			public BonusEffect(HeroAbilityBonusData bonus, ISharedLogic logic)
			{
				_bonusDef = logic.Defs.heroAbilitySetBonuses[bonus.id];

				_effects = new List<HeroAbilityEffectDef>();
				var rankDef = _bonusDef.ranks.GetByIndexOrLast(bonus.rank);
				foreach (string effect in rankDef.effects)
				{
					_effects.Add(logic.Defs.heroAbilityEffects[effect]);
				}
			}

			/// <summary>
			/// Bonus effects are never global, so they always go through the radius check.
			/// </summary>
			public override bool Global { get { return false; } }

			public override MapObjectStatsBoost GetStatsBoost(IMapItemModel mapItem)
			{
				return null;
			}

			/// <summary>
			/// Applies only to battle map items for which at least one of the rank's effects
			/// applies.
			/// </summary>
			public override bool IsApplicable(IMapItemModel mapItem)
			{
				if (!mapItem.MapItemDef.IsBattle())
				{
					return false;
				}
				foreach (var effect in _effects)
				{
					if (effect.IsApplicable(mapItem.MapItemDef, mapItem.DefId))
					{
						return true;
					}
				}
				return false;
			}

			public override MapItemMenuLabels.EffectData GetEffectData()
			{
				return new MapItemMenuLabels.EffectData
				{
					Icon = _bonusDef.icon,
					Text = _bonusDef.name.Localize(),
				};
			}
		}

		#endregion // Effects

		#region Event handlers

		private void OnMapItemModelCreated(IMapItemModel mapItem, bool a)
		{
			var heroPlace = mapItem as HeroPlaceModel;
			if (heroPlace != null)
			{
				// Overwrites any cached entry for the same hero, so recreating a place replaces
				// its effects instead of adding to them.
				_heroEffects[heroPlace.Hero.CollectionId] = GetEffectsFromHero(heroPlace.Hero);
				// These handlers are not removed when the place is destroyed. OnHeroSkillsChanged
				// checks the cache, so a destroyed place's hero is not added back.
				heroPlace.BoostStatsChanged += () => OnHeroSkillsChanged(heroPlace.Hero);
				heroPlace.Hero.AbilitiesChanged += () => OnHeroSkillsChanged(heroPlace.Hero);
			}
		}

		private void OnHeroSkillsChanged(HeroModel hero)
		{
			if (_heroEffects.ContainsKey(hero.CollectionId))
			{
				_heroEffects[hero.CollectionId] = GetEffectsFromHero(hero);
			}
		}

		private void OnMapItemModelDestroyed(IMapItemModel mapItem)
		{
			var heroPlace = mapItem as HeroPlaceModel;
			if (heroPlace != null)
			{
				_heroEffects.Remove(heroPlace.Hero.CollectionId);
			}
		}

		public void Dispose()
		{
			_map.MapItemModelCreated -= OnMapItemModelCreated;
			_map.MapItemModelDestroyed -= OnMapItemModelDestroyed;
		}

		/// <summary>
		/// A level of -1 uses the skill power for the hero's own skills, and any other level uses
		/// the slot skill power at that level. Each effect's index is reused to fetch the battle
		/// def, so hero skill effects and battle skill effects must line up by index.
		/// </summary>
		private void AddEffects(ref List<HeroEffect> list, HeroModel hero, string skillId, int level = -1)
		{
			foreach (var effectDef in GetRangeBuildingBoostSkillDefs(hero.GetSkillDef(skillId)))
			{
				var battleEffect = GetBattleBuildingBoostDef(_logic, skillId, effectDef.Key);
				if (level == -1)
				{
					list.Add(new HeroSkillEffect(effectDef.Value, battleEffect, hero.CalculateSkillPowerForView(skillId, effectDef.Key)));
				}
				else
				{
					list.Add(new HeroSkillEffect(effectDef.Value, battleEffect, hero.CalculateSlotSkillPowerForView(skillId, level, effectDef.Key)));
				}
			}
		}

		#endregion // Event handlers

		#region Эффекты из умений

		private List<HeroEffect> GetEffectsFromHero(HeroModel hero)
		{
			var effects = new List<HeroEffect>();

			//игнорируем эффекты из умений, если они не актуальны для локации
			var skillType = GameStateTools.IsClanSkillLocation(GameStateManager.GameState) ? "clan" : "defense";
			if (string.IsNullOrEmpty(skillType) || hero.GetSkillDef(hero.Def.skillId).type == skillType)
				AddEffects(ref effects, hero, hero.Def.skillId, -1);

			if (hero.Data.rareSkillId != null)
			{
				if (string.IsNullOrEmpty(skillType) || hero.GetSkillDef(hero.Data.rareSkillId).type == skillType)
					AddEffects(ref effects, hero, hero.Data.rareSkillId, -1);
			}
			// Buffs from slot skills
			if (hero.SlotSkills != null)
			{
				// Slot skills pass their own level so that their power is worked out per slot.
				foreach (var slot in hero.SlotSkills)
				{
					if (string.IsNullOrEmpty(skillType) || hero.GetSkillDef(slot.SkillId).type == skillType)
						AddEffects(ref effects, hero, slot.SkillId, slot.Level);
				}
			}
			// Эффекты от общих бафов
			var abilitySetBonuses = hero.GetAbilitySetBonuses();
			if (abilitySetBonuses.Length > 0)
			{
				foreach (var bonus in abilitySetBonuses)
				{
					effects.Add(new BonusEffect(bonus, _logic));
				}
			}
			return effects;
		}

		private static RangeSkill GetBattleBuildingBoostDef(ISharedLogic logic, string skillId, int effectIndex)
		{
			var skillDef = logic.GetBattleHeroSkillDef(skillId);
			return skillDef.effects[effectIndex] as RangeSkill;
		}

		/// <summary>
		/// Lazily yields each effect that DefTools.IsRangedBuildingBoost accepts, together with its
		/// index in the skill's effect array.
		/// </summary>
		private static IEnumerable<Pair<int, HeroSkillEffectDef>> GetRangeBuildingBoostSkillDefs(HeroSkillDef skillDef)
		{
			for (int index = 0; index < skillDef.effects.Length; index++)
			{
				var effect = skillDef.effects[index];
				if (DefTools.IsRangedBuildingBoost(effect, true))
				{
					yield return new Pair<int, HeroSkillEffectDef>(index, effect);
				}
			}
		}

		#endregion // Эффекты из умений
	}
}
