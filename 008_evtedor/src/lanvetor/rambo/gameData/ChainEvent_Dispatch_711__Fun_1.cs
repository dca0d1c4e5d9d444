/*
 * Value factory for the nightmareCells dictionary that Dispatch rebuilds. Delegate wraps each raw
 * value in a new NpcChainNightmareCell, while __hx_invoke1_o passes the boxed float instead
 * whenever the dynamic argument is undefined.
 */
namespace lanvetor.rambo.gameData {
	public class ChainEvent_Dispatch_711__Fun_1 : global::haxe.lang.Function {
		public static global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_1 __hx_current;
		
		public ChainEvent_Dispatch_711__Fun_1() : base(1, 0) {
			unchecked {
				}}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) { unchecked {
			return this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1)));
			 }}
		
		
		public global::lanvetor.rambo.gameData.NpcChainNightmareCell Delegate(object v1) { unchecked {
			return new global::lanvetor.rambo.gameData.NpcChainNightmareCell(v1);
			 }}
		
		
	}
}
