using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.HeroAbilities;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Extension
{
	/// <summary>
	/// One check per skill type string; a def matches at most one of them. The texts of a skill
	/// fill its description with the skill's power and duration per effect.
	/// </summary>
	public static class HeroSkillsExtension
	{
		private const string ColoredValueFormat = "<color={0}>{1}</color>";

		#region Public methods

		public static bool IsAttack(this HeroSkillDef def)
		{
            return def.type == "attack";
		}

		public static bool IsDefense(this HeroSkillDef def)
		{
            return def.type == "defense";
		}

        public static bool IsClan(this HeroSkillDef def)
		{
            return def.type == "clan";
		}

        public static bool IsTrainer(this HeroSkillDef def)
		{
            return def.type == "trainer";
		}

		/// <summary>
		/// The description of the skill at a level: the fusion level of a hero's own skill, or
		/// the level of a skill in a skill slot. Each effect gives its power, then its duration
		/// in seconds when it has one, in effect order.
		/// </summary>
		public static LocalizedString GetSkillDescription(this string skillId, int level, bool isSlotSkill,
			ISharedLogic logic, bool shortDesc = false, Color? valueColor = null)
		{
			var def = logic.Defs.heroSkills[skillId];
			string colorHex = valueColor == null ? null : Converter.ColorToHex(valueColor.Value);
			var values = new List<object>();
			for (int effectIndex = 0; effectIndex < def.effects.Length; effectIndex++)
			{
				double power = isSlotSkill
					? logic.Queries.CalculateSlotSkillPower(skillId, level, effectIndex)
					: logic.Queries.CalculateSkillPower(skillId, level, effectIndex);
				values.Add(Colored(Formatter.SmartRound((float)power), colorHex));

				double duration = isSlotSkill
					? logic.Queries.CalculateSlotSkillDuration(skillId, level, effectIndex)
					: logic.Queries.CalculateSkillDuration(skillId, level, effectIndex);
				if (duration > 0)
					values.Add(Colored(Formatter.SmartRound((float)(duration / 1000d)), colorHex));
			}

			return (shortDesc && def.shortDesc != null ? def.shortDesc : def.desc).Localize(values.ToArray());
		}

		/// <summary>
		/// The description of a hero's own skill after the next fuse, its values in the colour;
		/// at the last fuse level, the description at that level.
		/// </summary>
		public static string GetUpgradeSkillDescription(this string skillId, int fusionCounter, Color valueColor,
			ISharedLogic logic)
		{
			int level = fusionCounter + 1 < logic.Defs.heroFuses.Length ? fusionCounter + 1 : fusionCounter;
			return skillId.GetSkillDescription(level, false, logic, false, valueColor);
		}

		/// <summary>
		/// A slot skill above the highest level a random roll gives (commonVariables.maxRandomSkillLevel)
		/// is shown in the superior look.
		/// </summary>
		public static bool NeedSuperiorView(this int slotLevel, ISharedLogic logic)
		{
			return slotLevel > logic.Defs.commonVariables.maxRandomSkillLevel;
		}

		/// <summary>
		/// The stars a hero needs for the slot at this index: the number of fuse levels before the
		/// first one that gives index + 1 slots.
		/// </summary>
		public static int GetRequiredStars(this int slotIndex, ISharedLogic logic)
		{
			var stars = 0;
			foreach (var fuseLevelDef in logic.Defs.heroFuses)
			{
				if (fuseLevelDef.skillSlots == slotIndex + 1)
				{
					break;
				}
				stars++;
			}
			return stars;
		}

		/// <summary>
		/// The skill's additional text; empty when it has none.
		/// </summary>
		public static string GetAdditionalSkillDescription(string skillId, ISharedLogic logic)
		{
			var additionalDesc = logic.Defs.heroSkills[skillId].additionalDesc;
			return string.IsNullOrEmpty(additionalDesc) ? string.Empty : (string)additionalDesc.Localize();
		}

		/// <summary>
		/// The hero's ability effects for the statistics, "effect,effect".
		/// </summary>
		public static string StringifyHeroAbilities(int heroId, ISharedLogic logic)
		{
			var hero = logic.Data.self.heroes[heroId];
			return string.Join(",", HeroAbilitiesHelper.GetHeroAbilityEffects(hero, true, logic));
		}

		/// <summary>
		/// The same for a battle hero, whose id is the hero's id as text.
		/// </summary>
		public static string StringifyHeroAbilities(this string heroId, ISharedLogic logic)
		{
			return StringifyHeroAbilities(int.Parse(heroId), logic);
		}

		/// <summary>
		/// The hero's set bonuses for the statistics, "set:rank,set:rank".
		/// </summary>
		public static string StringifyHeroSets(int heroId, ISharedLogic logic)
		{
			var hero = logic.Data.self.heroes[heroId];
			var sets = HeroAbilitiesHelper.getHeroAbilitySetBonuses(hero, true, logic);
			return string.Join(",", sets.Select(set => set.id + ":" + set.rank).ToArray());
		}

		/// <summary>
		/// The skills in the hero's skill slots for the statistics, "skill:level,skill:level".
		/// </summary>
		public static string StringifyHeroTalents(int heroId, ISharedLogic logic)
		{
			var hero = logic.Data.self.heroes[heroId];
			if (hero.skillSlots == null)
				return string.Empty;

			return string.Join(",", hero.skillSlots.Where(slot => slot != null && slot.skillId != null)
				.Select(slot => slot.skillId + ":" + slot.level).ToArray());
		}

		public static string StringifyHeroTalents(this string heroId, ISharedLogic logic)
		{
			return StringifyHeroTalents(int.Parse(heroId), logic);
		}

		#endregion

		private static string Colored(string value, string colorHex)
		{
			return colorHex == null ? value : string.Format(ColoredValueFormat, colorHex, value);
		}
	}
}
