/*
 * Map item definition for docks, whose _init_levels override builds each level entry as a
 * DockLevelDef.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DockDef : lanvetor.rambo.defData.MapItemDef{
		public DockDef(object value) : base(value){
		}
		
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value){
			// Fills the result from the last index down, so each level stays at its source
			// position.
			haxe.root.Array valueValue = ((haxe.root.Array) (value) );
			int valueValueN = valueValue.length;
			lanvetor.rambo.defData.DockLevelDef[] _arr_valueValue = new lanvetor.rambo.defData.DockLevelDef[valueValueN];
			while (( (valueValueN-- > 0) )){
				_arr_valueValue[valueValueN] = ((lanvetor.rambo.defData.DockLevelDef) (new lanvetor.rambo.defData.DockLevelDef(valueValue.__get(valueValueN))) );
			}
			return _arr_valueValue;
		}
		
	}
}
