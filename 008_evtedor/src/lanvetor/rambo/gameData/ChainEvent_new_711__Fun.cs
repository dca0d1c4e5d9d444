/*
 * Squad value factory for the ChainEvent constructor, with one instance cached in __hx_current.
 * Delegate creates the object through ChildClassFactory by Squad's type name and casts it.
 * __hx_invoke1_o substitutes the boxed float for an undefined dynamic argument.
 */
namespace lanvetor.rambo.gameData {
	public class ChainEvent_new_711__Fun : global::haxe.lang.Function {
		public static global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun __hx_current;
		
		public ChainEvent_new_711__Fun() : base(1, 0) {
			unchecked {
				}}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) { unchecked {
			return this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1)));
			 }}
		
		
		public global::lanvetor.rambo.gameData.Squad Delegate(object v2) { unchecked {
			return ((global::lanvetor.rambo.gameData.Squad) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.Squad", v2)) );
			 }}
		
		
	}
}
