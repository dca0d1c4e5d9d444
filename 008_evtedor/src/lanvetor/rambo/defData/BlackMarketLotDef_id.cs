/*
 * Identifies a black market lot by up to three optional string ids: chest, consumable and
 * heroPart. Each is null when its key is missing. Nothing in the constructor checks how many are
 * set, so readers decide which non-null id applies.
 */
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BlackMarketLotDef_id {

		public BlackMarketLotDef_id(object value) {
			if (global::haxe.root.Reflect.hasField(value, "chest")) {
				this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "consumable")) {
				this._consumable = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "consumable", 1612784803, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
		}
		
		protected string _heroPart;
		
		public string heroPart { get {
			return this._get_heroPart();
		} }
		
		protected string _get_heroPart() {
			return this._heroPart;
		}
		
		
		protected string _consumable;
		
		public string consumable { get {
			return this._get_consumable();
		} }
		
		protected string _get_consumable() {
			return this._consumable;
		}
		
		
		protected string _chest;
		
		public string chest { get {
			return this._get_chest();
		} }
		
		protected string _get_chest() {
			return this._chest;
		}
		
		
	}
}
