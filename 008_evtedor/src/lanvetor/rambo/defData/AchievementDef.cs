/*
 * Builds an achievement definition from a dynamic object. It reads the text fields desc, kind,
 * name and openGraphDesc, an int weight, an optional oneBasedDisplay flag, and a nested
 * AchievementDef_logic that parses the rule part. This class writes every field only in its
 * constructor, and the properties just return the stored values.
 */
using System;

namespace lanvetor.rambo.defData {
	public class AchievementDef {
		
		public AchievementDef(object value) {
			unchecked {
				this._desc = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true))) );
				this._kind = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "kind", 1191829844, true))) );
				// The logic object is passed on whole, and AchievementDef_logic decides which of
				// its parts exist.
				this._logic = new global::lanvetor.rambo.defData.AchievementDef_logic(global::haxe.lang.Runtime.getField(value, "logic", 2029246814, true));
				this._name = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true))) );
				// An absent "oneBasedDisplay" leaves the value null, which a reader can tell apart
				// from an explicit false.
				if (global::haxe.root.Reflect.hasField(value, "oneBasedDisplay")) {
					this._oneBasedDisplay = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "oneBasedDisplay", 120106709, true))) );
				}
				this._openGraphDesc = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "openGraphDesc", 199715733, true))) );
				// weight goes through Runtime.toInt, so a number stored as 2.0 arrives as 2.
				this._weight = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "weight", 27685240, true))) );
			}
		}
		
		
		protected string _desc;
		
		public string desc {
			get {
				return this._get_desc();
			}
		}
		
		
		protected string _kind;
		
		public string kind {
			get {
				return this._get_kind();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AchievementDef_logic _logic;
		
		/// <summary>
		/// Returns the same AchievementDef_logic instance on every read.
		/// </summary>
		public global::lanvetor.rambo.defData.AchievementDef_logic logic {
			get {
				return this._get_logic();
			}
		}
		
		
		protected string _name;
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		protected global::System.Nullable<bool> _oneBasedDisplay;
		
		/// <summary>
		/// Has three states: null when the field was missing, otherwise true or false.
		/// </summary>
		public global::System.Nullable<bool> oneBasedDisplay {
			get {
				return this._get_oneBasedDisplay();
			}
		}
		
		
		protected string _openGraphDesc;
		
		public string openGraphDesc {
			get {
				return this._get_openGraphDesc();
			}
		}
		
		
		protected int _weight;
		
		public int weight {
			get {
				return this._get_weight();
			}
		}
		
		
		protected string _get_desc() {
			unchecked {
				return this._desc;
			}
		}
		
		
		protected string _get_kind() {
			unchecked {
				return this._kind;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AchievementDef_logic _get_logic() {
			unchecked {
				return this._logic;
			}
		}
		
		
		protected string _get_name() {
			unchecked {
				return this._name;
			}
		}
		
		
		protected global::System.Nullable<bool> _get_oneBasedDisplay() {
			unchecked {
				return this._oneBasedDisplay;
			}
		}
		
		
		protected string _get_openGraphDesc() {
			unchecked {
				return this._openGraphDesc;
			}
		}
		
		
		protected int _get_weight() {
			unchecked {
				return this._weight;
			}
		}
		
	}
}
