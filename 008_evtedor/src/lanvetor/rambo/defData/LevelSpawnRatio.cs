/*
 * Reads a minimum level and two integer values, pve and pvp, from required keys. The values are
 * stored as given, not normalized, e.g. pve 3 and pvp 1 stay 3 and 1.
 */
namespace lanvetor.rambo.defData {
public class LevelSpawnRatio  {
	
	public LevelSpawnRatio(object value) {
		this._minLevel = (int) haxe.lang.Runtime.getField_f(value, "minLevel", 1771733650, true);
		this._pve = (int) haxe.lang.Runtime.getField_f(value, "pve", 5596063, true);
		this._pvp = (int) haxe.lang.Runtime.getField_f(value, "pvp", 5596074, true);
	}
	
	
	public int pvp {
		get { return this._get_pvp(); }
	}
	
	public int pve {
		get { return this._get_pve(); }
	}
	
	public int minLevel {
		get { return this._get_minLevel(); }
	}
	
	
	protected int _get_minLevel() {
		return this._minLevel;
	}
	
	protected int _get_pve() {
		return this._pve;
	}
	
	protected int _get_pvp() {
		return this._pvp;
	}
	
	protected int _minLevel;
	
	protected int _pve;
	
	protected int _pvp;
	
}
}
