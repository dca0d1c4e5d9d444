/*
 * Holds a required min and an optional max read from a Haxe object. max stays null when its key is
 * absent, so callers must handle a missing upper end. min is read as a double and truncated to
 * int.
 */
namespace lanvetor.rambo.defData {
	public class HeroDef_starter {
		protected int? _max;
		protected int _min;
		public HeroDef_starter(global::System.Object value) {
			if (global::haxe.root.Reflect.hasField(value, "max")) {
				this._max = ((int?) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "max", 5442212, true)));
			}
			this._min = (int) global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true);
		}
		public int min {
			get {
				return  this._get_min();
			}
		}
		public int? max {
			get {
				return  this._get_max();
			}
		}
		protected int? _get_max() {
			return  this._max;
		}
		protected int _get_min() {
			return  this._min;
		}
	}
}
