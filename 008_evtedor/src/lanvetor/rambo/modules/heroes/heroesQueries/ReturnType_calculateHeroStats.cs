/*
 * Wraps a damage and a health value, read as required ints from a dynamic object in the
 * constructor and exposed through read-only properties.
 */
namespace lanvetor.rambo.modules.heroes.heroesQueries {
	public class ReturnType_calculateHeroStats {
		protected int _damage;
		protected int _health;
		
		public ReturnType_calculateHeroStats(object value) {
			_damage = (int) haxe.lang.Runtime.getField_f(value, "damage", 501518447, true);
			_health = (int) haxe.lang.Runtime.getField_f(value, "health", 2097555612, true);
		}
		
		public int health { get {
			return this._get_health();
		} }
		
		public int damage { get {
			return this._get_damage();
		} }
		
		protected int _get_damage() {
			return this._damage;
		}
		
		protected int _get_health() {
			return this._health;
		}
		
	}
}
