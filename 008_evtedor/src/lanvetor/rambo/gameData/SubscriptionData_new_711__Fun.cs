/*
 * Wraps integer conversion as a callable function object; a one-argument invoke hands its input to
 * Delegate, and the int result is widened back to double for the caller.
 */
using System;
using global::haxe.lang;
namespace lanvetor.rambo.gameData{
	public class SubscriptionData_new_711__Fun : global::haxe.lang.Function {
		public    SubscriptionData_new_711__Fun() : base(1, 1) {
			
		}
		
		
		public  override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			global::System.Object v = ((global::System.Object) (((global::System.Object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined)?((global::System.Object) (__fn_float1)):((global::System.Object) (__fn_dyn1)))) ) );
			return ((double) (((double) (this.Delegate(v)) )) );
		}
		
		
		/// <summary>
		/// Whatever conversion rules apply come from the runtime's toInt, not from this class.
		/// </summary>
		public  int Delegate(object v) {
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		public static SubscriptionData_new_711__Fun __hx_current;
		
	}
}
