/*
 * Copies a query result object into typed fields: each field of its "cost" object becomes an entry
 * in a string-to-int dictionary, and "count" becomes an int. Both are read once in the constructor
 * and exposed through read-only properties.
 */
namespace lanvetor.rambo.client.queries {
	public class ReturnType_calculateClanWarUnitRecruit {
		
		public ReturnType_calculateClanWarUnitRecruit(object value) {
			unchecked {
				System.Collections.Generic.Dictionary<string, int> hx__default = new System.Collections.Generic.Dictionary<string, int>();
				int _g1 = 0;
				// Field names come from Reflect.fields on the "cost" object; for example, cost {a:
				// 2, b: 5} gives entries a→2 and b→5, and an empty cost object gives an empty
				// dictionary.
				haxe.root.Array _g = haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true));
				while (_g1 < _g.length) {
					string field = global::haxe.lang.Runtime.toString(_g.__get(_g1));
					++_g1;
					// "cost" is looked up again for each field's value, and Add throws
					// ArgumentException if a name is already present.
					hx__default.Add(field, ((int) (global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true), field))) ));
				}
				this._cost = hx__default;
				this._count = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true))) );
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _cost;
		
		public global::System.Collections.Generic.Dictionary<string, int> cost {
			get {
				return this._get_cost();
			}
		}
		
		
		protected int _count;
		
		public int count {
			get {
				return this._get_count();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_cost() {
			unchecked {
				return this._cost;
			}
		}
		
		
		protected int _get_count() {
			unchecked {
				return this._count;
			}
		}
		
	}
}
