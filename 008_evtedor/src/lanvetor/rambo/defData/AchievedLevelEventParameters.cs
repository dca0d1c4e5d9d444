/*
 * Reads a level trigger as an int and a maximum time since registration as a double from a dynamic
 * object. Both fields are required and are exposed read-only.
 */
namespace lanvetor.rambo.defData {
	public class AchievedLevelEventParameters {
		
		public AchievedLevelEventParameters(object value) {
			unchecked {
				this._levelTrigger = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "levelTrigger", 76341268, true))) );
				this._maxTimeSinceRegister = ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "maxTimeSinceRegister", 1053316268, true))) );
			}
		}
		
		
		protected int _levelTrigger;
		
		public int levelTrigger {
			get {
				return this._get_levelTrigger();
			}
		}
		
		
		protected double _maxTimeSinceRegister;
		
		public double maxTimeSinceRegister {
			get {
				return this._get_maxTimeSinceRegister();
			}
		}
		
		
		protected int _get_levelTrigger() {
			unchecked {
				return this._levelTrigger;
			}
		}
		
		
		protected double _get_maxTimeSinceRegister() {
			unchecked {
				return this._maxTimeSinceRegister;
			}
		}
		
	}
}
