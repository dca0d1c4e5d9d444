/*
 * Converts a raw cost value to int through Runtime.toInt, serving as the value converter that
 * ContractLevelInfo.Dispatch gives its dictionary.
 */
namespace lanvetor.rambo.gameData {
	public class ContractLevelInfo_Dispatch_711__Fun : global::haxe.lang.Function {
		
		
		public static ContractLevelInfo_Dispatch_711__Fun __hx_current;
		
		
		public ContractLevelInfo_Dispatch_711__Fun() : base(1, 1) {
		}
		
		
		/// <summary>
		/// When the dynamic argument is the undefined marker, the float argument is boxed and used
		/// in its place.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public int Delegate(object v) {
			return global::haxe.lang.Runtime.toInt(v);
		}
		
		
	}
}
