/*
 * Picks the one argument from whichever slot holds it, turns it into an int with Runtime.toInt and
 * returns that as a double.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class CommonRewardDef_Dispatch_711__Fun_1 : global::haxe.lang.Function {
		
		public CommonRewardDef_Dispatch_711__Fun_1() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// When the dynamic slot holds Runtime.undefined, the double parameter carries the
				// value and gets boxed.
				object v2 = ((object) ((((object) ((global::haxe.lang.Runtime.eq(__fn_dyn1, ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ))) )) ));
				return Delegate(v2);
			}
		}
		
		
		public int Delegate(object v2) {
			unchecked {
				return ((int) (global::haxe.lang.Runtime.toInt(((object) (v2) ))) );
			}
		}
		
		public static global::lanvetor.rambo.defData.CommonRewardDef_Dispatch_711__Fun_1 __hx_current;
	}
}
