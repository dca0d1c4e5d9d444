/*
 * Pairs a map item type string with a perk type string. Both are copied from a dynamic object in
 * the constructor and exposed read-only.
 */
namespace lanvetor.rambo.defData;

public partial class MapItemBattlePerkTypeDef {
	protected string _mapItemType;
	protected string _type;
	public MapItemBattlePerkTypeDef(object value) {
		this._mapItemType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mapItemType", 138423337, true));
		this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
	}
	protected string _get_mapItemType() {
		return this._mapItemType;
	}
	protected string _get_type() {
		return this._type;
	}
	public string mapItemType {
		get {
			return this._get_mapItemType();
		}
	}
	public string type {
		get {
			return this._get_type();
		}
	}
}
