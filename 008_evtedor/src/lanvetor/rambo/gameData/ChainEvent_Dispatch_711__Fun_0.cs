/*
 * Key parser for the squads dictionary that Dispatch rebuilds. Delegate turns a string key into an
 * int with Std.parseInt then Runtime.toInt. __hx_invoke1_f stringifies whichever argument is
 * defined and returns the int as a double.
 */
namespace lanvetor.rambo.gameData {
	public class ChainEvent_Dispatch_711__Fun_0 : global::haxe.lang.Function {
		public static global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_0 __hx_current;
		
		public ChainEvent_Dispatch_711__Fun_0() : base(1, 1) {
			unchecked {
				}}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) { unchecked {
			return ((double) (this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1))))) );
			 }}
		
		
		public int Delegate(string k2) { unchecked {
			return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k2));
			 }}
		
		
	}
}
