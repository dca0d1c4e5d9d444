/*
 * Records the outcome of a hero boost read from a dynamic object: a cost, the level and experience
 * before and after, and a flag for reaching the maximum level. The constructor reads all six
 * fields unconditionally, so none is optional, and nothing writes them afterwards.
 */
namespace lanvetor.rambo.modules.heroes.heroBoostModule {
	public class BoostResult {
		protected int _cost;
		protected bool _maxLevelReached;
		protected int _newExp;
		protected int _newLevel;
		protected int _oldExp;
		protected int _oldLevel;
		
		public BoostResult(object value) {
			_cost = (int) haxe.lang.Runtime.getField_f(value, "cost", 1103412813, true);
			// The flag goes through the runtime's bool conversion, while the five numeric fields
			// are read with getField_f and cast to int.
			_maxLevelReached = (bool) haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "maxLevelReached", 235029042, true));
			_newExp = (int) haxe.lang.Runtime.getField_f(value, "newExp", 1905750045, true);
			_newLevel = (int) haxe.lang.Runtime.getField_f(value, "newLevel", 363682052, true);
			_oldExp = (int) haxe.lang.Runtime.getField_f(value, "oldExp", 1395772982, true);
			_oldLevel = (int) haxe.lang.Runtime.getField_f(value, "oldLevel", 1496199005, true);
		}
		
		public int oldLevel { get {
			return this._get_oldLevel();
		} }
		
		public int oldExp { get {
			return this._get_oldExp();
		} }
		
		public int newLevel { get {
			return this._get_newLevel();
		} }
		
		public int newExp { get {
			return this._get_newExp();
		} }
		
		public bool maxLevelReached { get {
			return this._get_maxLevelReached();
		} }
		
		public int cost { get {
			return this._get_cost();
		} }
		
		protected int _get_cost() {
			return this._cost;
		}
		
		protected bool _get_maxLevelReached() {
			return this._maxLevelReached;
		}
		
		protected int _get_newExp() {
			return this._newExp;
		}
		
		protected int _get_newLevel() {
			return this._newLevel;
		}
		
		protected int _get_oldExp() {
			return this._oldExp;
		}
		
		protected int _get_oldLevel() {
			return this._oldLevel;
		}
		
	}
}
