/*
 * Key parser for cellsProgress in Dispatch, turning each string key into an int with Std.parseInt
 * and Runtime.toInt. __hx_invoke1_f stringifies the defined argument and returns the int as a
 * double.
 */
namespace lanvetor.rambo.gameData {
	public class ChainEvent_Dispatch_711__Fun_4 : global::haxe.lang.Function {
		public static global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_4 __hx_current;
		
		public ChainEvent_Dispatch_711__Fun_4() : base(1, 1) {
			unchecked {
				}}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) { unchecked {
			return ((double) (this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1))))) );
			 }}
		
		
		public int Delegate(string k) { unchecked {
			return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k));
			 }}
		
		
	}
}
