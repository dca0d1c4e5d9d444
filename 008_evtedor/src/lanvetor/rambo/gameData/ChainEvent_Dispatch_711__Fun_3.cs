/*
 * Value factory for cellsProgress in Dispatch. Delegate builds a new BattleSavedDamage from each
 * raw value, while __hx_invoke1_o uses the boxed float when the dynamic argument is undefined.
 */
namespace lanvetor.rambo.gameData {
	public class ChainEvent_Dispatch_711__Fun_3 : global::haxe.lang.Function {
		public static global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_3 __hx_current;
		
		public ChainEvent_Dispatch_711__Fun_3() : base(1, 0) {
			unchecked {
				}}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) { unchecked {
			return this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1)));
			 }}
		
		
		public global::BattleSavedDamage Delegate(object v) { unchecked {
			return new global::BattleSavedDamage(v);
			 }}
		
		
	}
}
