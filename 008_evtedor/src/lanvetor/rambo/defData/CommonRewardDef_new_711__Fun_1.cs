/*
 * Turns one argument into an int through Runtime.toInt and hands it back through
 * haxe.lang.Function's one-argument entry point, which returns a double.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class CommonRewardDef_new_711__Fun_1 : global::haxe.lang.Function {
		
		public CommonRewardDef_new_711__Fun_1() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// Runtime.eq against undefined decides the source: the double parameter if
				// undefined, else the dynamic value unchanged.
				object v2 = ((object) ((((object) ((global::haxe.lang.Runtime.eq(__fn_dyn1, ((object) (global::haxe.lang.Runtime.undefined) )) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ))) )) ));
				return Delegate(v2);
			}
		}
		
		
		public int Delegate(object v2) {
			unchecked {
				return ((int) (global::haxe.lang.Runtime.toInt(((object) (v2) ))) );
			}
		}
		
		public static global::lanvetor.rambo.defData.CommonRewardDef_new_711__Fun_1 __hx_current;
	}
}
