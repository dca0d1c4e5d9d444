/*
 * Adds dotPercent and spread to the tower definition, both truncated to int. It also overrides the
 * level hook so that each level entry is built as a TimeTowerLevelDef.
 */
namespace lanvetor.rambo.defData {
	public class FlameGunDef : lanvetor.rambo.defData.TowerDef{
		protected int _dotPercent;
		protected int _spread;
		public FlameGunDef(object value) : base(value) {
			this._dotPercent = (int)haxe.lang.Runtime.getField_f(value, "dotPercent", 1154147132, true);
			this._spread = (int)haxe.lang.Runtime.getField_f(value, "spread", 1133691507, true);
		}
		public int spread {
			get {
				return this._get_spread();
			}
		}
		public int dotPercent {
			get {
				return this._get_dotPercent();
			}
		}
		protected int _get_dotPercent() {
			return this._dotPercent;
		}
		/// <summary>
		/// value must be a Haxe Array or the cast throws. The result is a TimeTowerLevelDef array
		/// typed as MapItemLevelDef[] through array covariance, so storing another MapItemLevelDef
		/// subtype into it throws ArrayTypeMismatchException.
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			haxe.root.Array levelsData = (haxe.root.Array)value;
			int count = levelsData.length;
			lanvetor.rambo.defData.TimeTowerLevelDef[] levels = new lanvetor.rambo.defData.TimeTowerLevelDef[count];
			while (count-- > 0) {
				levels[count] = new lanvetor.rambo.defData.TimeTowerLevelDef(levelsData.__get(count));
			}
			return levels;
		}
		protected int _get_spread() {
			return this._spread;
		}
	}
}
