/*
 * A map item definition with no fields of its own. It only tells the base class how to build its
 * levels from the raw array.
 */
using System;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class SupplyMapItemDef : MapItemDef {
		public  SupplyMapItemDef(object value) : base(value) {
		}
		
		
		/// <summary>
		/// Each level comes from ChildClassFactory with the MapItemLevelDef type name, at the
		/// matching index, and a result of another type makes the cast throw.
		/// </summary>
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
			{
				haxe.root.Array tmp = ((haxe.root.Array) (value) );
				int len = tmp.length;
				lanvetor.rambo.defData.MapItemLevelDef[] tmp1 = new lanvetor.rambo.defData.MapItemLevelDef[len];
				while ((len-- > 0)) {
					tmp1[len] = ((lanvetor.rambo.defData.MapItemLevelDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", tmp.__get(len))) );
				}
				
				return tmp1;
			}
		}
	}
}
