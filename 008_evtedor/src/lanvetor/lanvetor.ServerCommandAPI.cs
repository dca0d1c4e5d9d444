using System;

namespace lanvetor {
	/// <summary>
	/// Wraps the receipt-check reply for a typed callback. A null reply is handed on as a null
	/// result, so the callback must handle null.
	/// </summary>
	public class ServerCommandAPI_CheckPaymentReceipt_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CheckPaymentReceipt_72__Fun(global::System.Action<global::lanvetor.rambo.serverCommands.CheckRecieptResult> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Boxes the number when the object slot holds the undefined marker. Otherwise it uses
			// the object as given.
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			this._callback((((object) (result) == null)) ? (((global::lanvetor.rambo.serverCommands.CheckRecieptResult) (null) )) : new global::lanvetor.rambo.serverCommands.CheckRecieptResult(result));
		}
		
		public global::System.Action<global::lanvetor.rambo.serverCommands.CheckRecieptResult> _callback;
	}
	/// <summary>
	/// Passes the reply to the callback as a bool through Runtime.toBool.
	/// </summary>
	public class ServerCommandAPI_UpdateSrPaymentWalls_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateSrPaymentWalls_72__Fun(global::System.Action<bool> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			this._callback(((bool) (global::haxe.lang.Runtime.toBool(result)) ));
		}
		
		public global::System.Action<bool> _callback;
	}
	/// <summary>
	/// Ignores the reply content and only signals to the callback that the call has completed.
	/// </summary>
	public class ServerCommandAPI_SetSrPaymentData_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SetSrPaymentData_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			this._callback();
		}
		
		public global::System.Action _callback;
	}
}
