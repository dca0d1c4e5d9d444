/*
 * Orders tier keys from the highest number to the lowest. Both arguments become strings and are
 * parsed with Std.parseInt, and the results are compared as numbers, with -1 when the first is
 * larger.
 */
namespace evtedor.modules {
	public class OffersModule_getUserTier_535__Fun : global::haxe.lang.Function {
		
		
		public OffersModule_getUserTier_535__Fun() : base(2, 1) {
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			string second = ( (__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(__fn_float2)) : (global::haxe.lang.Runtime.toString(__fn_dyn2)) );
			string first = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			object firstTier = global::haxe.root.Std.parseInt(first);
			object secondTier = global::haxe.root.Std.parseInt(second);
			if (global::haxe.lang.Runtime.eq(firstTier, secondTier)) {
				return 0.0;
			}
			// Example: "10" against "3" gives -1, so "10" comes first, where a plain string
			// comparison would put "3" first.
			if (( global::haxe.lang.Runtime.compare(firstTier, secondTier) > 0 )) {
				return -1.0;
			}
			return 1.0;
		}
		
		
		public static global::evtedor.modules.OffersModule_getUserTier_535__Fun __hx_current;
		
	}
}
