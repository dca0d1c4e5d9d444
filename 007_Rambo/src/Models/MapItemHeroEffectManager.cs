/*
 * Tracks which heroes boost which map items through skills that carry a range building boost, and
 * keeps a map from item id to the ids of heroes whose boost currently applies. The constructor
 * subscribes to the map model's item created and destroyed events. Each created item then gets a
 * coords-changed handler. A move by a hero place recomputes the items around that hero, while a
 * move by any other item recomputes which heroes reach it. A hero counts as affecting an item when
 * the item's ApplyBoostSkillEffects returns non-null for that hero's skill/power pairs, and
 * Dispose detaches the two map model handlers.
 */
using Elravan.Common;
using evtedor.battle;
using evtedor.battle.skills;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Log;
using UnityEngine;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
	public class MapItemHeroEffectManager : IDisposable
	{
		/// <summary>
		/// Power put in every pair when a caller asks for default power instead of the hero's
		/// computed view power; the move handlers here always ask for it.
		/// </summary>
		private const int _defaultPower = 1;
		private readonly HeroesModel _heroesModel;
		private readonly MapModel _mapModel;
		/// <summary>
		/// Item id to ids from GetHeroId. Lists are created only when a first hero affects the
		/// item, and a key can stay behind with an empty list after its heroes are removed.
		/// </summary>
		private readonly Dictionary<int, List<int>> _affectingHeroes = new Dictionary<int, List<int>>();

		public MapItemHeroEffectManager(MapModel mapModel, HeroesModel heroesModel)
		{
			_heroesModel = heroesModel;
			_mapModel = mapModel;
			_mapModel.MapItemModelCreated += OnMapItemModelCreated;
			_mapModel.MapItemModelDestroyed += OnMapItemModelDestroyed;
		}

		/// <summary>
		/// Returns a copy of the cached list, so callers cannot change the cache; an unknown item
		/// gives an empty array.
		/// </summary>
		public int[] GetAffectingHeroes(int itemId)
		{
			List<int> heroes;
			return _affectingHeroes.TryGetValue(itemId, out heroes) ? heroes.ToArray() : new int[0];
		}

		/// <summary>
		/// Adds one (skill, power) pair for the main skill and for each slot skill whose first
		/// range boost effect has a fuse radius, at the hero's fusion counter, that reaches the
		/// item. That effect's index in the skill's effect list selects which power is computed.
		/// With no item position nothing is in range. Example: main skill in range and one of two
		/// slot skills in range gives two pairs.
		/// </summary>
		public static List<Pair<SkillDef, int>> GetHeroAffectedSkillPowerList(MapModel mapModel, HeroModel hero,
			Vector2 heroPosition, int itemId, Vector2? itemPosition, bool useDefaultPower = false)
		{
			List<Pair<SkillDef, int>> powers = new List<Pair<SkillDef, int>>();
			List<HeroSkillEffectDef> effects = hero.GetSkillDef(hero.Def.skillId).effects.ToList();
			HeroSkillEffectDef rangedSkill = effects.FirstOrDefault(effect =>
				effect.rangeBuildingBoost != null);
			if (rangedSkill != null)
			{
				int effectIndex = effects.IndexOf(rangedSkill);
				bool isInRange = false;
				if (itemPosition != null)
				{
					// Map and hero coordinates are truncated to int by the casts before the radius
					// test.
					isInRange = mapModel.BattleMapHelper.isItemInRadius(itemId,
						(int) itemPosition.Value.x, (int) itemPosition.Value.y,
						(int) heroPosition.x, (int) heroPosition.y,
						rangedSkill.rangeBuildingBoost.fuseRadius[hero.Data.fusionCounter]);
				}
				if (isInRange)
				{
					powers.Add(new Pair<SkillDef, int>(hero.MainSkillDef,
							useDefaultPower ? _defaultPower : hero.CalculateSkillPowerForView(effectIndex)));
				}
			}
			if (hero.SlotSkills != null)
			{
				foreach (HeroModel.SlotSkillData slot in hero.SlotSkills)
				{
					effects = hero.GetSkillDef(slot.SkillId).effects.ToList();
					rangedSkill = effects.FirstOrDefault(effect =>
						effect.rangeBuildingBoost != null);
					if (rangedSkill != null)
					{
						int effectIndex = effects.IndexOf(rangedSkill);
						bool isInRange = false;
						if (itemPosition != null)
						{
							isInRange = mapModel.BattleMapHelper.isItemInRadius(
								itemId, (int) itemPosition.Value.x, (int) itemPosition.Value.y,
								(int) heroPosition.x, (int) heroPosition.y,
							rangedSkill.rangeBuildingBoost.fuseRadius[hero.Data.fusionCounter]);
						}
						if (isInRange)
						{
							powers.Add(new Pair<SkillDef, int>
								(slot.SkillDef, useDefaultPower ?
								_defaultPower : hero.CalculateSlotSkillPowerForView(slot.SkillId, slot.Level, effectIndex)));
						}
					}
				}
			}
			return powers;
		}

		/// <summary>
		/// Recomputes from scratch without reading the cache, and calls ApplyBoostSkillEffects on
		/// the item for every hero that has pairs in range, so it applies boosts as well as
		/// reporting them.
		/// </summary>
		public int[] GetAffectingHeroes(int itemId, Vector2 itemPosition)
		{
			List<int> affectingHeroes = new List<int>();
			
			foreach (HeroPlaceModel hero in _mapModel.GetMapItems<HeroPlaceModel>())
			{
				var powers = GetHeroAffectedSkillPowerList(_mapModel, hero.Hero, hero.Coords, itemId, itemPosition);
				if (powers.Count == 0)
					continue;
				
				MapObjectStatsBoost boosts = _mapModel.GetMapItem(itemId).ApplyBoostSkillEffects(powers);
				if (boosts != null)
				{
					affectingHeroes.Add(GetHeroId(hero));
				}
			}
			return affectingHeroes.ToArray();
		}

		/// <summary>
		/// Runs the coords handler once at creation so a new item's boost state exists before its
		/// first move.
		/// </summary>
		private void OnMapItemModelCreated(IMapItemModel mapItem, bool a)
		{
			// The lambda captures mapItem; the coords argument is ignored and the position is read
			// from the item itself.
			mapItem.CoordsChanged += c => OnMapItemCoordsChanged(mapItem);
			OnMapItemCoordsChanged(mapItem);
		}

		private void OnMapItemCoordsChanged(IMapItemModel mapItem)
		{
			HeroPlaceModel heroPlace = mapItem as HeroPlaceModel;
		    if (heroPlace != null)
		    {
		        OnHeroMoved(heroPlace);
		    }
		    else
		    {
		        OnNonHeroMoved(mapItem);
		    }

		}

		/// <summary>
		/// For every hero place, reapplies that hero's default-power pairs to the moved item, then
		/// adds or removes the hero's id in the item's list. Items whose def does not have canMove
		/// always get an empty list applied.
		/// </summary>
		private void OnNonHeroMoved(IMapItemModel mapItem)
		{
			List<int> affectedHeroes;
			_affectingHeroes.TryGetValue(mapItem.ItemId, out affectedHeroes);

			foreach (HeroPlaceModel hero in _mapModel.GetMapItems<HeroPlaceModel>())
			{
				List<Pair<SkillDef, int>> powers = new List<Pair<SkillDef, int>>();
				if (mapItem.MapItemDef.canMove)
				{
					powers = GetHeroAffectedSkillPowerList(_mapModel, hero.Hero,
						hero.Coords, mapItem.ItemId, mapItem.Coords, true);
				}
				int heroId = GetHeroId(hero);
				MapObjectStatsBoost boosts = _mapModel.GetMapItem(mapItem.ItemId).ApplyBoostSkillEffects(powers);
				if (boosts != null)
				{
					if (affectedHeroes == null)
					{
						affectedHeroes = _affectingHeroes[mapItem.ItemId] = new List<int>();
					}
					if (!affectedHeroes.Contains(heroId))
					{
						affectedHeroes.Add(heroId);
					}
				}
				else
				{
					// Removing an id that is not in the list is a no-op.
					if (affectedHeroes != null) affectedHeroes.Remove(heroId);
				}
			}
		}

		/// <summary>
		/// Finds the key under which the hero appears in CurrentLocationHeroes by matching the hero
		/// data's mapItemId with the place's item id; falls back to the place's own HeroId when
		/// nothing matches.
		/// </summary>
		private int GetHeroId(HeroPlaceModel heroPlace)
		{
			foreach (var pair in _heroesModel.CurrentLocationHeroes)
			{
				if (pair.Value.Data.mapItemId == heroPlace.ItemId)
					return pair.Key;
			}
			return heroPlace.HeroId;
		}

		/// <summary>
		/// Main skill results are joined with Concat and keep any repeats, while each slot skill's
		/// results are merged with Union, which also removes repeats already in the list.
		/// </summary>
		public static List<int> GetEffectedItemIds(MapModel mapModel, HeroModel hero,
			Vector2 heroCoords)
		{
			List<int> effectedItemIds = new List<int>();
			HeroSkillEffectDef 	rangedSkill = hero.GetSkillDef(hero.Def.skillId).effects
				.FirstOrDefault(s => s.rangeBuildingBoost != null);
			if (rangedSkill != null)
			{
				effectedItemIds = effectedItemIds.Concat(mapModel.BattleMapHelper
					.getItemsInRadius((int)heroCoords.x, (int)heroCoords.y,
						rangedSkill.rangeBuildingBoost.fuseRadius[hero.Data.fusionCounter])
					.ToList()).ToList();
			}

			if (hero.SlotSkills != null)
			{
				foreach (HeroModel.SlotSkillData slot in hero.SlotSkills)
				{
					rangedSkill = hero.GetSkillDef(slot.SkillId).effects.FirstOrDefault
						(effect => effect.rangeBuildingBoost != null);
					if (rangedSkill != null)
					{
						effectedItemIds = effectedItemIds.Union(mapModel.BattleMapHelper
							.getItemsInRadius((int)heroCoords.x, (int)heroCoords.y,
								rangedSkill.rangeBuildingBoost.fuseRadius[hero.Data.fusionCounter])
							.ToList()).ToList();
					}
				}
			}

			return effectedItemIds;
		}

		private void OnHeroMoved(HeroPlaceModel heroPlace)
		{
			UpdateEffectedItems(heroPlace);
		}

		/// <summary>
		/// In carrier game state, uses the first CurrentLocationHeroes key whose value == the
		/// place's hero, or the hero's Id when none matches; otherwise uses the place's HeroId.
		/// Indexing with a missing id throws KeyNotFoundException.
		/// </summary>
		public static RangeBuildingBoostSkillDef GetHeroRangeEffect(DataCenter dataCenter, 
			HeroPlaceModel heroPlaceModel)
		{
			int heroId = heroPlaceModel.HeroId;
			if (GameStateTools.IsCarrier(GameStateManager.GameState))
			{
				int[] indexes = dataCenter.HeroesModel.CurrentLocationHeroes.Where
					(kvp => kvp.Value == heroPlaceModel.Hero).Select(kvp => kvp.Key).ToArray();

				if (indexes.Length > 0)
				{
					heroId = indexes[0];
				}
				else
				{
					heroId = heroPlaceModel.Hero.Id;
				}
			}

			HeroModel heroModel = dataCenter.HeroesModel.CurrentLocationHeroes[heroId];
			return GetHeroRangeEffect(dataCenter, heroModel);
		}

		/// <summary>
		/// Uses the main skill's first range boost unless it is absent or its radius is zero at the
		/// current fusion counter. In that case the slot with the largest radius wins, the first
		/// one on ties. Example: main radius 0 and slots of radius 3 and 5 give the radius-5 slot;
		/// if every slot also has radius 0, the main skill's boost is kept. Returns null only when
		/// no skill has a range boost.
		/// </summary>
		public static RangeBuildingBoostSkillDef GetHeroRangeEffect(DataCenter dataCenter, HeroModel hero)
		{
			HeroSkillEffectDef rangedSkill = dataCenter.Defs.heroSkills[hero.Def.skillId].effects.FirstOrDefault
				(s => s.rangeBuildingBoost != null);
			if (rangedSkill == null ||
			    rangedSkill.rangeBuildingBoost.fuseRadius[hero.Data.fusionCounter] == 0)
			{
				List<HeroModel.SlotSkillData> slots = hero.SlotSkills;
				if (slots != null)
				{
					foreach (HeroModel.SlotSkillData slot in slots)
					{
						HeroSkillEffectDef slotBoost = dataCenter.Defs.heroSkills[slot.SkillId].effects
							.FirstOrDefault(s => s.rangeBuildingBoost != null);
						if (slotBoost != null)
						{
							if (rangedSkill == null || rangedSkill.rangeBuildingBoost.
								fuseRadius[hero.Data.fusionCounter] <
							    slotBoost.rangeBuildingBoost.fuseRadius[hero.Data.fusionCounter])
							{
								rangedSkill = slotBoost;
							}
						}
					}
				}
			}
			return rangedSkill == null ? null : rangedSkill.rangeBuildingBoost;
		}

		/// <summary>
		/// Returns early when the hero reaches no items, leaving earlier cache entries untouched.
		/// The hero's own place item is skipped.
		/// </summary>
		public void UpdateEffectedItems(HeroPlaceModel heroPlace)
		{
			List<int> effectedItemIds = GetEffectedItemIds(_mapModel, heroPlace.Hero, heroPlace.Coords);
			if (effectedItemIds.Count == 0)
				return;
			
			// Starts as every cached item id; items boosted below are removed, leaving the items
			// this hero no longer reaches.
			List<int> staleItemIds = _affectingHeroes.Keys.ToList();

			foreach (int itemId in effectedItemIds)
			{
				if (itemId == heroPlace.ItemId)
					continue;

				var powers = GetHeroAffectedSkillPowerList(_mapModel, heroPlace.Hero,
					heroPlace.Coords, itemId, _mapModel.GetMapItem(itemId).Coords, true);
				MapObjectStatsBoost boosts = _mapModel.GetMapItem(itemId).ApplyBoostSkillEffects(powers);
				if (boosts != null)
				{
					List<int> heroes;
					if (!_affectingHeroes.TryGetValue(itemId, out heroes))
					{
						heroes = _affectingHeroes[itemId] = new List<int>();
					}
					var id = GetHeroId(heroPlace);
					if (!heroes.Contains(id))
					{
						heroes.Add(id);
					}
					staleItemIds.Remove(itemId);
				}
			}

			foreach (int staleItemId in staleItemIds)
			{
				_affectingHeroes[staleItemId].Remove(GetHeroId(heroPlace));
			}
		}

		/// <summary>
		/// A destroyed non-hero item loses its entry. A destroyed hero is removed from every item's
		/// list, but the keys stay, so only list contents change while the keys are enumerated.
		/// </summary>
		private void OnMapItemModelDestroyed(IMapItemModel mapItem)
		{
			HeroPlaceModel heroPlace = mapItem as HeroPlaceModel;
			if (heroPlace == null)
			{
				_affectingHeroes.Remove(mapItem.ItemId);
			}
			else
			{
				foreach (int itemId in _affectingHeroes.Keys)
				{
					_affectingHeroes[itemId].Remove(GetHeroId(heroPlace));
				}
			}
		}

		public void Dispose()
		{
			_mapModel.MapItemModelCreated -= OnMapItemModelCreated;
			_mapModel.MapItemModelDestroyed -= OnMapItemModelDestroyed;
		}
	}
}
