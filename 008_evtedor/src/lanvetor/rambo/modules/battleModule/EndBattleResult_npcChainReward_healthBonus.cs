/*
 * Reads a percentage and a points value from a dynamic object; both are required, read without
 * presence checks, and stored as plain ints.
 */
namespace lanvetor.rambo.modules.battleModule {
	public class EndBattleResult_npcChainReward_healthBonus {
		protected int _percentage;
		protected int _points;
		
		public EndBattleResult_npcChainReward_healthBonus(object value) {
			_percentage = (int) haxe.lang.Runtime.getField_f(value, "percentage", 1814860570, true);
			_points = (int) haxe.lang.Runtime.getField_f(value, "points", 1999508003, true);
		}
		
		public int points { get {
			return this._get_points();
		} }
		
		public int percentage { get {
			return this._get_percentage();
		} }
		
		protected int _get_percentage() {
			return this._percentage;
		}
		
		protected int _get_points() {
			return this._points;
		}
		
	}
}
