/*
 * Two key functions for the Haxe runtime that turn their single argument into a string and return
 * it unchanged. Each has a static __hx_current slot that can hold a shared instance; nothing in
 * this file fills it.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class SubscriptionData_Dispatch_711__Fun_0 : global::haxe.lang.Function {
		public SubscriptionData_Dispatch_711__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// A number arriving through the float slot is boxed before Runtime.toString, so both
			// argument forms end as strings.
			string k = ((string) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1))) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
		public static SubscriptionData_Dispatch_711__Fun_0 __hx_current;
	}
	/// <summary>
	/// Same behaviour as the Dispatch key function above, as a separate type with its own
	/// shared-instance slot.
	/// </summary>
	public class SubscriptionData_new_711__Fun_0 : global::haxe.lang.Function {
		public SubscriptionData_new_711__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k = ((string) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1))) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
		public static SubscriptionData_new_711__Fun_0 __hx_current;
	}
}
