/*
 * Reads three required integers: a player level ceiling plus a minimum and a maximum enemy offset.
 * Each is read as a double and truncated toward zero, and nothing checks that minEnemyOffset does
 * not exceed maxEnemyOffset.
 */
namespace lanvetor.rambo.defData {
public class LevelSpawnOffset  {
	
	public LevelSpawnOffset(object value) {
		this._maxEnemyOffset = (int) haxe.lang.Runtime.getField_f(value, "maxEnemyOffset", 1335626679, true);
		this._maxPlayerLevel = (int) haxe.lang.Runtime.getField_f(value, "maxPlayerLevel", 15450655, true);
		this._minEnemyOffset = (int) haxe.lang.Runtime.getField_f(value, "minEnemyOffset", 1814409097, true);
	}
	
	
	public int minEnemyOffset {
		get { return this._get_minEnemyOffset(); }
	}
	
	public int maxPlayerLevel {
		get { return this._get_maxPlayerLevel(); }
	}
	
	public int maxEnemyOffset {
		get { return this._get_maxEnemyOffset(); }
	}
	
	
	protected int _get_maxEnemyOffset() {
		return this._maxEnemyOffset;
	}
	
	protected int _get_maxPlayerLevel() {
		return this._maxPlayerLevel;
	}
	
	protected int _get_minEnemyOffset() {
		return this._minEnemyOffset;
	}
	
	protected int _maxEnemyOffset;
	
	protected int _maxPlayerLevel;
	
	protected int _minEnemyOffset;
	
}
}
