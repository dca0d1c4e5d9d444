/*
 * Exposes integer conversion as a callable function object: a one-argument invoke passes its input
 * to Delegate, which converts it with the runtime's toInt.
 */
using System;
using global::haxe.lang;
namespace lanvetor.rambo.gameData{
	public class SubscriptionData_Dispatch_711__Fun : global::haxe.lang.Function {
		public    SubscriptionData_Dispatch_711__Fun() : base(1, 1) {
			
		}
		
		
		public  override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The undefined marker in the dynamic slot means the value came in the float slot, so
			// that one is boxed instead.
			global::System.Object v = ((global::System.Object) (((global::System.Object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined)?((global::System.Object) (__fn_float1)):((global::System.Object) (__fn_dyn1)))) ) );
			return ((double) (((double) (this.Delegate(v)) )) );
		}
		
		
		public  int Delegate(object v) {
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		public static SubscriptionData_Dispatch_711__Fun __hx_current;
		
	}
}
