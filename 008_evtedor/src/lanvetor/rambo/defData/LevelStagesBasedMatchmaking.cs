/*
 * Wraps an optional LevelStagesClause. Without a levelStages key the property returns null;
 * otherwise the clause reads its own data, including its levels array.
 */
namespace lanvetor.rambo.defData {
public class LevelStagesBasedMatchmaking  {
	
	public LevelStagesBasedMatchmaking(object value) {
		if (haxe.root.Reflect.hasField(value, "levelStages")) {
			this._levelStages =  new lanvetor.rambo.defData.LevelStagesClause(haxe.lang.Runtime.getField(value, "levelStages", 1291354265, true));
		}
	}
	
	
	public LevelStagesClause levelStages {
		get { return this._get_levelStages(); }
	}
	
	
	protected LevelStagesClause _get_levelStages() {
		return this._levelStages;
	}
	
	protected LevelStagesClause _levelStages;
	
}
}
