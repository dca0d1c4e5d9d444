  /*
   * Specializes MapItemDef so that each entry of the raw levels array becomes an ObstacleLevelDef.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class ObstacleDef : lanvetor.rambo.defData.MapItemDef {
		public ObstacleDef(object value ) : base(value) {
		}
		
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels ( object value ) {
			global::haxe.root.Array levels = ((global::haxe.root.Array) (value) );
			int count = levels.length;
			global::lanvetor.rambo.defData.ObstacleLevelDef[] result = new global::lanvetor.rambo.defData.ObstacleLevelDef[count];
			// Filled back to front, which keeps source order; the ObstacleLevelDef[] is returned
			// as the base element type through array covariance.
			while (count-- > 0) {
				result[count] = new global::lanvetor.rambo.defData.ObstacleLevelDef(levels.__get(count));
			}
			return result;
		}
		
	}
}
