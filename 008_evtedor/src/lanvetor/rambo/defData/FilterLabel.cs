/*
 * Pairs a required icon string with an integer weight, both read once at construction; the cast
 * truncates the numeric weight toward zero.
 */
namespace lanvetor.rambo.defData {
	public class FilterLabel {
		protected string _icon;
		protected int _weight;
		public FilterLabel(object value) {
			this._icon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			this._weight = (int)haxe.lang.Runtime.getField_f(value, "weight", 27685240, true);
		}
		public int weight {
			get {
				return this._get_weight();
			}
		}
		public string icon {
			get {
				return this._get_icon();
			}
		}
		protected string _get_icon() {
			return this._icon;
		}
		protected int _get_weight() {
			return this._weight;
		}
	}
}
