/*
 * Subclasses MapItemDef only to build its levels array, creating each element through
 * ChildClassFactory as a MapItemLevelDef.
 */
using System;

namespace lanvetor.rambo.defData {
public class HeroTombDef : MapItemDef {
	
	public HeroTombDef(object value) : base(value) {
	}
	
	
	protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
		haxe.root.Array a0 =  (haxe.root.Array) value ;
		int _g = a0.length;
		 lanvetor.rambo.defData.MapItemLevelDef[] _g1 = new  lanvetor.rambo.defData.MapItemLevelDef[_g]; 
		// Counting down keeps source order, and an empty array yields an empty one.
		while ((_g > 0)) {
			_g--;
			_g1[_g] =  ((lanvetor.rambo.defData.MapItemLevelDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", a0.__get(_g))) ) ;
		}
		return _g1;
	}
	
}
}
