/*
 * Copies the "costs" array of a dynamic object into an int array, element by element, and exposes
 * it through a read-only property.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DefData_renameSettings{
		public DefData_renameSettings(object value){
			haxe.root.Array costsValue = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "costs", 1247921542, true)) );
			int costsValueN = costsValue.length;
			int[] _arr_costs = new int[costsValueN];
			// Walks from the last index down to zero, so each cost keeps its source position; an
			// empty source gives an empty array.
			while (( (costsValueN-- > 0) )){
				_arr_costs[costsValueN] = ((int) (haxe.lang.Runtime.toInt(costsValue.__get(costsValueN))) );
			}
			this._costs = _arr_costs;
			;
		}
		protected int[] _costs;
		public int[] costs{
			get{
				return this._get_costs();
			}
			
		}
		
		protected int[] _get_costs(){
			return this._costs;
		}
		
	}
}
