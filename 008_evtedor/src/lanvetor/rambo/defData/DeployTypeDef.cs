/*
 * Reads a deploy type from a dynamic object. The "defaultType" and "name" fields become strings,
 * and the optional "units" object becomes a string-to-string dictionary with one entry per field.
 * All values are set once in the constructor and read through getter properties.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DeployTypeDef{
		public DeployTypeDef(object value){
			this._defaultType = haxe.lang.Runtime.toString(((object) (haxe.lang.Runtime.getField(value, "defaultType", 516418587, true)) ));
			this._name = haxe.lang.Runtime.toString(((object) (haxe.lang.Runtime.getField(value, "name", 1224700491, true)) ));
			// When "units" is absent no dictionary is built, so units reads as null rather than as
			// an empty dictionary.
			if (haxe.root.Reflect.hasField(value, "units")){
				object unitsValue = haxe.lang.Runtime.getField(value, "units", 652700015, true);
				System.Collections.Generic.Dictionary<string, string> _dic_unitsValue = new System.Collections.Generic.Dictionary<string, string>();
				{
					int fieldIndex = 0;
					haxe.root.Array fieldNames = haxe.root.Reflect.fields(unitsValue);
					while (( (fieldIndex < fieldNames.length) )){
						string fieldName = haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
						fieldIndex++;
						// Each key is the field name as listed by Reflect.fields, and each value
						// is that field's content converted by Runtime.toString.
						_dic_unitsValue.Add(((string) (fieldName) ), haxe.lang.Runtime.toString(((object) (haxe.root.Reflect.field(unitsValue, fieldName)) )));
					}
				}
				this._units = _dic_unitsValue;
			}
			
			;
		}
		
		
		protected string _defaultType;
		public string defaultType{
			get{
				return this._get_defaultType();
			}
			
		}
		
		
		protected string _name;
		public string name{
			get{
				return this._get_name();
			}
			
		}
		
		
		protected System.Collections.Generic.Dictionary<string, string> _units;
		public System.Collections.Generic.Dictionary<string, string> units{
			get{
				return this._get_units();
			}
			
		}
		
		
		protected string _get_defaultType(){
			return this._defaultType;
		}
		
		
		protected string _get_name(){
			return this._name;
		}
		
		
		protected System.Collections.Generic.Dictionary<string, string> _get_units(){
			return this._units;
		}
		
	}
}
