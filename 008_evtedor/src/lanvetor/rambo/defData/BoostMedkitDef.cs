/*
 * Medkit boost definition holding an armor percentage and an icon, both read without presence
 * checks.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BoostMedkitDef {

		public BoostMedkitDef(object value) {
			// armorPercent is stored as given; no clamp to a 0 to 100 range is applied.
			this._armorPercent = global::haxe.lang.Runtime.getField_f(value, "armorPercent", 1637384710, true);
			this._icon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
		}
		
		protected double _armorPercent;
		
		public double armorPercent { get {
			return this._get_armorPercent();
		} }
		
		protected double _get_armorPercent() {
			return this._armorPercent;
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
