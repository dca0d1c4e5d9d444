/*
 * Forwards its single argument, taken from the dynamic slot or the double slot, to Delegate, which
 * converts it with Runtime.toInt and returns that value.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class CommonRewardDef_new_711__Fun_3 : global::haxe.lang.Function {
		
		public CommonRewardDef_new_711__Fun_3() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v1 = ((object) ((((object) ((global::haxe.lang.Runtime.eq(__fn_dyn1, ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ))) )) ));
				return Delegate(v1);
			}
		}
		
		
		public int Delegate(object v1) {
			unchecked {
				// The int result widens implicitly to double when __hx_invoke1_f returns it.
				return ((int) (global::haxe.lang.Runtime.toInt(((object) (v1) ))) );
			}
		}
		
		public static global::lanvetor.rambo.defData.CommonRewardDef_new_711__Fun_3 __hx_current;
	}
}
