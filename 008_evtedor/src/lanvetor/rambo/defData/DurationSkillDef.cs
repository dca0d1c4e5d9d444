/*
 * Holds two duration tables read from a dynamic object, "fuseDuration" and "slotLevelDuration".
 * Each is copied into a double array with the same length and order as its source. The arrays are
 * filled once in the constructor and returned by the properties as the same instances, so changes
 * made by a caller are seen by later readers.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DurationSkillDef{
		public DurationSkillDef(object value){
			haxe.root.Array fuseDurationValue = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "fuseDuration", 551470101, true)) );
			int fuseDurationValueN = fuseDurationValue.length;
			double[] _arr_fuseDuration = new double[fuseDurationValueN];
			while (( (fuseDurationValueN-- > 0) )){
				_arr_fuseDuration[fuseDurationValueN] = ((double) (haxe.lang.Runtime.toDouble(fuseDurationValue.__get(fuseDurationValueN))) );
			}
			this._fuseDuration = _arr_fuseDuration;
			// The second table is built the same way but independently of the first, so the two
			// arrays' lengths need not match.
			haxe.root.Array slotLevelDurationValue = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "slotLevelDuration", 19337242, true)) );
			int slotLevelDurationValueN = slotLevelDurationValue.length;
			double[] _arr_slotLevelDuration = new double[slotLevelDurationValueN];
			while (( (slotLevelDurationValueN-- > 0) )){
				_arr_slotLevelDuration[slotLevelDurationValueN] = ((double) (haxe.lang.Runtime.toDouble(slotLevelDurationValue.__get(slotLevelDurationValueN))) );
			}
			this._slotLevelDuration = _arr_slotLevelDuration;
			;
		}
		protected double[] _slotLevelDuration;
		public double[] slotLevelDuration{
			get{
				return this._get_slotLevelDuration();
			}
			
		}
		
		
		protected double[] _fuseDuration;
		public double[] fuseDuration{
			get{
				return this._get_fuseDuration();
			}
			
		}
		
		
		protected double[] _get_fuseDuration(){
			return this._fuseDuration;
		}
		
		
		protected double[] _get_slotLevelDuration(){
			return this._slotLevelDuration;
		}
		
	}
}
