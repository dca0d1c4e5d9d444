/*
 * Describes a skin entry built from a dynamic object. icon, locationId, name and weight are always
 * read, while condition, conditionDesc, count and perk are copied only when present and otherwise
 * stay null. condition and perk are handed to ConditionDef and PerkDataDef, which parse their own
 * sub-objects. Properties return the stored values unchanged.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BaseSkinDef {

		public BaseSkinDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "condition")) {
				// Without the guard, a skin with no condition key would still be given a
				// ConditionDef; with it, the field is null and readers can test for that.
				this._condition = new global::lanvetor.rambo.defData.ConditionDef(global::haxe.lang.Runtime.getField(value, "condition", 2083776923, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "conditionDesc")) {
				this._conditionDesc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "conditionDesc", 1530387852, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "count")) {
				// count is Nullable<int>, so an absent key reads back as null rather than 0.
				this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			}
			// icon, locationId and name are read without a presence check and converted with
			// toString.
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			this._locationId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "locationId", 375809392, true));
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "perk")) {
				this._perk = new global::lanvetor.rambo.defData.PerkDataDef(global::haxe.lang.Runtime.getField(value, "perk", 1247079662, true));
			}
			// weight is fetched as a double and cast to int, which truncates toward zero: 2.9
			// becomes 2 and -1.5 becomes -1.
			this._weight = (int) (global::haxe.lang.Runtime.getField_f(value, "weight", 27685240, true) );
		}
		
		protected global::lanvetor.rambo.defData.ConditionDef _condition;
		
		public global::lanvetor.rambo.defData.ConditionDef condition { get {
			return this._get_condition();
		} }
		
		protected global::lanvetor.rambo.defData.ConditionDef _get_condition() {
			return this._condition;
		}
		
		
		protected string _conditionDesc;
		
		public string conditionDesc { get {
			return this._get_conditionDesc();
		} }
		
		protected string _get_conditionDesc() {
			return this._conditionDesc;
		}
		
		
		protected global::System.Nullable<int> _count;
		
		public global::System.Nullable<int> count { get {
			return this._get_count();
		} }
		
		protected global::System.Nullable<int> _get_count() {
			return this._count;
		}
		
		
		protected string _icon;
		
		public string icon { get {
			return this._get_icon();
		} }
		
		protected string _get_icon() {
			return this._icon;
		}
		
		
		protected string _locationId;
		
		public string locationId { get {
			return this._get_locationId();
		} }
		
		protected string _get_locationId() {
			return this._locationId;
		}
		
		
		protected string _name;
		
		public string name { get {
			return this._get_name();
		} }
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected global::lanvetor.rambo.defData.PerkDataDef _perk;
		
		public global::lanvetor.rambo.defData.PerkDataDef perk { get {
			return this._get_perk();
		} }
		
		protected global::lanvetor.rambo.defData.PerkDataDef _get_perk() {
			return this._perk;
		}
		
		
		protected int _weight;
		
		public int weight { get {
			return this._get_weight();
		} }
		
		protected int _get_weight() {
			return this._weight;
		}
		
		
	}
}
