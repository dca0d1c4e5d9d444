/*
 * Reuses MapItemDef parsing and changes only how the levels are built: each level object becomes a
 * LockedAreaLevelDef.
 */
namespace lanvetor.rambo.defData;
using System;

public partial class LockedAreaDef : global::lanvetor.rambo.defData.MapItemDef {
	public LockedAreaDef(object value) : base(value) {
	}
	override protected global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
		 global::haxe.root.Array levelValues = ((global::haxe.root.Array)(value));
		 int levelCount = levelValues.length;
		 // The array is created as LockedAreaLevelDef[] and returned as MapItemLevelDef[] through
		 // array covariance. Storing any other kind of MapItemLevelDef into it later throws
		 // ArrayTypeMismatchException.
		 global::lanvetor.rambo.defData.LockedAreaLevelDef[] levels = new global::lanvetor.rambo.defData.LockedAreaLevelDef[levelCount];
		while ((levelCount-- > 0)) {
			levels[levelCount] = new global::lanvetor.rambo.defData.LockedAreaLevelDef(levelValues.__get(levelCount));
		}
		return levels;
	}
}
