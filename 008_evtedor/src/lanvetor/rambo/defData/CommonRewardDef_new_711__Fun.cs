/*
 * A one-argument haxe.lang.Function: __hx_invoke1_f selects the argument, Delegate converts it
 * with Runtime.toInt, and the int returns as a double.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class CommonRewardDef_new_711__Fun : global::haxe.lang.Function {
		
		public CommonRewardDef_new_711__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// Falls back to the boxed double whenever the dynamic slot compares equal to
				// Runtime.undefined.
				object a = ((object) ((((object) ((global::haxe.lang.Runtime.eq(__fn_dyn1, ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ))) )) ));
				return Delegate(a);
			}
		}
		
		
		public int Delegate(object v3) {
			unchecked {
				return ((int) (global::haxe.lang.Runtime.toInt(((object) (v3) ))) );
			}
		}
		
		public static global::lanvetor.rambo.defData.CommonRewardDef_new_711__Fun __hx_current;
	}
}
