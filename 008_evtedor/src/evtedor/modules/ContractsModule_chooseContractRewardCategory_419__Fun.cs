/*
 * Wraps a one-argument function that reads an object's "weight" field and returns it as a whole
 * number.
 */
namespace evtedor.modules{
	public class ContractsModule_chooseContractRewardCategory_419__Fun : global::haxe.lang.Function {
		
		public ContractsModule_chooseContractRewardCategory_419__Fun() : base(1,1) {
		}
		#line 377 "src/rambo/modules/ContractsModule.hx"
		public override  double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			#line 377 "src/rambo/modules/ContractsModule.hx"
			// The numeric argument is boxed and used only when the dynamic argument is the
			// runtime's undefined marker.
			object a = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			#line 377 "src/rambo/modules/ContractsModule.hx"
			// Casting to int truncates, so a weight of 2.7 returns 2.0.
			return ((double) ((int) (global::haxe.lang.Runtime.getField_f(a, "weight", (int) 27685240, true)) ) );
		}
		public static ContractsModule_chooseContractRewardCategory_419__Fun __hx_current;
	}
}
