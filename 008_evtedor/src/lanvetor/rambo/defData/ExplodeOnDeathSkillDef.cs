/*
 * Holds an optional range for the on-death explosion skill; it is null when the input has no range
 * field and converted with toInt otherwise.
 */
namespace lanvetor.rambo.defData {
	public class ExplodeOnDeathSkillDef {
		protected System.Nullable<int> _range;
		public ExplodeOnDeathSkillDef(object value) {
			if (haxe.root.Reflect.hasField(value, "range")) {
				this._range = (System.Nullable<int>)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "range", 1679795645, true));
			}
		}
		public System.Nullable<int> range {
			get {
				return this._get_range();
			}
		}
		protected System.Nullable<int> _get_range() {
			return this._range;
		}
	}
}
