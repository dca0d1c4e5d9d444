/*
 * Returns its one argument as a string, whether the caller passed it in the numeric slot or in the
 * dynamic slot.
 */
namespace lanvetor.rambo.gameData {
	public class PlayerData_new_711__Fun_58 : haxe.lang.Function {
		public     PlayerData_new_711__Fun_58() : base(1, 0) {
		}
		
		public static PlayerData_new_711__Fun_58 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Runtime.undefined in the dynamic slot means the value arrived as the double, which
			// is boxed before being stringified.
			string k22 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) ) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
			return this.Delegate(k22);
		}
		
		
		public   string Delegate(string k22) {
			return k22;
		}
		
	}
}
