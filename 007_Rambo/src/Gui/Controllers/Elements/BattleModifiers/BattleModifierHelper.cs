/*
 * Builds localized tooltip text for battle modifiers, looked up by id in the shared logic's
 * definitions. GetHeaderText formats the modifier's name and level. GetEffectText picks the first
 * modification kind present and hands it to a matching private builder, which delegates to skill
 * or hero-ability description helpers or lists prohibited units or actions. An optional color is
 * passed down so that values, or each listed name, are wrapped in color rich-text tags.
 */
using Rambo.Extension;
using Rambo.HeroAbilities;
using Rambo.SharedLogic;
using Rambo.Locales;
using Elravan.Locale;
using lanvetor.rambo.defData;
using System;
using System.Text;
using UnityEngine;
using Locale = Elravan.Locale.Locale;
using LocalizedString = Elravan.Locale.LocalizedString;
using LocalizedStringExtensions = Elravan.Locale.LocalizedStringExtensions;

namespace Rambo.Gui.Controllers.Elements.BattleModifiers
{
	public static class BattleModifierHelper
	{
		/// <summary>
		/// Looks the definition up by id in the shared definitions; every public method goes
		/// through this.
		/// </summary>
		private static BattleModifier GetModifierDef(ISharedLogic logic, string modifierId)
		{
			return logic.Defs.battleModifiers[modifierId];
		}

		private const string HEADER_FORMAT_LOCALE_KEY = "modifier_tooltip_header_format";
		private const string PROHIBITED_UNITS_LOCALE_KEY = "modifier_tooltip_prohibited_units_format";
		private const string PROHIBITED_ACTIONS_LOCALE_KEY = "modifier_tooltip_prohibited_actions_format";

		public static LocalizedString GetHeaderText(ISharedLogic logic, string modifierId)
		{
			var modifierDef = GetModifierDef(logic, modifierId);
			// The name key is localized first, then passed with the level as the format arguments
			// of the header key.
			return HEADER_FORMAT_LOCALE_KEY.Localize(modifierDef.name.Localize(), modifierDef.level);
		}

		public static LocalizedString GetEffectText(ISharedLogic logic, string modifierId, Color? valueColor = null)
		{
			var modifierDef = GetModifierDef(logic, modifierId);

			// Checks run in this fixed order and the first non-null field wins. A modifier with
			// both an attack and a defense effect is therefore described by its attack effect
			// only, and one with none of these throws.
			if (modifierDef.modification.attackEffect != null)
				return GetSkillText(logic, modifierDef.modification.attackEffect, valueColor);

			if (modifierDef.modification.defenseEffect != null)
				return GetSkillText(logic, modifierDef.modification.defenseEffect, valueColor);

			if (modifierDef.modification.prohibitedActions != null)
				return GetProhibitedActionsText(logic, modifierDef.modification.prohibitedActions, valueColor);

			if (modifierDef.modification.prohibitedUnits != null)
				return GetProhibitedUnitsText(logic, modifierDef.modification.prohibitedUnits, valueColor);

			if (modifierDef.modification.defenseAbility != null)
				return GetAbilityText(logic, modifierDef.modification.defenseAbility, valueColor);

			if (modifierDef.modification.defenseAbilitySetBonus != null)
				return GetAbilitySetBonus(logic, modifierDef.modification.defenseAbilitySetBonus, valueColor);

			throw new NotImplementedException($"Modifier {modifierId} does not contains any known modification");
		}

		private const string TARGETS_SEPARATOR = ", ";
		private const string COLORED_VALUE_FORMAT = "<color={0}>{1}</color>";

		private static LocalizedString GetSkillText(
			ISharedLogic logic,
			SlotSkillItem slotSkillItem,
			Color? valueColor = null)
		{
			return HeroSkillsExtension.GetSkillDescription(slotSkillItem.skillId, slotSkillItem.level, true, logic, false, valueColor);
		}

		private static LocalizedString GetAbilityText(
			ISharedLogic logic,
			string abilityEffectId,
			Color? valueColor = null)
		{
			var descriptions = HeroAbilitiesHelper.GetHeroAbilityEffectDescriptions(logic, abilityEffectId, false, valueColor);

			var stringBuilder = new StringBuilder();
			// Each pair becomes key, a space, then value, appended back to back into one string
			// that is wrapped as already localized.
			foreach (var pair in descriptions)
			{
				stringBuilder.Append((string)pair.Key);
				stringBuilder.Append(" ");
				stringBuilder.Append((string)pair.Value);
			}

			return stringBuilder.ToString().AsLocalized();
		}

		private static LocalizedString GetAbilitySetBonus(
			ISharedLogic logic,
			HeroAbilityBonusData setBonus,
			Color? valueColor = null)
		{
			return HeroAbilitiesHelper.GetHeroAbilitySetBonusDetailedDesc(logic, setBonus.id, setBonus.rank, valueColor);
		}

		private static LocalizedString GetProhibitedUnitsText(
			ISharedLogic logic,
			string[] prohibitedUnits,
			Color? valueColor = null)
		{
			// Unit ids are mapped to their definitions' name keys, which LocalizeTargets
			// translates and joins.
			var localizedUnits = LocalizeTargets(
				prohibitedUnits,
				unitId => logic.Defs.units[unitId].name,
				valueColor);

			return PROHIBITED_UNITS_LOCALE_KEY.Localize(localizedUnits);
		}

		private static LocalizedString GetProhibitedActionsText(
			ISharedLogic logic,
			string[] prohibitedActions,
			Color? valueColor = null)
		{
			var localizedActions = LocalizeTargets(
				prohibitedActions,
				actionId => logic.Defs.actions[actionId].name,
				valueColor);

			return PROHIBITED_ACTIONS_LOCALE_KEY.Localize(localizedActions);
		}

		private static string LocalizeTargets(string[] targets, Func<string, string> getTargetLocaleKey, Color? valueColor = null)
		{
			var stringBuilder = new StringBuilder();
			// Converted once and reused for every entry; null means names are appended without
			// color tags.
			var colorHexValue = valueColor.HasValue ? Rambo.Utils.Converter.ColorToHex(valueColor.Value) : null;

			// In a right-to-left locale the targets are appended in array order, otherwise in
			// reverse: for units A, B, C a left-to-right locale yields "C, B, A".
			if (Locale.Current.IsRtl())
			{
				for (var i = 0; i < targets.Length; ++i)
				{
					Append(stringBuilder, (string)getTargetLocaleKey(targets[i]).Localize(), colorHexValue);
				}
			}
			else
			{
				for (var i = targets.Length - 1; i >= 0; --i)
				{
					Append(stringBuilder, (string)getTargetLocaleKey(targets[i]).Localize(), colorHexValue);
				}
			}

			// Removes the separator that Append leaves after the last entry. This expects at least
			// one target, since a negative Length would throw.
			stringBuilder.Length -= TARGETS_SEPARATOR.Length;

			return stringBuilder.ToString();
		}

		private static void Append(StringBuilder stringBuilder, string targetString, string colorHexValue)
		{
			if (colorHexValue != null)
			{
				stringBuilder.AppendFormat(COLORED_VALUE_FORMAT, colorHexValue, targetString);
			}
			else
			{
				stringBuilder.Append(targetString);
			}

			stringBuilder.Append(TARGETS_SEPARATOR);
		}
	}
}
