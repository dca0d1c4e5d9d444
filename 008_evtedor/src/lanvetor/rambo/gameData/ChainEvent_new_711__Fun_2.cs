/*
 * Key parser for nightmareCells in the ChainEvent constructor. The string key goes through
 * Std.parseInt then Runtime.toInt, so "12" gives 12. __hx_invoke1_f stringifies the defined
 * argument and returns a double.
 */
namespace lanvetor.rambo.gameData {
	public class ChainEvent_new_711__Fun_2 : global::haxe.lang.Function {
		public static global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_2 __hx_current;
		
		public ChainEvent_new_711__Fun_2() : base(1, 1) {
			unchecked {
				}}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) { unchecked {
			return ((double) (this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1))))) );
			 }}
		
		
		public int Delegate(string k1) { unchecked {
			return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1));
			 }}
		
		
	}
}
