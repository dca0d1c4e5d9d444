/*
 * Describes one expertise level. requiredPoints is always read and truncated to int, while the
 * extra ability slot count and the damage and health bonuses are optional and stay null when the
 * input omits them. That keeps a missing bonus distinct from a bonus of zero. All values are fixed
 * at construction because the class has no change dispatch.
 */
namespace lanvetor.rambo.defData {
	public class ExpertiseLevelDef {
		protected System.Nullable<int> _additionalAbilitySlots;
		protected System.Nullable<double> _damageBonus;
		protected System.Nullable<double> _healthBonus;
		protected int _requiredPoints;
		public ExpertiseLevelDef(object value) {
			if (haxe.root.Reflect.hasField(value, "additionalAbilitySlots")) {
				this._additionalAbilitySlots = (System.Nullable<int>)haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(value, "additionalAbilitySlots", 472754738, true));
			}
			if (haxe.root.Reflect.hasField(value, "damageBonus")) {
				this._damageBonus = (System.Nullable<double>)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "damageBonus", 391336880, true));
			}
			if (haxe.root.Reflect.hasField(value, "healthBonus")) {
				this._healthBonus = (System.Nullable<double>)haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "healthBonus", 2105145443, true));
			}
			// Read without a presence check, unlike the optional fields above, and the cast drops
			// any fraction, so 12.5 becomes 12.
			this._requiredPoints = (int)haxe.lang.Runtime.getField_f(value, "requiredPoints", 1784604898, true);
		}
		public int requiredPoints {
			get {
				return this._get_requiredPoints();
			}
		}
		public System.Nullable<double> healthBonus {
			get {
				return this._get_healthBonus();
			}
		}
		public System.Nullable<double> damageBonus {
			get {
				return this._get_damageBonus();
			}
		}
		public System.Nullable<int> additionalAbilitySlots {
			get {
				return this._get_additionalAbilitySlots();
			}
		}
		protected System.Nullable<int> _get_additionalAbilitySlots() {
			return this._additionalAbilitySlots;
		}
		protected System.Nullable<double> _get_damageBonus() {
			return this._damageBonus;
		}
		protected System.Nullable<double> _get_healthBonus() {
			return this._healthBonus;
		}
		protected int _get_requiredPoints() {
			return this._requiredPoints;
		}
	}
}
