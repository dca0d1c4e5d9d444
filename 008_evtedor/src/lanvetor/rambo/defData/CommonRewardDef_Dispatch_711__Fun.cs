/*
 * A one-argument haxe.lang.Function that chooses its argument, converts it through Runtime.toInt
 * and returns the int as a double.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class CommonRewardDef_Dispatch_711__Fun : global::haxe.lang.Function {
		
		public CommonRewardDef_Dispatch_711__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// Runtime.undefined here means the value came in the double parameter, so that
				// double is boxed instead.
				object a = ((object) ((((object) ((global::haxe.lang.Runtime.eq(__fn_dyn1, ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ))) )) ));
				return Delegate(a);
			}
		}
		
		
		public int Delegate(object v3) {
			unchecked {
				return ((int) (global::haxe.lang.Runtime.toInt(((object) (v3) ))) );
			}
		}
		
		public static global::lanvetor.rambo.defData.CommonRewardDef_Dispatch_711__Fun __hx_current;
	}
}
