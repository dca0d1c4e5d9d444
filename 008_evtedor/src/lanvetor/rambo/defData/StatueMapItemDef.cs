/*
 * Adds a string statue field to a map item definition and gives the base class a way to turn the
 * raw levels array into level definitions.
 */
using System;
using haxe.lang;
using lanvetor.rambo;
using lanvetor.rambo.defData;

namespace lanvetor.rambo.defData {
	public class StatueMapItemDef : MapItemDef {
		public  StatueMapItemDef(object value) : base(value) {
			this._statue = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "statue", 100394788, true));
		}
		
		
		protected string _statue;
		public string statue {
			get {
				return this._get_statue();
			}
		}
		
		
		/// <summary>
		/// Each level object is created by ChildClassFactory from the MapItemLevelDef type name,
		/// and the cast throws if the result is of another type. Order is kept, and an empty array
		/// gives no levels.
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
		
		
		protected string _get_statue() {
			return this._statue;
		}
	}
}
