/*
 * Reads three required numeric settings from a raw config object once, at construction, and
 * exposes them through read-only properties.
 */
using haxe.root;

namespace lanvetor.rambo.defData {
	public class NpcChainsConsumableRecordDef {
		protected double _cooldown;
		protected int _dayLimit;
		protected int _packsAtStart;
		
		
		public NpcChainsConsumableRecordDef(object value ) {
			_cooldown = ((double) (global::haxe.lang.Runtime.getField_f(value, "cooldown", 2040679339, true)) );
			// getField_f yields a double and the cast truncates toward zero, so 2.9 becomes 2 and
			// -1.5 becomes -1.
			_dayLimit = ((int) (global::haxe.lang.Runtime.getField_f(value, "dayLimit", 45337407, true)) );
			_packsAtStart = ((int) (global::haxe.lang.Runtime.getField_f(value, "packsAtStart", 1492451861, true)) );
		}
		
		
		public int packsAtStart {
			get { return this._get_packsAtStart(); }
		}
		
		
		public int dayLimit {
			get { return this._get_dayLimit(); }
		}
		
		
		public double cooldown {
			get { return this._get_cooldown(); }
		}
		
		
		protected double _get_cooldown() {
			return this._cooldown;
		}
		
		
		protected int _get_dayLimit() {
			return this._dayLimit;
		}
		
		
		protected int _get_packsAtStart() {
			return this._packsAtStart;
		}
		
		
	}
}
