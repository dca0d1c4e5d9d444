/*
 * Describes an explosion on death through damage, range and a friendly fire flag, all read without
 * presence checks. damage and range are numbers truncated to int by the cast, while the flag is
 * converted with toBool.
 */
namespace lanvetor.rambo.defData {
	public class ExplodeOnDeathDef {
		protected int _damage;
		protected bool _friendlyFire;
		protected int _range;
		public ExplodeOnDeathDef(object value) {
			this._damage = (int)haxe.lang.Runtime.getField_f(value, "damage", 501518447, true);
			this._friendlyFire = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "friendlyFire", 130457025, true));
			this._range = (int)haxe.lang.Runtime.getField_f(value, "range", 1679795645, true);
		}
		public int range {
			get {
				return this._get_range();
			}
		}
		public bool friendlyFire {
			get {
				return this._get_friendlyFire();
			}
		}
		public int damage {
			get {
				return this._get_damage();
			}
		}
		protected int _get_damage() {
			return this._damage;
		}
		protected bool _get_friendlyFire() {
			return this._friendlyFire;
		}
		protected int _get_range() {
			return this._range;
		}
	}
}
