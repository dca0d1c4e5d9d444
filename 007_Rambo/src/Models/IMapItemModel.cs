/*
 * Contract for one item on the map. It holds the item's definition and level data, coordinates and
 * size, build state and damage state, and the actions that build, upgrade, move, speed up, abort
 * or remove it. It also gives the names, images, prefabs, costs and details the GUI reads. Changes
 * are reported through events, most of which carry an int; CoordsChanged also carries a Vector2.
 * The item's ticking state and damage state each expose their own ITickingStateInfo for timing and
 * speed-up cost.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Rambo.Gui.Data;
using Rambo.Models.HeroEffectManager;
using evtedor.battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models {
	public interface IMapItemModel : IDisposable {
		event Action<int> StateChanged;
		event Action<int> BuildingComplete;
		event Action<int> DamageStateChanged;
		event Action<int, Vector2> CoordsChanged;
		event Action<int> LevelChanged;
		event Action<bool> UpgradeStatusChanged;
		event Action BoundsChanged;
		event Action BoostStatsChanged;
		event Action UpgradeDiscountChanged;

		bool IsDestroyed { get; }
		bool IsDamaged { get; }
		bool IsBuilding { get; }
		bool IsTemporary { get; }
		string DefId { get; }
		MapItemDef MapItemDef { get; }
		MapItemLevelDef MapItemLevelDef { get; }
	    int ItemId { get; }
        Vector2 Coords { get; }
		int Size { get; }
		int Level { get; }
		string SlotId { get; }
		MapItemState State { get; }
		MapItemStateDef StateDef { get; }
		MapItemDamageState DamageState { get; }
		IDamageStateProxy DamageStateProxy { get; }

	    void FinishMapItemBuilding();

        void FinishMapItemUpgrade();
		void AbortMapItemBuilding();
		void Move(int x, int y, Action callback);
        void Upgrade(bool instantly, bool spendReal, Action callback);
		bool IsUpgradable { get; }
		bool IsUpgradeDiscountAvailable { get; }
	    bool IsMovable { get; }
		ITickingStateInfo TickingStateInfo { get; }
		ITickingStateInfo DamageStateInfo { get; }
		bool IsMapItemIgnoredInBattle();
		void RemoveExpiringMapItem();
		void Abort();
		void SpeedUp(Action callback = null);
        void SpeedUpClanMapItem(long time, bool freeSpeedup);
		void SetObstacleController(ObstaclesController controller);

        /// <summary>
        /// Marked CanBeNull, so callers must handle a null reward dictionary.
        /// </summary>
        [CanBeNull] Dictionary<string, int> TransientItemDebrisRemoveReward { get; }

		IMapZoneEffect ProvidedMapZoneEffect { get; }
	    bool HasProvidedMapZoneEffect { get; }

	    /// <summary>
	    /// Both filters are optional: activeOnly defaults to false and pos defaults to null.
	    /// </summary>
	    MapZoneEffects GetAffectedMapZoneEffects(bool activeOnly = false, Vector2? pos = null);

		PlayerResources GetBuildCost();
        int GetBaseHealth();

        PlayerResources GetUpgradeCost();
        PlayerResources GetInstantUpgradeCost();
		/// <summary>
		/// These overloads also return the resource part of the cost and the deficit through out
		/// parameters.
		/// </summary>
		PlayerResources GetBuildCost(out PlayerResources resourcesCost, out PlayerResources deficitResources);
		PlayerResources GetUpgradeCost(out PlayerResources resourcesCost, out PlayerResources deficitResources);

	    /// <summary>
	    /// Marked NotNull, so callers may use the returned list without a null check.
	    /// </summary>
	    [NotNull]
	    List<ItemDetailsEntry> GetDetailsInfo(bool upgrade);

	    string GetPrefabId();
	    string GetExtraPrefabId();
	    string GetDestroyedPrefabId();
	    string GetObjectNameText();
	    string GetObjectImage();
	    string GetObjectLevelText();
	    int? GetObjectFusionCount();
	    List<string> GetObjectBonusTexts();
	    /// <summary>
	    /// Three separate upgrade restriction checks: player level, clan level and headquarters
	    /// level.
	    /// </summary>
	    bool IsUpgrageRestrictedWithPlayerLevel();
		bool IsUpgrageRestrictedWithClanLevel();
		bool IsUpgrageRestrictedWithHeadquartesLevel();
		MapObjectStatsBoost GetHeroStatsBoost(List<MapHeroEffectManager.HeroEffect> effects);
    	bool CanUpgrade(bool checkEnoughResources = true);
	    /// <summary>
	    /// Elapsed, remaining and total duration of the item's state, all as long values.
	    /// </summary>
	    long GetElapsedStateTime();
	    long GetRemainingStateTime();
	    long GetDurationStateTime();
	    MapObjectStatsBoost GetPerksBoost();
	    MapObjectStatsBoost CreateEmptyBoost();
	    bool IsExpired();
	    bool CanBeBoostedByHero();
		bool IsSkillBoostApplicable(MapObjectStatsBoost boost);
	}
}
