/*
 * Turns a query result into a string-to-int map of costs and an int count. Every field name of the
 * "cost" object becomes a key holding its converted number, and "count" is stored as an int. Both
 * values are set only in the constructor.
 */
namespace lanvetor.rambo.client.queries {
	public class ReturnType_getUnitsHireCostAndCount {
		
		public ReturnType_getUnitsHireCostAndCount(object value) {
			unchecked {
				System.Collections.Generic.Dictionary<string, int> hx__default = new System.Collections.Generic.Dictionary<string, int>();
				int _g1 = 0;
				// Keys follow the names Reflect.fields returns; for example, cost {x: 1} yields
				// one entry x→1, and the object is fetched again with getField for each field's
				// value.
				haxe.root.Array _g = haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true));
				while (_g1 < _g.length) {
					string field = global::haxe.lang.Runtime.toString(_g.__get(_g1));
					++_g1;
					// Dictionary.Add throws ArgumentException if the same name appears twice.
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
