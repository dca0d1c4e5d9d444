/*
 * Builds free-chest settings from a dynamic object. Each field of its "regular" object becomes one
 * dictionary entry: the field name is parsed as an integer key, and the field's value is wrapped
 * in a FreeChestsDef. The dictionary is built once in the constructor and returned by the regular
 * property.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DefData_freeChestSettings{
		public DefData_freeChestSettings(object value){
			object regularValue = haxe.lang.Runtime.getField(value, "regular", 42488412, true);
			System.Collections.Generic.Dictionary<int, FreeChestsDef> _dic_regular = new System.Collections.Generic.Dictionary<int, FreeChestsDef>();
			{
				int fieldIndex = 0;
				haxe.root.Array fieldNames = haxe.root.Reflect.fields(regularValue);
				while (( (fieldIndex < fieldNames.length) )){
					string fieldName = haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
					fieldIndex++;
					// A field named "3" becomes key 3; Dictionary.Add throws if two field names
					// parse to the same integer.
					_dic_regular.Add((haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(fieldName))), new lanvetor.rambo.defData.FreeChestsDef(haxe.root.Reflect.field(regularValue, fieldName)));
				}
			}
			this._regular = _dic_regular;
			;
		}
		protected System.Collections.Generic.Dictionary<int, FreeChestsDef> _regular;
		public System.Collections.Generic.Dictionary<int, FreeChestsDef> regular{
			get{
				return this._get_regular();
			}
			
		}
		
		protected System.Collections.Generic.Dictionary<int, FreeChestsDef> _get_regular(){
			return this._regular;
		}
		
	}
}
