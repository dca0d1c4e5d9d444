/*
 * Converts one dynamic value to int through the Haxe runtime, and ClanWarResult_new_711__Fun uses
 * its Delegate as the value validator.
 */
namespace lanvetor.rambo.clanData {
	public class ClanWarResult_new_711__Fun_0 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.clanData.ClanWarResult_new_711__Fun_0 __hx_current;
		
		public ClanWarResult_new_711__Fun_0() : base(1, 1) {
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The int from Delegate is widened to double to fit this float-returning slot.
			object v2 = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			return this.Delegate(v2);
		}
		
		
		public int Delegate(object v2) {
			return global::haxe.lang.Runtime.toInt(v2);
		}
		
	}
}
