/*
 * Wraps its one argument in a new EventData, taking the boxed double when the dynamic slot holds
 * Runtime.undefined.
 */
namespace lanvetor.rambo.gameData {
	public class PlayerData_new_711__Fun_61 : haxe.lang.Function {
		public     PlayerData_new_711__Fun_61() : base(1, 0) {
		}
		
		public static PlayerData_new_711__Fun_61 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v20 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ( ((object) (__fn_float1) ) ) : (__fn_dyn1) );
			return this.Delegate(v20);
		}
		
		
		/// <summary>
		/// Each call allocates a fresh EventData; no instance is cached or reused here.
		/// </summary>
		public   global::lanvetor.rambo.gameData.EventData Delegate(object v20) {
			return new global::lanvetor.rambo.gameData.EventData(v20);
		}
		
	}
}
