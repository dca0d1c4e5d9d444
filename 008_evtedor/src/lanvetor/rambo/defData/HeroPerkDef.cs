/*
 * Holds a perk's battleRole and type as strings. Both are required and converted with the
 * runtime's toString, and neither changes after construction.
 */
namespace lanvetor.rambo.defData {
	public class HeroPerkDef {
		protected string _battleRole;
		protected string _type;
		public HeroPerkDef(global::System.Object value) {
			this._battleRole = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battleRole", 1494997198, true));
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		public string type {
			get {
				return  this._get_type();
			}
		}
		public string battleRole {
			get {
				return  this._get_battleRole();
			}
		}
		protected string _get_battleRole() {
			return  this._battleRole;
		}
		protected string _get_type() {
			return  this._type;
		}
	}
}
