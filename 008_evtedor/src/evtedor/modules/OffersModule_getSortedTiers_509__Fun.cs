/*
 * Orders product keys by price, lowest first. Each argument becomes a key string, the key's entry
 * is looked up in productValues, and the two usdPrice values are compared after conversion to int,
 * giving 0, 1 or -1.
 */
namespace evtedor.modules {
	public class OffersModule_getSortedTiers_509__Fun : global::haxe.lang.Function {
		
		
		public OffersModule_getSortedTiers_509__Fun(object productValues) : base(2, 1) {
			this.productValues = productValues;
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			// A key arrives either boxed in the dynamic slot or as a raw number in the float slot.
			// An undefined dynamic slot means the float slot holds the key.
			string second = ( (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(__fn_float2)) : (global::haxe.lang.Runtime.toString(__fn_dyn2)) );
			string first = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			int firstPrice = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.productValues, first), "usdPrice", 698045539, true)) );
			int secondPrice = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.productValues, second), "usdPrice", 698045539, true)) );
			// Example: prices 3 and 5 give -1, so the first key sorts before the second. Prices
			// 4.2 and 4.9 both become 4 and count as equal.
			if (( firstPrice == secondPrice )) {
				return 0.0;
			}
			if (( firstPrice > secondPrice )) {
				return 1.0;
			}
			return -1.0;
		}
		
		
		public object productValues;
		
	}
}
