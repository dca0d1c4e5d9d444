/*
 * Acts as a one-argument haxe.lang.Function that returns its argument converted to an int, carried
 * back as a double.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class CommonRewardDef_new_711__Fun_5 : global::haxe.lang.Function {
		
		public CommonRewardDef_new_711__Fun_5() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// If the dynamic slot equals Runtime.undefined the number arrived in the double
				// parameter, so that is boxed and used.
				object v = ((object) ((((object) ((global::haxe.lang.Runtime.eq(__fn_dyn1, ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ))) )) ));
				return Delegate(v);
			}
		}
		
		
		public int Delegate(object v) {
			unchecked {
				return ((int) (global::haxe.lang.Runtime.toInt(((object) (v) ))) );
			}
		}
		
		public static global::lanvetor.rambo.defData.CommonRewardDef_new_711__Fun_5 __hx_current;
	}
}
