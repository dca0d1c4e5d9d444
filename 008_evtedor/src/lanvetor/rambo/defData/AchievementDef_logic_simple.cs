/*
 * Parses a simple achievement rule: a required ConditionDef and a required list of levels. Each
 * level is built by ChildClassFactory from a type name and then cast to AchievementLevelDef.
 */
using System;

namespace lanvetor.rambo.defData {
	public class AchievementDef_logic_simple {
		
		public AchievementDef_logic_simple(object value) {
			unchecked {
				this._condition = new global::lanvetor.rambo.defData.ConditionDef(global::haxe.lang.Runtime.getField(value, "condition", 2083776923, true));
				// "levels" is cast to haxe.root.Array without a check, so it must hold an array.
				haxe.root.Array cur = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "levels", 609205871, true)) );
				int len = cur.length;
				global::lanvetor.rambo.defData.AchievementLevelDef[] o = new global::lanvetor.rambo.defData.AchievementLevelDef[len];
				while ((len-- > 0)) {
					// The factory result is cast, so a non-null result of another type raises
					// InvalidCastException; filling runs from the last index to the first and
					// keeps element order.
					o[len] = ((global::lanvetor.rambo.defData.AchievementLevelDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.AchievementLevelDef", cur.__get(len))) );
				}
				this._levels = o;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ConditionDef _condition;
		
		public global::lanvetor.rambo.defData.ConditionDef condition {
			get {
				return this._get_condition();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AchievementLevelDef[] _levels;
		
		public global::lanvetor.rambo.defData.AchievementLevelDef[] levels {
			get {
				return this._get_levels();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ConditionDef _get_condition() {
			unchecked {
				return this._condition;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AchievementLevelDef[] _get_levels() {
			unchecked {
				return this._levels;
			}
		}
		
	}
}
