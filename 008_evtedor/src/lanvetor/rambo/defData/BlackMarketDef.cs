/*
 * Black market map item that, like the airport, only overrides _init_levels, so that each raw
 * level becomes a BlackMarketLevelDef.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class BlackMarketDef : global::lanvetor.rambo.defData.MapItemDef {

		public BlackMarketDef(object value) : base(value) {
		}

		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			global::haxe.root.Array<object> levelsSource = ((global::haxe.root.Array<object>) (value) );
			 int levelCount = levelsSource.length;
			// Elements are built in reverse index order but stored at their own indices, so level
			// order matches the source. The array is returned as MapItemLevelDef[] through
			// covariance.
			global::lanvetor.rambo.defData.BlackMarketLevelDef[] levels = new global::lanvetor.rambo.defData.BlackMarketLevelDef[levelCount];
			while (((levelCount)-- > 0)) {
				levels[levelCount] = new global::lanvetor.rambo.defData.BlackMarketLevelDef(levelsSource.__get(levelCount));
			}
			return levels;
		}
		
	}
}
