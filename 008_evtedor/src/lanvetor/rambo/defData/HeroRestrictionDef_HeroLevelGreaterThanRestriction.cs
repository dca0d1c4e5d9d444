/*
 * Wraps the required level of a level-greater-than restriction, read as a double and truncated, so
 * 5.9 gives 5.
 */
namespace lanvetor.rambo.defData {
	public class HeroRestrictionDef_HeroLevelGreaterThanRestriction {
		protected int _level;
		public HeroRestrictionDef_HeroLevelGreaterThanRestriction(global::System.Object value) {
			this._level = (int) global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true);
		}
		public int level {
			get {
				return  this._get_level();
			}
		}
		protected int _get_level() {
			return  this._level;
		}
	}
}
