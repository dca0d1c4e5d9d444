/*
 * Stores an int "level" and a bool "maxLevel" from a dynamic result object, converting them with
 * Runtime.toInt and Runtime.toBool at construction.
 */
namespace lanvetor.rambo.client.queries {
	public class ReturnType_getMaxHeroLevel {
		
		public ReturnType_getMaxHeroLevel(object value) {
			unchecked {
				this._level = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true))) );
				// maxLevel is a plain bool after Runtime.toBool, so it has no null state, unlike
				// the nullable optional fields elsewhere.
				this._maxLevel = ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "maxLevel", 478177344, true))) );
			}
		}
		
		
		protected bool _maxLevel;
		
		public bool maxLevel {
			get {
				return this._get_maxLevel();
			}
		}
		
		
		protected int _level;
		
		public int level {
			get {
				return this._get_level();
			}
		}
		
		
		protected int _get_level() {
			unchecked {
				return this._level;
			}
		}
		
		
		protected bool _get_maxLevel() {
			unchecked {
				return this._maxLevel;
			}
		}
		
	}
}
