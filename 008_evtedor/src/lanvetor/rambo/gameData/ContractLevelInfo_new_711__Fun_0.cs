/*
 * Returns a cost key unchanged, serving as the key converter that the ContractLevelInfo
 * constructor gives its dictionary.
 */
namespace lanvetor.rambo.gameData {
	public class ContractLevelInfo_new_711__Fun_0 : global::haxe.lang.Function {
		
		
		public static ContractLevelInfo_new_711__Fun_0 __hx_current;
		
		
		public ContractLevelInfo_new_711__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Both argument forms become a string before Delegate sees them, so a numeric key is
			// passed on as a string.
			string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
		
	}
}
