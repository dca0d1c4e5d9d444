/*
 * Describes one group used to generate duel modifiers. A required "modifierWeights" object becomes
 * a dictionary from modifier name to integer weight, and an optional "restriction" is built as a
 * RestrictionsDef through ChildClassFactory. Both are filled only in the constructor and read
 * through getter properties.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DuelModifiersGenerationGroup{
		public DuelModifiersGenerationGroup(object value){
			object modifierWeightsValue = haxe.lang.Runtime.getField(value, "modifierWeights", 892095844, true);
			System.Collections.Generic.Dictionary<string, int> _dic_modifierWeights = new System.Collections.Generic.Dictionary<string, int>();
			{
				int fieldIndex = 0;
				haxe.root.Array fieldNames = haxe.root.Reflect.fields(modifierWeightsValue);
				while (( (fieldIndex < fieldNames.length) )){
					string fieldName = haxe.lang.Runtime.toString(fieldNames.__get(fieldIndex));
					fieldIndex++;
					// Each field name becomes a key and its value is converted with Runtime.toInt,
					// so a field "x" holding 5 gives the entry ("x", 5).
					_dic_modifierWeights.Add(((string) (fieldName) ), haxe.lang.Runtime.toInt(((object) (haxe.root.Reflect.field(modifierWeightsValue, fieldName)) )));
				}
			}
			this._modifierWeights = _dic_modifierWeights;
			// Without a "restriction" field nothing is assigned, and restriction reads as null.
			if (haxe.root.Reflect.hasField(value, "restriction")){
				// ChildClassFactory creates the object from its type name, and the result is cast
				// to RestrictionsDef, which throws if the factory returns an instance of an
				// unrelated type.
				this._restriction = ((lanvetor.rambo.defData.RestrictionsDef) (lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", haxe.lang.Runtime.getField(value, "restriction", 996864012, true))) );
			}
			
			;
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _restriction;
		public lanvetor.rambo.defData.RestrictionsDef restriction{
			get{
				return this._get_restriction();
			}
			
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _modifierWeights;
		public System.Collections.Generic.Dictionary<string, int> modifierWeights{
			get{
				return this._get_modifierWeights();
			}
			
		}
		
		
		protected System.Collections.Generic.Dictionary<string, int> _get_modifierWeights(){
			return this._modifierWeights;
		}
		
		
		protected lanvetor.rambo.defData.RestrictionsDef _get_restriction(){
			return this._restriction;
		}
		
	}
}
