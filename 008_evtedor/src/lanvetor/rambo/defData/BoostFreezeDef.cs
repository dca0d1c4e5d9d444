/*
 * Freeze boost definition holding a damage percentage and an icon, both required and returned
 * unchanged.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BoostFreezeDef {

		public BoostFreezeDef(object value) {
			// The percentage is taken as a double without scaling or range checks.
			this._damageAddPercent = global::haxe.lang.Runtime.getField_f(value, "damageAddPercent", 918481907, true);
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
		}
		
		protected double _damageAddPercent;
		
		public double damageAddPercent { get {
			return this._get_damageAddPercent();
		} }
		
		protected double _get_damageAddPercent() {
			return this._damageAddPercent;
		}
		
		
		protected string _icon;
		
		public string icon { get {
			return this._get_icon();
		} }
		
		protected string _get_icon() {
			return this._icon;
		}
		
		
	}
}
