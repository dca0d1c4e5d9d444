/*
 * Passes a cost key through unchanged, serving as the key converter that
 * ContractLevelInfo.Dispatch gives its dictionary.
 */
namespace lanvetor.rambo.gameData {
	public class ContractLevelInfo_Dispatch_711__Fun_0 : global::haxe.lang.Function {
		
		
		public static ContractLevelInfo_Dispatch_711__Fun_0 __hx_current;
		
		
		public ContractLevelInfo_Dispatch_711__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Both argument forms are turned into a string first, so a numeric key reaches
			// Delegate as a string.
			string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
		
	}
}
