/*
 * Wraps the exp value of one experience level, read as a number and truncated to int.
 */
namespace lanvetor.rambo.defData {
	public class ExpLevelDef {
		protected int _exp;
		public ExpLevelDef(object value) {
			this._exp = (int)haxe.lang.Runtime.getField_f(value, "exp", 5049501, true);
		}
		public int exp {
			get {
				return this._get_exp();
			}
		}
		protected int _get_exp() {
			return this._exp;
		}
	}
}
