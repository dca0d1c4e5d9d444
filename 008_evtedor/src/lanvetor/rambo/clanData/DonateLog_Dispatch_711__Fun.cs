/*
 * Converts one dynamic value, boxed or passed as a float, to int with Runtime.toInt and returns it
 * through the float-returning invoke slot.
 */
namespace lanvetor.rambo.clanData {
	public class DonateLog_Dispatch_711__Fun : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.clanData.DonateLog_Dispatch_711__Fun __hx_current;
		
		public DonateLog_Dispatch_711__Fun() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// When the object slot holds Runtime.undefined the argument came as a number, so the
			// float is boxed instead.
			object v = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		
		public int Delegate(object v) {
			return global::haxe.lang.Runtime.toInt(v);
		}
		
	}
}
