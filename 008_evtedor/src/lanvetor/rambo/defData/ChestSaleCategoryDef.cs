/*
 * Builds a sale category from a dynamic Haxe object, turning each field of its values object into
 * a ChestSaleDef keyed by that field's name and exposed through the values getter.
 */
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
	public class ChestSaleCategoryDef : SaleCategoryDef {
		public ChestSaleCategoryDef( object value ) : base( value ) {
			var valuesObj = haxe.lang.Runtime.getField( value, "values", 1337394146, true );
			var values = new Dictionary< string, ChestSaleDef >();
			var index = 0;
			var fieldNames = haxe.root.Reflect.fields( valuesObj );
			while( index < fieldNames.length ) {
				var fieldName = haxe.lang.Runtime.toString( fieldNames.__get( index ) );
				++index;
				// Add, unlike the indexer, throws on a repeated field name instead of overwriting
				// it.
				values.Add( fieldName, new ChestSaleDef( haxe.root.Reflect.field( valuesObj, fieldName ) ) );
			}
			_values = values;
		}

		protected Dictionary< string, ChestSaleDef > _values;
		public Dictionary< string, ChestSaleDef > values {
			get {
				return _get_values();
			}
		}

		protected Dictionary< string, ChestSaleDef > _get_values() {
			return _values;
		}
	}
}
