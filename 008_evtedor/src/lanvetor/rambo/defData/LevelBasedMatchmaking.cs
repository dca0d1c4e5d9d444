/*
 * Wraps an optional level clause; when the data has no level key, the level property returns null.
 */
namespace lanvetor.rambo.defData {
public class LevelBasedMatchmaking  {
	
	public LevelBasedMatchmaking(object value) {
		if (haxe.root.Reflect.hasField(value, "level")) {
			this._level =  new lanvetor.rambo.defData.LevelClause(haxe.lang.Runtime.getField(value, "level", 1919096196, true));
		}
	}
	
	
	public LevelClause level {
		get { return this._get_level(); }
	}
	
	
	protected LevelClause _get_level() {
		return this._level;
	}
	
	protected LevelClause _level;
	
}
}
