/*
 * Wraps the required rank of a rank-greater-than restriction, read as a double and truncated, so
 * 2.7 gives 2.
 */
namespace lanvetor.rambo.defData {
	public class HeroRestrictionDef_HeroRankGreaterThanRestriction {
		protected int _rank;
		public HeroRestrictionDef_HeroRankGreaterThanRestriction(global::System.Object value) {
			this._rank = (int) global::haxe.lang.Runtime.getField_f(value, "rank", 1269058988, true);
		}
		public int rank {
			get {
				return  this._get_rank();
			}
		}
		protected int _get_rank() {
			return  this._rank;
		}
	}
}
