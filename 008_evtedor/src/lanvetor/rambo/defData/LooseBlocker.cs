/*
 * Reads two integer limits, maxLoosings and upperLevel, from a dynamic object. Both arrive as
 * doubles and are truncated toward zero, so 3.7 is stored as 3.
 */
namespace lanvetor.rambo.defData;

public partial class LooseBlocker {
	protected int _maxLoosings;
	protected int _upperLevel;
	public LooseBlocker(object value) {
		this._maxLoosings = ((int)(global::haxe.lang.Runtime.getField_f(value, "maxLoosings", 2101979644, true)));
		this._upperLevel = ((int)(global::haxe.lang.Runtime.getField_f(value, "upperLevel", 871377090, true)));
	}
	protected int _get_maxLoosings() {
		return this._maxLoosings;
	}
	protected int _get_upperLevel() {
		return this._upperLevel;
	}
	public int maxLoosings {
		get {
			return this._get_maxLoosings();
		}
	}
	public int upperLevel {
		get {
			return this._get_upperLevel();
		}
	}
}
