/*
 * Reads three numeric fields, "cost", "newExp" and "newLevel", from a dynamic result object into
 * ints once at construction. The properties then only return the stored values through protected
 * getters.
 */
namespace lanvetor.rambo.client.queries {
	public class ReturnType_calculateHeroBoost {
		
		/// <summary>
		/// All three fields are read without a Reflect.hasField check, unlike the optional fields
		/// elsewhere, and each passes through Runtime.toInt before the cast.
		/// </summary>
		public ReturnType_calculateHeroBoost(object value) {
			unchecked {
				this._cost = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true))) );
				this._newExp = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "newExp", 1905750045, true))) );
				this._newLevel = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "newLevel", 363682052, true))) );
			}
		}
		
		
		protected int _cost;
		
		public int cost {
			get {
				return this._get_cost();
			}
		}
		
		
		protected int _newExp;
		
		public int newExp {
			get {
				return this._get_newExp();
			}
		}
		
		
		protected int _newLevel;
		
		public int newLevel {
			get {
				return this._get_newLevel();
			}
		}
		
		
		protected int _get_cost() {
			unchecked {
				return this._cost;
			}
		}
		
		
		protected int _get_newExp() {
			unchecked {
				return this._newExp;
			}
		}
		
		
		protected int _get_newLevel() {
			unchecked {
				return this._newLevel;
			}
		}
		
	}
}
