/*
 * Holds one duplicateHeroParts entry: required max and min numbers, each read as a double and
 * truncated to int, so 3.8 becomes 3.
 */
namespace lanvetor.rambo.defData {
	public class HeroPartSettingDef_duplicateHeroParts_element {
		protected int _max;
		protected int _min;
		public HeroPartSettingDef_duplicateHeroParts_element(global::System.Object value) {
			this._max = (int) global::haxe.lang.Runtime.getField_f(value, "max", 5442212, true);
			this._min = (int) global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true);
		}
		public int min {
			get {
				return  this._get_min();
			}
		}
		public int max {
			get {
				return  this._get_max();
			}
		}
		protected int _get_max() {
			return  this._max;
		}
		protected int _get_min() {
			return  this._min;
		}
	}
}
