/*
 * Parses the effects and restrictions of a battle modifier from a dynamic object. All six keys are
 * optional and checked with hasField, so any missing one leaves its field null. The attack and
 * defense effects become SlotSkillItem objects, the set bonus becomes a HeroAbilityBonusData, and
 * the two prohibited lists become string arrays. Readers must treat null as "no entry", which is
 * distinct from an empty array.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BattleModifier_modification {

		public BattleModifier_modification(object value) {
			if (global::haxe.root.Reflect.hasField(value, "attackEffect")) {
				this._attackEffect = new global::lanvetor.rambo.defData.SlotSkillItem(global::haxe.lang.Runtime.getField(value, "attackEffect", 1924845689, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "defenseAbility")) {
				// defenseAbility is kept as a plain string, while the related set bonus is parsed
				// into its own object below.
				this._defenseAbility = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defenseAbility", 146231306, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "defenseAbilitySetBonus")) {
				this._defenseAbilitySetBonus = new global::lanvetor.rambo.defData.HeroAbilityBonusData(global::haxe.lang.Runtime.getField(value, "defenseAbilitySetBonus", 1691547079, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "defenseEffect")) {
				this._defenseEffect = new global::lanvetor.rambo.defData.SlotSkillItem(global::haxe.lang.Runtime.getField(value, "defenseEffect", 944461873, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "prohibitedActions")) {
				// The countdown loop fills indices from length-1 down to 0, each string at its
				// source position, so the list keeps its order. An empty list gives a zero-length
				// array, not null.
				global::haxe.root.Array<object> actionsSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "prohibitedActions", 927481951, true)) );
				 int actionCount = actionsSource.length;
				string[] actions = new string[actionCount];
				while (((actionCount)-- > 0)) {
					actions[actionCount] = global::haxe.lang.Runtime.toString(actionsSource.__get(actionCount));
				}
				this._prohibitedActions = actions;
			}
			if (global::haxe.root.Reflect.hasField(value, "prohibitedUnits")) {
				// Same conversion as prohibitedActions, applied to the unit list.
				global::haxe.root.Array<object> unitsSource = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(value, "prohibitedUnits", 1490577745, true)) );
				 int unitCount = unitsSource.length;
				string[] units = new string[unitCount];
				while (((unitCount)-- > 0)) {
					units[unitCount] = global::haxe.lang.Runtime.toString(unitsSource.__get(unitCount));
				}
				this._prohibitedUnits = units;
			}
		}
		
		protected global::lanvetor.rambo.defData.SlotSkillItem _attackEffect;
		
		public global::lanvetor.rambo.defData.SlotSkillItem attackEffect { get {
			return this._get_attackEffect();
		} }
		
		protected global::lanvetor.rambo.defData.SlotSkillItem _get_attackEffect() {
			return this._attackEffect;
		}
		
		
		protected string _defenseAbility;
		
		public string defenseAbility { get {
			return this._get_defenseAbility();
		} }
		
		protected string _get_defenseAbility() {
			return this._defenseAbility;
		}
		
		
		protected global::lanvetor.rambo.defData.HeroAbilityBonusData _defenseAbilitySetBonus;
		
		public global::lanvetor.rambo.defData.HeroAbilityBonusData defenseAbilitySetBonus { get {
			return this._get_defenseAbilitySetBonus();
		} }
		
		protected global::lanvetor.rambo.defData.HeroAbilityBonusData _get_defenseAbilitySetBonus() {
			return this._defenseAbilitySetBonus;
		}
		
		
		protected global::lanvetor.rambo.defData.SlotSkillItem _defenseEffect;
		
		public global::lanvetor.rambo.defData.SlotSkillItem defenseEffect { get {
			return this._get_defenseEffect();
		} }
		
		protected global::lanvetor.rambo.defData.SlotSkillItem _get_defenseEffect() {
			return this._defenseEffect;
		}
		
		
		/// <summary>
		/// null when the key was absent, and an empty array when the key held an empty list.
		/// </summary>
		protected string[] _prohibitedActions;
		
		public string[] prohibitedActions { get {
			return this._get_prohibitedActions();
		} }
		
		protected string[] _get_prohibitedActions() {
			return this._prohibitedActions;
		}
		
		
		protected string[] _prohibitedUnits;
		
		public string[] prohibitedUnits { get {
			return this._get_prohibitedUnits();
		} }
		
		protected string[] _get_prohibitedUnits() {
			return this._prohibitedUnits;
		}
		
		
	}
}
