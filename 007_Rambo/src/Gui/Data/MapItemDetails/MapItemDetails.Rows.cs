using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using evtedor.battle;
using lanvetor.rambo.defData;
using Rambo.Utils;

namespace Rambo.Gui.Data.MapItemDetails
{
	public partial class MapItemDetails<T>
	{
		protected abstract partial class DefenseMapItemDetails<V>
		{
			/// <summary>
			/// The damage per second row of a tower's info: the level's own DPS, and as its
			/// increase what the heroes around it and the clan add (each hero's share listed in the
			/// hint), shown only when they add something.
			/// </summary>
			protected ItemDetailsEntry GetDpsDetails(V levelDef, List<KeyValuePair<string, MapObjectStatsBoost>> affectingHeroStats, MapObjectStatsBoost clanStats)
			{
				var baseDps = CalculateDPS(levelDef);

				var heroStats = DefTools.MergeHeroBoosts(affectingHeroStats.Select(kvp => kvp.Value), _logic.Defs);
				var allStats = DefTools.MergeHeroBoosts(new[] { heroStats, clanStats }, _logic.Defs);
				var bonus = CalculateDPS(levelDef, allStats) - baseDps;

				InfoDetailsIncreaseData increase = null;
				if (bonus > 0)
				{
					var bonuses = affectingHeroStats
						.Where(stat => stat.Value.damage > 0)
						.Select(kvp => new Pair<string, float>(kvp.Key, kvp.Value.damage / 100f));
					var bonusesCollection = new HeroSkillBonusCollection(baseDps, Formatter.SmartRound);
					bonusesCollection.Add(bonuses);

					increase = new SkillIncreaseData(Formatter.SmartRound(bonus), null, bonusesCollection, Formatter.SmartRound);
				}

				return new ItemDetailsEntry(LocalizedStringExtensions.Localize("damage_per_second"),
					"damage",
					Formatter.SplitNumber((long)baseDps),
					GetDpsHint(levelDef, bonus),
					increase);
			}
		}

		private partial class ResGeneratorDetails
		{
			/// <summary>
			/// The info rows of a generator's level: its capacity and its production rate of each
			/// resource. The clan's stats boost fights, not production, so they add nothing here.
			/// </summary>
			private void AddDetailsInfo(List<ItemDetailsEntry> infos, ResGeneratorLevelDef levelDef, MapObjectStatsBoost clanStats)
			{
				foreach (var capacity in levelDef.capacity)
				{
					infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("generator_capacity"),
						capacity.Key,
						Formatter.SplitNumber(capacity.Value),
						LocalizedStringExtensions.Localize("tooltip_generator_capacity")));
				}

				foreach (var rate in levelDef.rate)
				{
					infos.Add(new ItemDetailsEntry(LocalizedStringExtensions.Localize("formatted_rate", LocalizedStringExtensions.Localize(rate.Key)),
						rate.Key,
						Formatter.SplitNumber(rate.Value),
						LocalizedStringExtensions.Localize("tooltip_resource_rate")));
				}
			}
		}
	}
}
