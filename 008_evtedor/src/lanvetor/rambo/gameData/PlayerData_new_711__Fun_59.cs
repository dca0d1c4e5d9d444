/*
 * Returns its one argument converted to a string by the Haxe runtime, boxing the double first when
 * the dynamic slot holds Runtime.undefined.
 */
namespace lanvetor.rambo.gameData {
	public class PlayerData_new_711__Fun_59 : haxe.lang.Function {
		public     PlayerData_new_711__Fun_59() : base(1, 0) {
		}
		
		public static PlayerData_new_711__Fun_59 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v21 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ( ((object) (__fn_float1) ) ) : (__fn_dyn1) );
			return this.Delegate(v21);
		}
		
		
		/// <summary>
		/// The invoker always passes an object here.
		/// </summary>
		public   string Delegate(object v21) {
			return global::haxe.lang.Runtime.toString(v21);
		}
		
	}
}
