/*
 * A TowerDef with one extra integer, spread. It also overrides level building so that each level
 * object is created through ChildClassFactory and cast to TowerLevelDef.
 */
namespace lanvetor.rambo.defData;
using System;

public partial class MachineGunDef : global::lanvetor.rambo.defData.TowerDef {
	protected int _spread;
	public MachineGunDef(object value) : base(value) {
		// The base constructor runs first and calls _init_levels before this line. While the
		// levels are being built, _spread still holds 0, and the override does not read it.
		this._spread = ((int)(global::haxe.lang.Runtime.getField_f(value, "spread", 1133691507, true)));
	}
	override protected global::lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
		 global::haxe.root.Array levelValues = ((global::haxe.root.Array)(value));
		 int levelCount = levelValues.length;
		 global::lanvetor.rambo.defData.TowerLevelDef[] levels = new global::lanvetor.rambo.defData.TowerLevelDef[levelCount];
		while ((levelCount-- > 0)) {
			// The factory result is cast to TowerLevelDef. If the factory returns another type,
			// the cast throws InvalidCastException.
			object cl = ChildClassFactory.create<object>("lanvetor.rambo.defData.TowerLevelDef", levelValues.__get(levelCount));
			levels[levelCount] = ((global::lanvetor.rambo.defData.TowerLevelDef)(cl));
		}
		return levels;
	}
	protected int _get_spread() {
		return this._spread;
	}
	public int spread {
		get {
			return this._get_spread();
		}
	}
}
