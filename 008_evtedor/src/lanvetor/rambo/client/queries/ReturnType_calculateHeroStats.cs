/*
 * Holds "damage" and "health" from a dynamic result object as ints, converted with Runtime.toInt
 * in the constructor and exposed read-only.
 */
namespace lanvetor.rambo.client.queries {
	public class ReturnType_calculateHeroStats {
		
		/// <summary>
		/// Neither field is checked with Reflect.hasField first, so the object is expected to carry
		/// both.
		/// </summary>
		public ReturnType_calculateHeroStats(object value) {
			unchecked {
				this._damage = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true))) );
				this._health = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "health", 2097555612, true))) );
			}
		}
		
		
		protected int _damage;
		
		public int damage {
			get {
				return this._get_damage();
			}
		}
		
		
		protected int _health;
		
		public int health {
			get {
				return this._get_health();
			}
		}
		
		
		protected int _get_damage() {
			unchecked {
				return this._damage;
			}
		}
		
		
		protected int _get_health() {
			unchecked {
				return this._health;
			}
		}
		
	}
}
