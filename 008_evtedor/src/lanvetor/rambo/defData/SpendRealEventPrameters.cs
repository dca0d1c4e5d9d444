/*
 * Stores two thresholds read from a raw object: a maximum time since registration, kept as a
 * double, and an integer trigger.
 */
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SpendRealEventPrameters {
		public  SpendRealEventPrameters(object value) {
			{
				this._maxTimeSinceRegister = haxe.lang.Runtime.getField_f(value, "maxTimeSinceRegister", 1053316268, true);
				// The trigger is truncated, so a raw 2.5 is stored as 2.
				this._realTrigger = ((int) (haxe.lang.Runtime.getField_f(value, "realTrigger", 1113487738, true)) );
			}
		}
		
		
		protected double _maxTimeSinceRegister;
		public double maxTimeSinceRegister {
			get {
				return this._get_maxTimeSinceRegister();
			}
		}
		
		
		protected int _realTrigger;
		public int realTrigger {
			get {
				return this._get_realTrigger();
			}
		}
		
		
		protected double _get_maxTimeSinceRegister() {
			return this._maxTimeSinceRegister;
		}
		
		
		protected int _get_realTrigger() {
			return this._realTrigger;
		}
	}
}
