/*
 * Extends MapItemLevelDef parsing with one string, clanBaseLocation, which is read from the same
 * object after the base constructor has run.
 */
namespace lanvetor.rambo.defData;

public partial class LockedAreaLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef {
	protected string _clanBaseLocation;
	public LockedAreaLevelDef(object value) : base(value) {
		this._clanBaseLocation = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanBaseLocation", 1064642652, true));
	}
	protected string _get_clanBaseLocation() {
		return this._clanBaseLocation;
	}
	public string clanBaseLocation {
		get {
			return this._get_clanBaseLocation();
		}
	}
}
