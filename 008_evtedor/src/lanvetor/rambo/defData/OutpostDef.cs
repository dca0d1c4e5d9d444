  /*
   * Specializes MapItemDef so that every raw level entry becomes an OutpostLevelDef.
   */
  using System;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class OutpostDef : lanvetor.rambo.defData.MapItemDef {
		public OutpostDef(object value ) : base(((object) (value) )) {
		}
		
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels ( object value ) {
			global::haxe.root.Array levels = ((global::haxe.root.Array) (value) );
			int count = levels.length;
			global::lanvetor.rambo.defData.OutpostLevelDef[] result = new global::lanvetor.rambo.defData.OutpostLevelDef[count];
			// Filled from the last index down; the OutpostLevelDef[] is returned as
			// MapItemLevelDef[] through array covariance.
			while (count-- > 0) {
				result[count] = new global::lanvetor.rambo.defData.OutpostLevelDef(levels.__get(count));
			}
			return result;
		}
		
	}
}
