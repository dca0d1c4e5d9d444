/*
 * Passes its argument back as a string: the invoke override converts either argument slot with
 * Runtime.toString, and Delegate returns the result unchanged.
 */
namespace lanvetor.rambo.clanData {
	public class DonateLog_new_711__Fun_0 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.clanData.DonateLog_new_711__Fun_0 __hx_current;
		
		public DonateLog_new_711__Fun_0() : base(1, 0) {
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// A number such as 2.0 in the float slot is boxed before conversion, and any other
			// argument comes from the object slot.
			string k = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((string) (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) ) : ((string) (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
