/*
 * Adds one integer shield power to a map item level definition. The value is read from the raw
 * level object after the base constructor has run on that same object.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class ShieldGeneratorLevelDef : MapItemLevelDef {
		public ShieldGeneratorLevelDef(object value) : base(value) {
			// getField_f yields a double, and the int cast drops any fraction, so a raw 12.8 is
			// stored as 12.
			this._shieldPower = ((int) (haxe.lang.Runtime.getField_f(value, "shieldPower", 2023482076, true)) );
		}
		
		
		protected int _shieldPower;
		public int shieldPower {
			get {
				return this._get_shieldPower();
			}
		}
		
		
		protected int _get_shieldPower() {
			return this._shieldPower;
		}
	}
}
