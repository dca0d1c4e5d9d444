/*
 * Airport map item whose only addition to MapItemDef is an _init_levels override that builds
 * AirportLevelDef entries from the raw levels array.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData {
	public class AirportDef : global::lanvetor.rambo.defData.MapItemDef {

		public AirportDef(object value) : base(value) {
		}

		protected override global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			global::haxe.root.Array<object> levelsSource = ((global::haxe.root.Array<object>) (value) );
			 int levelCount = levelsSource.length;
			// The array is created as AirportLevelDef[] and returned as MapItemLevelDef[] through
			// array covariance. Storing any other level type into it later throws
			// ArrayTypeMismatchException.
			global::lanvetor.rambo.defData.AirportLevelDef[] levels = new global::lanvetor.rambo.defData.AirportLevelDef[levelCount];
			while (((levelCount)-- > 0)) {
				levels[levelCount] = new global::lanvetor.rambo.defData.AirportLevelDef(levelsSource.__get(levelCount));
			}
			return levels;
		}
		
	}
}
