/*
 * Returns its string argument unchanged, so used as a key function it leaves keys as they are.
 */
namespace lanvetor.rambo.clanData {
	public class DonateLog_Dispatch_711__Fun_0 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.clanData.DonateLog_Dispatch_711__Fun_0 __hx_current;
		
		public DonateLog_Dispatch_711__Fun_0() : base(1, 0) {
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Either slot ends up as a string: a float argument such as 7.0 goes through
			// Runtime.toString, and so does an object argument, before Delegate returns it
			// untouched.
			string k = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((string) (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) ) : ((string) (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
