/*
 * Turns one dynamic argument into an int with Runtime.toInt and returns it through the
 * double-returning invoke slot.
 */
namespace lanvetor.rambo.clanData {
	public class DonateLog_new_711__Fun : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.clanData.DonateLog_new_711__Fun __hx_current;
		
		public DonateLog_new_711__Fun() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// A numeric call leaves the object slot as Runtime.undefined, so the float argument is
			// boxed and converted instead.
			object v = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		
		public int Delegate(object v) {
			return global::haxe.lang.Runtime.toInt(v);
		}
		
	}
}
