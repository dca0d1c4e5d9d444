/*
 * Wraps the required damage and health numbers of a hero. Each is read as a double and truncated
 * to int, so 150.9 becomes 150, and neither changes after construction.
 */
namespace lanvetor.rambo.defData {
	public class HeroDef_baseStats {
		protected int _damage;
		protected int _health;
		public HeroDef_baseStats(global::System.Object value) {
			this._damage = (int) global::haxe.lang.Runtime.getField_f(value, "damage", 501518447, true);
			this._health = (int) global::haxe.lang.Runtime.getField_f(value, "health", 2097555612, true);
		}
		public int health {
			get {
				return  this._get_health();
			}
		}
		public int damage {
			get {
				return  this._get_damage();
			}
		}
		protected int _get_damage() {
			return  this._damage;
		}
		protected int _get_health() {
			return  this._health;
		}
	}
}
