/*
 * Parses the rule part of an achievement, and both of its parts are optional. "complex" becomes an
 * array of ComplexAchievementLevelDef with one entry per element, and "simple" becomes an
 * AchievementDef_logic_simple. Either, both or neither may be set, and a missing part stays null.
 */
using System;

namespace lanvetor.rambo.defData {
	public class AchievementDef_logic {
		
		public AchievementDef_logic(object value) {
			unchecked {
				if (global::haxe.root.Reflect.hasField(value, "complex")) {
					haxe.root.Array cur = ((haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "complex", 57763376, true)) );
					int len = cur.length;
					global::lanvetor.rambo.defData.ComplexAchievementLevelDef[] o = new global::lanvetor.rambo.defData.ComplexAchievementLevelDef[len];
					// len-- counts down inside the test, so for three elements the body fills
					// indexes 2, 1 and 0, keeping the source order; an empty array yields a
					// zero-length array, not null.
					while ((len-- > 0)) {
						o[len] = new global::lanvetor.rambo.defData.ComplexAchievementLevelDef(cur.__get(len));
					}
					this._complex = o;
				}
				if (global::haxe.root.Reflect.hasField(value, "simple")) {
					this._simple = new global::lanvetor.rambo.defData.AchievementDef_logic_simple(global::haxe.lang.Runtime.getField(value, "simple", 947848242, true));
				}
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ComplexAchievementLevelDef[] _complex;
		
		public global::lanvetor.rambo.defData.ComplexAchievementLevelDef[] complex {
			get {
				return this._get_complex();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AchievementDef_logic_simple _simple;
		
		public global::lanvetor.rambo.defData.AchievementDef_logic_simple simple {
			get {
				return this._get_simple();
			}
		}
		
		
		protected global::lanvetor.rambo.defData.ComplexAchievementLevelDef[] _get_complex() {
			unchecked {
				return this._complex;
			}
		}
		
		
		protected global::lanvetor.rambo.defData.AchievementDef_logic_simple _get_simple() {
			unchecked {
				return this._simple;
			}
		}
		
	}
}
