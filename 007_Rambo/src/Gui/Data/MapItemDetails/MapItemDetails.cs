/*
 * Builds the rows of a building's info panel and upgrade panel from the game definitions. Each row
 * is an ItemDetailsEntry holding a localized label, an icon key, the current value, a tooltip and
 * an optional increase. Create looks up the map item definition and picks a nested subclass by the
 * definition's runtime type. Most subclasses first take the base health rows and then append their
 * own rows. GetInfoDetails describes one level, folding in hero skill boosts and perk bonuses,
 * while GetUpgradeDetails compares level nextLevel-1 with nextLevel and reports the differences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanvetor.rambo.defData;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Models;
using Rambo.Utils;
using Rambo.SharedLogic;
using Rambo.Perks;
using evtedor.battle;
using Rambo.Extension;
using evtedor.modules.perks;

namespace Rambo.Gui.Data.MapItemDetails
{
	public partial class MapItemDetails<T> : IMapItemDetails where T : MapItemLevelDef
	{
		/// <summary>
		/// Key of the definition in logic.Defs.mapItems; also handed to the capacity and perk
		/// lookups in ResStorageDetails.
		/// </summary>
		protected string _defId;
		/// <summary>
		/// Definition resolved once in the constructor; GetLevel indexes its levels and subclasses
		/// cast it to their concrete definition type.
		/// </summary>
		protected MapItemDef _def;
		/// <summary>
		/// Source of definitions and queries (skill power, research level) used by every row
		/// builder.
		/// </summary>
		protected ISharedLogic _logic;
		/// <summary>
		/// Supplies the perk provider chosen in GetPerkProvider, which feeds health and capacity
		/// bonuses.
		/// </summary>
		protected PerkManager _perkManager;

		/// <summary>
		/// Resolves the definition by id immediately, so every later call works on the same
		/// definition object.
		/// </summary>
		protected MapItemDetails(string defId, ISharedLogic logic, PerkManager perkManager)
		{
			_defId = defId;
			_def = logic.Defs.mapItems[defId];
			_logic = logic;
			_perkManager = perkManager;
		}

		#region factory

		/// <summary>
		/// Because `is` also matches derived types, the first matching check wins. A definition
		/// type that derives from a later-tested one must therefore be tested before it; for
		/// example, ClanHeadquartersDef comes before HeadquartersDef, and TowerDef comes after the
		/// two time tower types.
		/// </summary>
		public static IMapItemDetails Create(string mapItemDefId, ISharedLogic logic, PerkManager perkManager)
		{
			var mapItemDef = logic.Defs.mapItems[mapItemDefId];

			if (mapItemDef is BlackMarketDef)
				return new BlackMarketDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is BuildersBaseDef)
				return new BuildersBaseDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is CommandPostDef)
				return new CommandPostDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is DockDef)
				return new DockDetails(mapItemDefId, logic, perkManager);

			// Clan headquarters get the plain storage details, with capacity rows only and no
			// reputation-limit rows.
			if (mapItemDef is ClanHeadquartersDef)
				return new ResStorageDetails<HeadquartersLevelDef>(mapItemDefId, logic, perkManager);

			if (mapItemDef is HeadquartersDef)
				return new HeadquartersDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is MineDef)
				return new MineDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is ResGeneratorDef)
				return new ResGeneratorDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is ResourceStorageDef)
				return new ResStorageDetails<ResourceStorageLevelDef>(mapItemDefId, logic, perkManager);

			if (mapItemDef is RocketLauncherDef)
				return new RocketLauncherDetails(mapItemDefId, logic, perkManager);

			// Both definition types share one details class, which shows DPS plus stun duration.
			if (mapItemDef is TeslaTowerDef || mapItemDef is NeuroMachinegunDef)
				return new TimeTowerDetails(mapItemDefId, logic, perkManager);

			// Any remaining TowerDef is treated as a single-shot tower whose DPS is computed from
			// damage and attackTime.
			if (mapItemDef is TowerDef)
				return new SniperTowerDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is SafeBoxDef)
				return new SafeBoxDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is WeaponStorageDef)
				return new WeaponStorageDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is TrainingGroundDef)
				return new TrainingGroundDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is StatueMapItemDef)
				return new StatueDetails(mapItemDefId, logic, perkManager);

			if (mapItemDef is ShieldGeneratorDef)
				return new ShieldGeneratorDetails(mapItemDefId, logic, perkManager);
			
			// Fallback for definitions with no dedicated class; it yields only the health rows,
			// and the level cast uses the T that Create was called through.
			return new MapItemDetails<T>(mapItemDefId, logic, perkManager);
		}

		#endregion
		#region info

		/// <summary>
		/// Returns at most one base row (health). The list is empty when the level's health is zero
		/// or less, and subclasses append to the returned list.
		/// </summary>
		public virtual List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
		{
			var infos = new List<ItemDetailsEntry>();

			// The level index must exist in the definition's levels list, and the entry must be of
			// type T, or the cast in GetLevel throws.
			var levelDef = GetLevel(level);

			if (levelDef.health > 0)
			{
				// Stays null unless some positive health bonus exists, so the health row then
				// carries no breakdown.
				SkillIncreaseData skillData = null;
				// Combines the boosts of all affecting heroes into one stats object; its health
				// field is a percentage.
				var stats = DefTools.MergeHeroBoosts(affectingHeroStats.Select(kvp => kvp.Value), _logic.Defs);
                
				// Filled by reference inside GetPerksWithParam as a fraction of health, then
				// turned into absolute hit points on the next step; for example, 0.1 at 2000
				// health becomes 200.
				float positiveHealthPerkBonus = 0f;
				
				var provider = GetPerkProvider();
				// The perk provider depends on the game context (see GetPerkProvider), so the same
				// level can show different perk bonuses.
				var perksWithParams = PerkSource.GetPerksWithParam(_def.type, ref positiveHealthPerkBonus, provider.getBuildingHealthPerk);
				positiveHealthPerkBonus *= levelDef.health;

				if (stats.health > 0 || positiveHealthPerkBonus > 0)
				{
					// The percentage becomes hit points; for example, 2000 health with a 15% hero
					// boost gives 300, and with a 200 perk bonus the shown increase is
					// SmartRound(500).
					var increaseBySkills = levelDef.health * (stats.health / 100f);
					// Per-hero breakdown covers only heroes with a positive health boost,
					// converted from percent to a fraction, such as 15 to 0.15.
					var bonuses = affectingHeroStats.Where(stat => stat.Value.health > 0).Select(kvp => new Pair<string, float>(kvp.Key, kvp.Value.health / 100f));
					// The collection is seeded with base health so that each hero fraction can be
					// shown as absolute hit points.
					var bonusesColection = new HeroSkillBonusCollection(levelDef.health, Formatter.SmartRound);
					bonusesColection.Add(bonuses);
					
					// Perk fractions are scaled to hit points like the hero ones; the result stays
					// null when no perks came back.
					var perkBonuses = perksWithParams == null ? null : perksWithParams.Select(inc => new Pair<string, float>(inc.Key, inc.Value * levelDef.health)).ToList();

					skillData = new SkillIncreaseData(Formatter.SmartRound(increaseBySkills + positiveHealthPerkBonus), perkBonuses, bonusesColection, Formatter.SmartRound);
				}

				// The value shown is the unboosted level health; any bonus travels separately in
				// skillData.
				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("health"), 
					                           "health",
					                           Formatter.SplitNumber(levelDef.health),
					                           LocalizedStringExtensions.Localize("tooltip_building_health"),
					                           skillData));
			}

			return infos;
		}

		/// <summary>
		/// Chooses which perks apply to stats. A definition with an expireDuration gets the empty
		/// provider, so no perks apply. In a carrier game state the clan perks are used, and
		/// otherwise the target's perks are used.
		/// </summary>
		protected virtual IPerksProvider GetPerkProvider()
		{
			var upgradeTime = _def.expireDuration != null;
			
			if (upgradeTime)
			{
				return _perkManager.GetEmptyPerkProvider();
			}
			else if (GameStateTools.IsCarrier(GameStateManager.GameState))
			{
				return _perkManager.GetClanPerkProvider();
			}
			
			return _perkManager.GetTargetPerkProvider();
		}

		#endregion
		#region upgrade

		/// <summary>
		/// Compares level nextLevel-1 with nextLevel, so nextLevel must be at least 1 and within
		/// the levels list. For example, health going from 1500 to 1800 yields a row showing 1500
		/// with an increase of 300.
		/// </summary>
		public virtual List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
		{
			InfoDetailsIncreaseData incHealth = null;

			var levelDef = GetLevel(nextLevel - 1);
			var nextLevelDef = GetLevel(nextLevel);

			int hpUpgrade = nextLevelDef.health - levelDef.health;

			// A zero or negative difference leaves incHealth null, so no increase is drawn.
			if (hpUpgrade > 0)
			{
				// Uses InfoDetailsIncreaseData's explicit conversion from the formatted string.
				incHealth = (InfoDetailsIncreaseData)Formatter.SplitNumber(hpUpgrade);
			}

			var infos = new List<ItemDetailsEntry>();

			// Shows the row when the current level has health, or when the upgrade adds some; for
			// example, 0 to 500 still gets a row showing 0 with +500.
			if (levelDef.health > 0 || incHealth != null)
			{
				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("health"), 
					                           "health", 
					                           Formatter.SplitNumber(levelDef.health),
					                           LocalizedStringExtensions.Localize("tooltip_building_health"),
					                           incHealth));
			}
			
			return infos;
		}

		#endregion
		// protected helpers

		protected T GetLevel(int level)
		{
			// Casts the stored level definition to the subclass's level type; an index out of
			// range or a level of the wrong type throws here.
			return (T)_def.levels[level];
		}
		#region Inherited classes

		/// <summary>
		/// Adds one reputation-limit row per resource to the health rows.
		/// </summary>
		private class BlackMarketDetails : MapItemDetails<BlackMarketLevelDef>
		{
			public BlackMarketDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				var levelDef = GetLevel(level);

				// One row per key of the level's reputationLimits; an empty map adds nothing.
				foreach (var resId in levelDef.reputationLimits.Keys)
				{
					var limitValue = levelDef.reputationLimits[resId];

					// The tooltip key is derived from the resource id with a "_points" suffix.
					var tip = LocalizedStringExtensions.Localize(resId + "_points");

					infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("reputation_limit"), resId, limitValue.ToString(), tip));
				}

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				var nextLevelDef = GetLevel(nextLevel);
				var levelDef = GetLevel(nextLevel - 1);

				// If the next level entry is null, the current level's keys are listed and no
				// increase is computed.
				var limitsDef = nextLevelDef != null ? nextLevelDef.reputationLimits : levelDef.reputationLimits;
				// Truncates the float to a whole number before the thousands-split formatting.
				Func<float, string> format = (float f) => { return Formatter.SplitNumber((long)f); };

				foreach (var resId in limitsDef.Keys)
				{
					int prev = 0;

					// A resource missing from the current level leaves prev at 0; for example, a
					// new limit of 500 shows 0 with +500.
					levelDef.reputationLimits.TryGetValue(resId, out prev);

					InfoDetailsIncreaseData incCapacity = null;

					if (nextLevelDef != null)
					{
						// Difference against the next level's limit; only a positive value becomes
						// an increase.
						int capacityIncrease = limitsDef[resId] - prev;

						if (capacityIncrease > 0)
						{
							incCapacity = (InfoDetailsIncreaseData)format(capacityIncrease);
						}
					}


					infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("reputation_limit"), resId, format(prev), LocalizedStringExtensions.Localize("tooltip_reputation_points"), incCapacity));
				}
				
				return infos;
			}

		}

		/// <summary>
		/// Appends the builder count to the health rows.
		/// </summary>
		private class BuildersBaseDetails : MapItemDetails<BuildersBaseLevelDef>
		{
			public BuildersBaseDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				var levelDef = GetLevel(level);

				// The info row carries no bonus data; maxBuilders is shown as defined for the
				// level.
				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("builders"), "builders", levelDef.maxBuilders.ToString(), LocalizedStringExtensions.Localize("tooltip_builders_count"), null));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				var nextLevelDef = GetLevel(nextLevel);
				var levelDef = GetLevel(nextLevel - 1);

				InfoDetailsIncreaseData incCount = null;
				// For example, going from 2 to 3 builders makes the row show 2 with an increase of
				// "1".
				int buildersCountIncrease = nextLevelDef.maxBuilders - levelDef.maxBuilders;

				if (buildersCountIncrease > 0)
				{
					incCount = (InfoDetailsIncreaseData)buildersCountIncrease.ToString();
				}

				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("builders"), "builders", levelDef.maxBuilders.ToString(), LocalizedStringExtensions.Localize("tooltip_builders_count"), incCount));
				
				return infos;
			}
		}

		/// <summary>
		/// Only the upgrade panel gets an extra row here; the info panel uses the base health rows.
		/// </summary>
		private class CommandPostDetails : MapItemDetails<CommandPostLevelDef>
		{
			public CommandPostDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{
				
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);
				
				InfoDetailsIncreaseData incEnergy = null;

				var nextLevelDef = GetLevel(nextLevel);
				var levelDef = GetLevel(nextLevel - 1);

				// Energy difference between the two levels; for example, 10 to 12 gives "2", while
				// zero or a decrease gives no increase.
				int energyIncrease = nextLevelDef.energy - levelDef.energy;

				if (energyIncrease > 0)
				{
					incEnergy = (InfoDetailsIncreaseData)energyIncrease.ToString();
				}

				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("btl_nrg"), 
					                           "battle_energy", 
					                           Formatter.SplitNumber(levelDef.energy),
					                           LocalizedStringExtensions.Localize("tooltip_battle_energy"),
					                           incEnergy));
				
				return infos;
			}
		}

		protected abstract partial class DefenseMapItemDetails<V> : MapItemDetails<T> where V : TowerLevelDef
		{
			/// <summary>
			/// DPS for a level; a null skillModifiers means base values without hero boosts.
			/// </summary>
			protected abstract float CalculateDPS(V levelDef, MapObjectStatsBoost skillModifiers = null);
			/// <summary>
			/// Tooltip text for the DPS row, where a positive bonus is appended as "+value".
			/// </summary>
			protected abstract LocalizedString GetDpsHint(V levelDef, float bonus);

			protected DefenseMapItemDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{
				
			}
		}

		/// <summary>
		/// Dock capacity rows per resource, following the same pattern as the storage details but
		/// without perk bonuses.
		/// </summary>
		private class DockDetails : MapItemDetails<DockLevelDef>
		{
			public DockDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{
				
			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				// Info mode: passing no next level lists only the current capacities.
				AddDetailsInfo(infos, GetLevel(level));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				// Upgrade mode: the next level supplies the listed keys and the target values.
				AddDetailsInfo(infos, GetLevel(nextLevel - 1), GetLevel(nextLevel));

				return infos;
			}

			#region Res Storage

			/// <summary>
			/// With nextLevelDef null, iterates the current level's capacity and adds no increase.
			/// With a next level, iterates the next level's capacity so resources new at that level
			/// are listed too.
			/// </summary>
			private void AddDetailsInfo(List<ItemDetailsEntry> infos, DockLevelDef levelDef, DockLevelDef nextLevelDef = null)
			{
				var capacity = levelDef.capacity;

				if (nextLevelDef != null)
				{
					capacity = nextLevelDef.capacity;
				}

				var format = new Func<float, string>(
					f =>
					{
						return Formatter.SplitNumber((long)f);
					}
					);

				// Wraps the capacity map so rows come out in the order GetDataSorted gives.
				var list = PlayerResources.Create(capacity).GetDataSorted();

				foreach (var nameValue in list)
				{
					// In info mode, resources absent from the current level's capacity are
					// skipped; in upgrade mode they are kept.
					if (!levelDef.capacity.ContainsKey(nameValue.Key) &&
						nextLevelDef == null)
						continue;

					// The shown value is always the current level's base capacity, even in upgrade
					// mode.
					var capacityValue = levelDef.GetBaseCapacity(nameValue.Key);

					InfoDetailsIncreaseData incCapacity = null;

					if (nextLevelDef != null)
					{
						// For example, a capacity of 10000 rising to 15000 gives a diff of 5000,
						// formatted as the increase.
						long diff = capacity[nameValue.Key] - capacityValue;
						if (diff > 0)
						{
							incCapacity = (InfoDetailsIncreaseData)format(diff);
						}
					}

					infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("capacity"),
												   nameValue.Key,
				   								Formatter.SplitNumber(capacityValue),
				   								LocalizedStringExtensions.Localize("tooltip_boat_capacity"),
				   								incCapacity));
				}
			}

			#endregion
		}

		/// <summary>
		/// Storage capacity rows from ResStorageDetails plus reputation limits.
		/// </summary>
		private class HeadquartersDetails : ResStorageDetails<HeadquartersLevelDef>
		{
			public HeadquartersDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}
			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				// Reputation rows are skipped for clan headquarters definitions.
				if (!(_def is ClanHeadquartersDef))
					AddReputationLimitsInfo(infos, GetLevel(level));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				// Lists the current level's limits with no increase value.
				AddReputationLimitsInfo(infos, GetLevel(nextLevel - 1));

				return infos;
			}
			/// <summary>
			/// One row per reputation limit, each with its "_points" tooltip and no increase.
			/// </summary>
			private static void AddReputationLimitsInfo(List<ItemDetailsEntry> list, HeadquartersLevelDef levelDef)
			{
				foreach (var resId in levelDef.reputationLimits.Keys)
				{
					var limitValue = levelDef.reputationLimits[resId];

					list.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("reputation_limit"), resId, limitValue.ToString(), LocalizedStringExtensions.Localize(resId + "_points")));
				}
			}
		}

		/// <summary>
		/// Adds a damage row to the upgrade panel only; the info panel keeps the base health rows.
		/// </summary>
		private class MineDetails : MapItemDetails<MineLevelDef>
		{
			public MineDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				var nextLevelDef = GetLevel(nextLevel);
				var levelDef = GetLevel(nextLevel - 1);

				InfoDetailsIncreaseData incDamage = null;

				// For example, damage 200 rising to 240 gives "40" as the increase.
				int damageUpgrade = nextLevelDef.damage - levelDef.damage;

				if (damageUpgrade > 0)
				{
					incDamage = (InfoDetailsIncreaseData)Formatter.SplitNumber(damageUpgrade);
				}

				// The tooltip is built from both damage values by the shared delta helper.
				var tooltipValue = Utils.Utils.GetTooltipValueStringWithDelta(nextLevelDef.damage, levelDef.damage);

				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("damage"), 
					                           "damage",
				                               tooltipValue,
				                               LocalizedStringExtensions.Localize("tooltip_damage"),
				                               incDamage));
				
				return infos;
			}

			/// <summary>
			/// Adds a percentage skill bonus, truncated to an integer; for example, damage 200 with
			/// a 25% modifier gives 50 bonus, 250 total.
			/// </summary>
			private float CalculateDPS(MineLevelDef levelDef, MapObjectStatsBoost skillModifiers = null)
			{
				var damage = levelDef.damage;

				var bonusDamage = 0;

				if (skillModifiers != null)
				{
					bonusDamage = (int)(damage * skillModifiers.damage / 100.0);
				}

				return damage + bonusDamage;
			}
		}

		private partial class ResGeneratorDetails : MapItemDetails<ResGeneratorLevelDef>
		{
			/// <summary>
			/// Passes straight through to the base constructor.
			/// </summary>
			public ResGeneratorDetails(string defId, ISharedLogic logic, PerkManager perkManager)
											: base(defId, logic, perkManager)
			{

			}

			/// <summary>
			/// Health rows followed by the generator rows for the current level.
			/// </summary>
			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
            {
                var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				var levelDef = GetLevel(level);

                // Hands clanStats on as well, so clan boosts can enter the generator rows.
                AddDetailsInfo(infos, levelDef, clanStats);

                return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

                var nextLevelDef = GetLevel(nextLevel);
                var levelDef = GetLevel(nextLevel - 1);

                // Capacity and rate rows compare the current level with the next one.
                AddNextLevelDetailsInfo(infos, levelDef, nextLevelDef);
				
				return infos;
			}

			#region Res Storage

			/// <summary>
			/// Capacity rows iterate the next level's keys, and rate rows iterate the current
			/// level's keys.
			/// </summary>
			private void AddNextLevelDetailsInfo(List<ItemDetailsEntry> infos, ResGeneratorLevelDef levelDef, ResGeneratorLevelDef nextLevelDef)
			{
				var capacity = nextLevelDef.capacity;

				foreach (var capacityKey in capacity.Keys)
				{
					int prev = 0;

					// A capacity new at the next level counts from 0.
					levelDef.capacity.TryGetValue(capacityKey, out prev);

					var capacityIncrease = capacity[capacityKey] - prev;

					// Only an unchanged value is skipped, so a decrease would still produce a row;
					// for example, 2000 to 3000 shows 2000 with 1000.
					if (capacityIncrease == 0)
						continue;

					string incCapacity = Formatter.SplitNumber(capacityIncrease);

                    infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("generator_capacity"), 
						                           capacityKey,
		                                           Formatter.SplitNumber(prev),
                                                   LocalizedStringExtensions.Localize("tooltip_generator_capacity"),
                                                   incCapacity));
				}

                var nextRate = nextLevelDef.rate;

                // Rates that exist only at the next level are not listed here.
                foreach (var nameValue in levelDef.rate)
                {
                    int increase = 0;

                    // A rate missing at the next level leaves increase at 0, so no increase is
                    // shown.
                    if (nextRate.ContainsKey(nameValue.Key))
                    {
                        increase = nextRate[nameValue.Key] - nameValue.Value;
                    }

                    // The label embeds the localized resource name in the "formatted_rate" text.
                    infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("formatted_rate", LocalizedStringExtensions.Localize(nameValue.Key)),
                                                   nameValue.Key,
                                                   Formatter.SplitNumber(nameValue.Value),
                                                   LocalizedStringExtensions.Localize("tooltip_resource_rate"),
                                                   increase > 0 ? Formatter.SplitNumber(increase) : null));
                }
			}
			
			/// <summary>
			/// Sums the resource-generation power of one hero skill. The gain of each matching
			/// effect is added per resource into resIncreases, and the total over all resources is
			/// returned. A fusion other than -1 selects fusion-based power; otherwise the slot
			/// level is used.
			/// </summary>
			private double CalcSkillPower(ResGeneratorLevelDef levelDef, ref Dictionary<string, double> resIncreases, string skillId, int fusion = -1, int level = -1)
			{
				double totalIncrease = 0;

				// The skill id must exist in heroSkills; every effect is visited.
				var effects = _logic.Defs.heroSkills[skillId].effects;

				int effIndex = -1;
				
				foreach (var e in effects)
				{
					// Incremented before the skip check, so effIndex matches the effect's position
					// in the list even when effects are skipped.
					effIndex++;
					
					var resGenIncrease = e.resGenIncrease;

					if (resGenIncrease == null)
						continue;

					foreach (var resourceId in levelDef.rate.Keys)
					{
						// An effect with no resourceId applies to every rate resource. For
						// example, two resources at power 5 each add 5 to both keys and 10 to the
						// total.
						if (resGenIncrease.resourceId != null && resGenIncrease.resourceId != resourceId)
							continue;

						double inc = 0;

						if (fusion != -1)
						{
							inc = _logic.Queries.CalculateSkillPower(skillId, fusion, effIndex);
						}
						else
						{
							inc = _logic.Queries.CalculateSlotSkillPower(skillId, level, effIndex);
						}


						// First contribution creates the key; later ones accumulate.
						if (!resIncreases.ContainsKey(resourceId))
						{
							resIncreases[resourceId] = inc;
						}
						else
						{
							resIncreases[resourceId] += inc;
						}

						totalIncrease += inc;
					}					 
				}
				return totalIncrease;
			}

			#endregion
		}

		/// <summary>
		/// Capacity rows for storage-like buildings; V fixes the level type.
		/// </summary>
		private class ResStorageDetails<V> : MapItemDetails<V> where V : ResourceStorageLevelDef
		{
			public ResStorageDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}
			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				// Info mode: the current capacities plus any perk-driven increase.
				AddDetailsInfo(infos, GetLevel(level));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				// Upgrade mode: the base capacity of the current level and the rise at the next
				// level.
				AddDetailsInfo(infos, GetLevel(nextLevel - 1), GetLevel(nextLevel));

				return infos;
			}

			#region Res Storage


			/// <summary>
			/// With no next level, each row's increase is the perk bonus on top of base capacity.
			/// With a next level, it is the plain difference to the next level's value.
			/// </summary>
			private void AddDetailsInfo(List<ItemDetailsEntry> infos, ResourceStorageLevelDef levelDef, ResourceStorageLevelDef nextLevelDef = null)
			{
				var capacity = levelDef.capacity;

				if (nextLevelDef != null)
				{
					capacity = nextLevelDef.capacity;
				}

				// The same context-dependent provider that the health rows use.
				IPerksProvider provider = GetPerkProvider();
                
                var format = new Func<float, string>(
					f =>
					{
						return Formatter.SplitNumber((long)f);
					}
					);
				// Rebuilds the map ordered by the mixed-resources comparer so rows appear in that
				// order.
				capacity = capacity.OrderBy(p => p.Key, Comparers.MixedResources).ToDictionary(p => p.Key, p => p.Value);
				foreach (var nameValue in capacity)
				{
					// In info mode, keys missing from the current level are skipped.
					if (!levelDef.capacity.ContainsKey(nameValue.Key) &&
						nextLevelDef == null)
						continue;

					// Base capacity without perks; it is what the row displays.
					var capacityValue = levelDef.GetBaseCapacity(nameValue.Key);

					InfoDetailsIncreaseData incCapacity = null;

					if (nextLevelDef != null)
					{
						// For example, a base of 10000 rising to 15000 gives an increase of 5000.
						long diff = capacity[nameValue.Key] - capacityValue;
						if (diff > 0)
						{
							incCapacity = (InfoDetailsIncreaseData)format(diff);
						}
					}
					else
					{
						// For example, a base of 10000 with perks giving 11000 yields +1000, shown
						// with the per-perk breakdown from GetCapacityPerks.
						long diff = levelDef.GetCapacity(nameValue.Key, _logic, _defId, provider) - capacityValue;
						if (diff > 0)
						{
							// The bonus collection is seeded with base capacity and no hero
							// entries, so only perk bonuses appear.
							incCapacity = new SkillIncreaseData(format(diff), levelDef.GetCapacityPerks(nameValue.Key, _logic, _defId, provider), new HeroSkillBonusCollection(capacityValue, format), format);
						}
					}


					infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("capacity"), 
					                               nameValue.Key, 
					                               Formatter.SplitNumber(capacityValue),
					                               GetHint(),
					                               incCapacity));
				}
			}

			/// <summary>
			/// Tooltip for capacity rows; SafeBoxDetails overrides it.
			/// </summary>
			protected virtual LocalizedString GetHint()
			{
				return LocalizedStringExtensions.Localize("tooltip_storage_capacity");
			}

			#endregion
		}

		/// <summary>
		/// Burst-firing defense; its DPS comes from damage, burst, attackTime and burstReload.
		/// </summary>
		private class RocketLauncherDetails : DefenseMapItemDetails<RocketLauncherLevelDef>
		{
			public RocketLauncherDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				var levelDef = GetLevel(level) as RocketLauncherLevelDef;

				// GetDpsDetails builds the DPS row from the level and the hero and clan boosts.
				infos.Add(GetDpsDetails(levelDef, affectingHeroStats, clanStats));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				var nextLevelDef = GetLevel(nextLevel) as RocketLauncherLevelDef;
				var levelDef = GetLevel(nextLevel - 1) as RocketLauncherLevelDef;

				// Base DPS without modifiers, truncated to an integer for display and for the
				// difference.
				int dpsOld = (int)CalculateDPS(levelDef);

				InfoDetailsIncreaseData incDPS = null;

				// The next level's DPS uses its own damage and burst with the same timing values;
				// for example, 120 rising to 150 gives +30.
				int dpsDif = DefTools.CalculateDPS(nextLevelDef.damage, nextLevelDef.burst, ((RocketLauncherDef)_def).attackTime, ((RocketLauncherDef)_def).burstReload) - dpsOld;

				if (dpsDif > 0)
				{
					incDPS = (InfoDetailsIncreaseData)Formatter.SplitNumber(dpsDif);
				}

				var tooltipDamage = Utils.Utils.GetTooltipValueStringWithDelta(nextLevelDef.damage, levelDef.damage);
				var tooltipBurst = Utils.Utils.GetTooltipValueStringWithDelta(nextLevelDef.burst, levelDef.burst);

			    infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("damage_per_second"),
			                                   "damage",
			                                   Formatter.SplitNumber(dpsOld),
			                                   LocalizedStringExtensions.Localize("tooltip_damage_per_second_burst", tooltipDamage, tooltipBurst, Formatter.FloatToString(((RocketLauncherDef)_def).burstReload / 1000f), string.Empty),
			                                   incDPS));

				return infos;
			}

            /// <summary>
            /// Uses the launcher definition's attackTime and burstReload, which are the same for
            /// every level.
            /// </summary>
            protected override float CalculateDPS(RocketLauncherLevelDef levelDef, MapObjectStatsBoost skillModifiers = null)
            {
                var def = (RocketLauncherDef)_def;
                return DefTools.CalculateDPS(levelDef.damage, levelDef.burst, def.attackTime, def.burstReload, skillModifiers);
            }

            /// <summary>
            /// A positive bonus gets a "+" prefix; zero or a negative bonus leaves the slot empty.
            /// </summary>
            protected override LocalizedString GetDpsHint(RocketLauncherLevelDef levelDef, float bonus)
            {
                var bonusStr = bonus > 0 ? "+" + Formatter.FloatToString(bonus) : string.Empty;

                return LocalizedStringExtensions.Localize("tooltip_damage_per_second_burst", levelDef.damage, levelDef.burst, Formatter.FloatToString(((RocketLauncherDef)_def).burstReload / 1000f), bonusStr);
            }
        }

		/// <summary>
		/// Safe box: storage capacity rows with its own tooltip, plus a protection row.
		/// </summary>
		private class SafeBoxDetails : ResStorageDetails<SafeBoxLevelDef>
		{
			public SafeBoxDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				var levelDef = GetLevel(level);

				// Protection is shown as the level value with a "%" suffix.
				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("protection"), "protection", levelDef.protection + "%", LocalizedStringExtensions.Localize("tooltip_safe_percent")));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				var nextLevelDef = GetLevel(nextLevel);
				var levelDef = GetLevel(nextLevel - 1);

				// For example, protection 20 rising to 25 shows "20%" with an increase of "5".
				int incrise = nextLevelDef.protection - levelDef.protection;

				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("protection"), "protection", levelDef.protection + "%", LocalizedStringExtensions.Localize("tooltip_safe_percent"), (incrise > 0) ? Formatter.SplitNumber(incrise) : null));

				return infos;
			}

			/// <summary>
			/// Replaces the storage tooltip on the capacity rows inherited from ResStorageDetails.
			/// </summary>
			protected override LocalizedString GetHint()
			{
				return LocalizedStringExtensions.Localize("tooltip_safe_capacity");
			}
		}

		/// <summary>
		/// Single-shot tower; DPS comes from damage and the definition's attackTime.
		/// </summary>
		private class SniperTowerDetails : DefenseMapItemDetails<TowerLevelDef>
		{
			public SniperTowerDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				var levelDef = GetLevel(level) as TowerLevelDef;

				infos.Add(GetDpsDetails(levelDef, affectingHeroStats, clanStats));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				var nextLevelDef = GetLevel(nextLevel) as TowerLevelDef;
				var levelDef = GetLevel(nextLevel - 1) as TowerLevelDef;

				int dpsOld = (int)CalculateDPS(levelDef);

				InfoDetailsIncreaseData incDPS = null;

				// The next level's DPS at the same attackTime, minus the truncated current DPS.
				int dpsDif = DefTools.CalculateDPS(nextLevelDef.damage, ((TowerDef)_def).attackTime) - dpsOld;

				if (dpsDif > 0)
				{
					incDPS = (InfoDetailsIncreaseData)Formatter.SplitNumber(dpsDif);
				}

				var tooltipValue = Utils.Utils.GetTooltipValueStringWithDelta(nextLevelDef.damage, levelDef.damage);

				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("damage_per_second"),
											   "damage",
											   Formatter.SplitNumber(dpsOld),
											   LocalizedStringExtensions.Localize("tooltip_damage_per_second", tooltipValue, Formatter.FloatToString(((TowerDef)_def).attackTime / 1000f), string.Empty),
											   incDPS));

				return infos;
			}

			protected override LocalizedString GetDpsHint(TowerLevelDef levelDef, float bonus)
			{
				var bonusStr = bonus > 0 ? "+" + Formatter.FloatToString(bonus) : string.Empty;

				// The same tooltip key as the upgrade row, but with the raw damage and the bonus
				// text.
				return LocalizedStringExtensions.Localize("tooltip_damage_per_second", levelDef.damage, Formatter.FloatToString(((TowerDef)_def).attackTime / 1000f), bonusStr);
			}

			protected override float CalculateDPS(TowerLevelDef levelDef, MapObjectStatsBoost skillModifiers = null)
            {
				// attackTime comes from the definition, not the level, so only damage changes
				// between levels.
				return DefTools.CalculateDPS(levelDef.damage, ((TowerDef)_def).attackTime, skillModifiers);
			}
		}

		/// <summary>
		/// Shared by the tesla and neuro machinegun definitions: DPS as for a single-shot tower,
		/// plus a stun duration row.
		/// </summary>
		private class TimeTowerDetails : DefenseMapItemDetails<TimeTowerLevelDef>
		{
			public TimeTowerDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{
				
			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				var levelDef = GetLevel(level) as TimeTowerLevelDef;

				infos.Add(GetDpsDetails(levelDef, affectingHeroStats, clanStats));
				// Duration is divided by 1000 for display, so 2500 is shown as 2.5.
				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("timegun_stun_duration_label"), "duration", Formatter.FloatToString(levelDef.duration / 1000f), LocalizedStringExtensions.Localize("timegun_stun_duration_tooltip")));

				return infos;
			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var infos = base.GetUpgradeDetails(nextLevel);

				var nextLevelDef = GetLevel(nextLevel) as TimeTowerLevelDef;
				var levelDef = GetLevel(nextLevel - 1) as TimeTowerLevelDef;

				int dpsOld = (int)CalculateDPS(levelDef);

				InfoDetailsIncreaseData incDPS = null;

				// Same DPS difference as the sniper tower, read through the TowerDef cast.
				int dpsDif = DefTools.CalculateDPS(nextLevelDef.damage, ((TowerDef)_def).attackTime) - dpsOld;

				if (dpsDif > 0)
				{
					incDPS = (InfoDetailsIncreaseData)Formatter.SplitNumber(dpsDif);
				}

				var tooltipValue = Utils.Utils.GetTooltipValueStringWithDelta(nextLevelDef.damage, levelDef.damage);

				infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("damage_per_second"),
											   "damage",
											   Formatter.SplitNumber(dpsOld),
											   LocalizedStringExtensions.Localize("tooltip_damage_per_second", tooltipValue, Formatter.FloatToString(((TowerDef)_def).attackTime / 1000f), string.Empty),
											   incDPS));

				// Stun duration
				if (nextLevelDef != null)
				{
					// The difference is passed on even when it is zero or negative; for example,
					// 2000 to 2500 gives "0.5".
					int deltaDuration = nextLevelDef.duration - levelDef.duration;
					infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("timegun_stun_duration_label"), "duration", Formatter.FloatToString(levelDef.duration / 1000f), LocalizedStringExtensions.Localize("timegun_stun_duration_tooltip"), (InfoDetailsIncreaseData)Formatter.FloatToString(deltaDuration / 1000f)));	
				}

				return infos;
			}

			protected override LocalizedString GetDpsHint(TimeTowerLevelDef levelDef, float bonus)
			{
				var bonusStr = bonus > 0 ? "+" + Formatter.FloatToString(bonus) : string.Empty;

				return LocalizedStringExtensions.Localize("tooltip_damage_per_second", levelDef.damage, Formatter.FloatToString(((TowerDef)_def).attackTime / 1000f), bonusStr);
			}

			protected override float CalculateDPS(TimeTowerLevelDef levelDef, MapObjectStatsBoost skillModifiers = null)
            {
				return DefTools.CalculateDPS(levelDef.damage, ((TowerDef)_def).attackTime, skillModifiers);
			}
		}

		/// <summary>
		/// The upgrade panel does not call the base, so it holds only the units row and no health
		/// row.
		/// </summary>
		private class TrainingGroundDetails : MapItemDetails<TrainingGroundLevelDef>
		{
			public TrainingGroundDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetUpgradeDetails(int nextLevel)
			{
				var levelDef = GetLevel(nextLevel - 1);
				var nextLevelDef = GetLevel(nextLevel);

				// For example, capacity 20 rising to 25 shows 20 with an increase of "5".
				int incrise = nextLevelDef.capacity - levelDef.capacity;

				return new List<ItemDetailsEntry>
				{
					new ItemDetailsEntry(LocalizedStringExtensions.Localize("units_capacity"), 
										 "units", 
										 levelDef.capacity.ToString(), 
										 LocalizedStringExtensions.Localize("tooltip_trainingground_capacity"),
										 (incrise > 0) ? incrise.ToString() : null)
				};
			}
		}

		/// <summary>
		/// Uses the generic level type because only the storage definition's unit mutator is read.
		/// </summary>
		private class WeaponStorageDetails : MapItemDetails<MapItemLevelDef>
		{
			public WeaponStorageDetails(string defId, ISharedLogic logic, PerkManager perkManager) : base(defId, logic, perkManager)
			{

			}

			public override List<ItemDetailsEntry> GetInfoDetails(int level, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var infos = base.GetInfoDetails(level, affectingHeroStats, clanStats);

				AddDetailsInfo(infos);

				return infos;
			}

			private void AddDetailsInfo(List<ItemDetailsEntry> list)
			{
				// The definition is known to be a WeaponStorageDef because Create routes only that
				// type here.
				var storageDef = (WeaponStorageDef)_def;

				// Follows the mutator id to the mutator, then its unit id to the unit definition.
				var unitMutatorDef = _logic.Defs.unitMutators[storageDef.unitMutatorId];

				var unitDef = _logic.Defs.units[unitMutatorDef.unitId];

				list.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("unit_mutator_id_label"), 
				                              "units", 
				                              LocalizedStringExtensions.Localize(unitDef.name), 
				                              LocalizedStringExtensions.Localize("unit_mutator_id_hint")));

				// The unit's research level indexes both the mutator's and the unit's levels, so
				// both lists must reach that index.
				int level = _logic.Queries.GetUnitResearchLevel(unitMutatorDef.unitId);

				if(unitMutatorDef.levels != null)
				{
					// A row is added only when both values exist and differ.
					if(IsDifferent(unitMutatorDef.levels[level].health, unitDef.levels[level].health))
					{
						var hitHealthIncrease = Formatter.PercentTo(unitMutatorDef.levels[level].health.Value, unitDef.levels[level].health);

						list.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("unit_mutator_health_increase"), 
						                              "health_increase", 
						                              hitHealthIncrease,
						                              LocalizedStringExtensions.Localize("unit_mutator_health_increase_hint")));
					}

					if(IsDifferent(unitMutatorDef.levels[level].damage, unitDef.levels[level].damage))
					{
						var hitDamageIncrease = Formatter.PercentTo(unitMutatorDef.levels[level].damage.Value, unitDef.levels[level].damage);

						list.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("unit_mutator_damage_increase"), 
						                              "damage_increase", 
						                              hitDamageIncrease,
						                              LocalizedStringExtensions.Localize("unit_mutator_damage_increase_hint")));
					}

					if(IsDifferent(unitMutatorDef.levels[level].heal, unitDef.levels[level].heal))
					{
						var hitHealIncrease = Formatter.PercentTo(unitMutatorDef.levels[level].heal.Value, unitDef.levels[level].heal.Value);
						
						// The heal row uses the "health_increase" icon key, like the health row.
						list.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("unit_mutator_heal_increase"), 
						                              "health_increase", 
						                              hitHealIncrease,
						                              LocalizedStringExtensions.Localize("unit_mutator_heal_increase_hint")));
					}

					if(IsDifferent(unitMutatorDef.levels[level].hitHeal, unitDef.levels[level].hitHeal))
					{
						var hitHealIncrease = Formatter.PercentTo(unitMutatorDef.levels[level].hitHeal.Value, unitDef.levels[level].hitHeal.Value);
						
						list.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("unit_mutator_hitheal_increase"), 
						                              "damage_increase", 
						                              hitHealIncrease,
						                              LocalizedStringExtensions.Localize("unit_mutator_hitheal_increase_hint")));
					}
				}

				if(unitMutatorDef.abilityEffects != null)
				{
					// Each ability effect id becomes one row built by the unit info dialog helper.
					foreach(var abilityEffectId in unitMutatorDef.abilityEffects)
					{
						list.Add(InfoDialogEntry.InfoDialogUnitEntry.CreateAbilityEffectDetailsEntry(abilityEffectId, _logic, true));
					}
				}
			}

			/// <summary>
			/// False when either value is null; for example, 100 and 100 give false, null and 50
			/// give false, and 100 and 120 give true.
			/// </summary>
			private bool IsDifferent(System.Nullable<int> value1, System.Nullable<int> value2)
			{
				return value1.HasValue && value2.HasValue && value1.Value != value2.Value;
			}
		}

		#endregion
	}
}
