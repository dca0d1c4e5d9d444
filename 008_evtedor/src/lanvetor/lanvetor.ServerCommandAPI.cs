/*
 * Adapts typed C# callbacks so the Haxe runtime can call them as one-argument haxe.lang.Function
 * values. Each class stores one Action in its public _callback field. When the runtime calls
 * __hx_invoke1_o, the argument comes from the object slot, or from the double slot (boxed) when
 * the object slot holds Runtime.undefined, and is handed to Delegate. Delegate turns that raw
 * reply into the callback's parameter type: a wrapper object built from it, a bool, a string, or a
 * C# array copied element by element, with null passed through as null. Most classes ignore the
 * value and call a parameterless Action, and the invoke method then returns null to the runtime.
 */
using System;

namespace lanvetor {
	/// <summary>
	/// Turns the raw reply into a commonTypes.CheckRecieptResult for the callback; a null reply
	/// reaches the callback as null instead of being wrapped.
	/// </summary>
	public class ServerCommandAPI_RegisterIap_72__Fun : global::haxe.lang.Function {
		/// <summary>
		/// base(1, 0) declares a one-argument function to the Haxe runtime; the callback is stored
		/// as given, and a null one fails only later, with a NullReferenceException when Delegate
		/// invokes it.
		/// </summary>
		public ServerCommandAPI_RegisterIap_72__Fun(global::System.Action<global::lanvetor.rambo.commonTypes.CheckRecieptResult> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// Entry point the Haxe runtime calls with one argument split across two slots: a number
		/// may arrive in __fn_float1 while __fn_dyn1 holds Runtime.undefined, otherwise __fn_dyn1
		/// carries the value.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Example: a call with the number 3 in the float slot and undefined in the object slot
			// yields a boxed double 3.0; a call with an object yields that object unchanged,
			// including null.
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			// The runtime always receives null here; the reply is delivered only through the
			// callback.
			return null;
		}
		
		
		/// <summary>
		/// Public, so C# code can also call it directly with an already-unwrapped reply, skipping
		/// the undefined check in __hx_invoke1_o.
		/// </summary>
		public void Delegate(object result) {
			// The conditional keeps null out of the CheckRecieptResult constructor; any non-null
			// reply, whatever its shape, is handed to that constructor as is.
			this._callback((((object) (result) == null)) ? (((global::lanvetor.rambo.commonTypes.CheckRecieptResult) (null) )) : new global::lanvetor.rambo.commonTypes.CheckRecieptResult(result));
		}
		
		/// <summary>
		/// Public and not readonly, so it can be swapped after construction; the next invocation
		/// then uses the new delegate.
		/// </summary>
		public global::System.Action<global::lanvetor.rambo.commonTypes.CheckRecieptResult> _callback;
	}
	/// <summary>
	/// Delivers the reply to a bool callback through Runtime.toBool, so the callback gets a plain
	/// C# bool rather than the raw object.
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
			// No null check here, unlike the wrapper-producing adapters; the value, including a
			// boxed double taken from the float slot, goes straight to Runtime.toBool and its
			// conversion rules decide the result.
			this._callback(((bool) (global::haxe.lang.Runtime.toBool(result)) ));
		}
		
		/// <summary>
		/// Action&lt;bool&gt; rather than Action: the only adapter in this file that hands its
		/// callback a bool.
		/// </summary>
		public global::System.Action<bool> _callback;
	}
	/// <summary>
	/// Completion-only adapter: the reply is read and then dropped, so the callback learns only
	/// that the runtime invoked this function.
	/// </summary>
	public class ServerCommandAPI_SetSrPaymentData_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SetSrPaymentData_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// The unwrapping below runs even though Delegate here ignores its argument; its only cost
		/// is boxing the double when the object slot is undefined.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// Runs once per invocation; a reply of null, false or an error-looking object triggers
			// it just the same, since nothing inspects result.
			this._callback();
		}
		
		/// <summary>
		/// Parameterless Action; if it throws, the exception propagates out of Delegate and
		/// __hx_invoke1_o to whoever invoked the function.
		/// </summary>
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// Adapter for ChangeClan's completion callback; the reply value is unwrapped but discarded,
	/// and the parameterless Action runs on each invocation.
	/// </summary>
	public class ServerCommandAPI_ChangeClan_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ChangeClan_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// JoinClan completion adapter with the same shape as ChangeClan's: there is no conversion
	/// step, so no reply value can cause a conversion failure before the callback runs.
	/// </summary>
	public class ServerCommandAPI_JoinClan_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_JoinClan_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// Completion adapter for WithdrawClanRequest; the callback takes no arguments, so the server's
	/// answer cannot be obtained through this class.
	/// </summary>
	public class ServerCommandAPI_WithdrawClanRequest_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_WithdrawClanRequest_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_AcceptClanRequest_72__Fun : global::haxe.lang.Function {
		/// <summary>
		/// Stores the completion Action for AcceptClanRequest; the function is declared to the
		/// runtime as taking one argument even though the Action takes none.
		/// </summary>
		public ServerCommandAPI_AcceptClanRequest_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_RejectClanRequest_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_RejectClanRequest_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// RejectClanRequest's reply is ignored here; the callback fires whether the runtime
			// passed null, a number through the float slot, or an object.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// Completion adapter for ChangeClanMemberRole; Delegate is public and accepts any object, so
	/// direct C# calls may pass null.
	/// </summary>
	public class ServerCommandAPI_ChangeClanMemberRole_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ChangeClanMemberRole_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_ChangeClanLeader_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ChangeClanLeader_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// For ChangeClanLeader the unwrapped value only travels as far as Delegate, which never
		/// reads it; the method then returns null to the runtime.
		/// </summary>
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
	
	/// <summary>
	/// RemoveClanMember completion adapter; invoking the function again runs the callback again, as
	/// nothing here records that it has already fired.
	/// </summary>
	public class ServerCommandAPI_RemoveClanMember_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_RemoveClanMember_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_LeaveClan_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_LeaveClan_72__Fun(global::System.Action _callback) : base(1, 0) {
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
		
		/// <summary>
		/// LeaveClan's callback, set by the constructor and read on every invocation, so replacing
		/// it takes effect at the next call.
		/// </summary>
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// RemoveClan completion adapter: wraps a parameterless Action, dropping whatever the reply
	/// contains.
	/// </summary>
	public class ServerCommandAPI_RemoveClan_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_RemoveClan_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// Same conversion as the RegisterIap adapter: the reply becomes a
	/// commonTypes.CheckRecieptResult, so both callbacks receive one result type.
	/// </summary>
	public class ServerCommandAPI_RegisterSubscription_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_RegisterSubscription_72__Fun(global::System.Action<global::lanvetor.rambo.commonTypes.CheckRecieptResult> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// A null reply is forwarded as a null CheckRecieptResult, so the callback must accept
			// null; a non-null reply produces a fresh wrapper on each invocation.
			this._callback((((object) (result) == null)) ? (((global::lanvetor.rambo.commonTypes.CheckRecieptResult) (null) )) : new global::lanvetor.rambo.commonTypes.CheckRecieptResult(result));
		}
		
		/// <summary>
		/// Typed as Action&lt;CheckRecieptResult&gt; from the commonTypes namespace, which the
		/// constructor signature also requires.
		/// </summary>
		public global::System.Action<global::lanvetor.rambo.commonTypes.CheckRecieptResult> _callback;
	}
	
	/// <summary>
	/// CheckPaymentStatus completion adapter; no status value reaches the callback, because
	/// Delegate passes nothing.
	/// </summary>
	public class ServerCommandAPI_CheckPaymentStatus_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CheckPaymentStatus_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_DonateResources_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_DonateResources_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		/// <summary>
		/// DonateResources' reply object is received here and then unused; only the call to the
		/// parameterless Action remains.
		/// </summary>
		public void Delegate(object result) {
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// TryToCleanLogs completion adapter; whether the attempt succeeded is not forwarded, and the
	/// callback only signals that a reply arrived.
	/// </summary>
	public class ServerCommandAPI_TryToCleanLogs_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_TryToCleanLogs_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// CollectFactoryResources completion adapter; collected amounts in the reply, if any, are not
	/// passed on by Delegate.
	/// </summary>
	public class ServerCommandAPI_CollectFactoryResources_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CollectFactoryResources_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// TryAddHhBases completion adapter holding a parameterless Action; the reply value is
	/// discarded.
	/// </summary>
	public class ServerCommandAPI_TryAddHhBases_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_TryAddHhBases_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_SpeedUpFactoryWithoutOverhead_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SpeedUpFactoryWithoutOverhead_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// Unwraps SpeedUpFactoryWithoutOverhead's single argument, passes it to Delegate, and
		/// returns null to the runtime regardless of what the callback did.
		/// </summary>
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
	
	/// <summary>
	/// SpeedUpFactory completion adapter, separate from the WithoutOverhead one though the code is
	/// identical; each holds its own callback.
	/// </summary>
	public class ServerCommandAPI_SpeedUpFactory_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SpeedUpFactory_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_CreateCarrier_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CreateCarrier_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		/// <summary>
		/// CreateCarrier's reply is not converted, so no carrier data reaches the callback; it only
		/// learns that a reply arrived.
		/// </summary>
		public void Delegate(object result) {
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// BuyCarrierMapItem completion adapter; Delegate ignores the reply, so exceptions can come
	/// only from the callback itself or from a null _callback.
	/// </summary>
	public class ServerCommandAPI_BuyCarrierMapItem_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_BuyCarrierMapItem_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_BuyCarrierMapItemInSlot_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_BuyCarrierMapItemInSlot_72__Fun(global::System.Action _callback) : base(1, 0) {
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
		
		/// <summary>
		/// Callback for BuyCarrierMapItemInSlot; a public field, so callers can read or replace it
		/// on the constructed function object.
		/// </summary>
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// FinishCarrierMapItemBuilding completion adapter; the reply is discarded before the
	/// parameterless callback runs.
	/// </summary>
	public class ServerCommandAPI_FinishCarrierMapItemBuilding_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FinishCarrierMapItemBuilding_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_AbortCarrierMapItemBuilding_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AbortCarrierMapItemBuilding_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// AbortCarrierMapItemBuilding's callback runs with no arguments whatever the reply
			// held.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	public class ServerCommandAPI_UpgradeCarrierMapItem_72__Fun : global::haxe.lang.Function {
		/// <summary>
		/// Keeps UpgradeCarrierMapItem's callback; the arity of 1 given to the base lets the
		/// runtime call __hx_invoke1_o with the single reply.
		/// </summary>
		public ServerCommandAPI_UpgradeCarrierMapItem_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// FinishCarrierMapItemUpgrade completion adapter, same shape as the UpgradeCarrierMapItem
	/// adapter; both drop their replies.
	/// </summary>
	public class ServerCommandAPI_FinishCarrierMapItemUpgrade_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FinishCarrierMapItemUpgrade_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_SpeedupClanMapItemState_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SpeedupClanMapItemState_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// SpeedupClanMapItemState's argument comes from the float slot only when the object slot
		/// is Runtime.undefined; either way the value is then ignored.
		/// </summary>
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
	
	/// <summary>
	/// MoveCarrierMapItem completion adapter with no result conversion.
	/// </summary>
	public class ServerCommandAPI_MoveCarrierMapItem_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_MoveCarrierMapItem_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_SwapCarrierMapItems_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SwapCarrierMapItems_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// SwapCarrierMapItems' callback is invoked synchronously inside __hx_invoke1_o, on
			// whatever thread the runtime calls from.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// PlaceCarrierHero completion adapter; the reply value is dropped.
	/// </summary>
	public class ServerCommandAPI_PlaceCarrierHero_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_PlaceCarrierHero_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_BoostClanHero_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_BoostClanHero_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		/// <summary>
		/// BoostClanHero's Delegate takes an object but never reads it, so a direct call with null
		/// behaves the same as one with a value.
		/// </summary>
		public void Delegate(object result) {
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// FuseClanHero completion adapter; no hero data reaches the callback.
	/// </summary>
	public class ServerCommandAPI_FuseClanHero_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FuseClanHero_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_UpdateClanHeroSkillSlots_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateClanHeroSkillSlots_72__Fun(global::System.Action _callback) : base(1, 0) {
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
		
		/// <summary>
		/// UpdateClanHeroSkillSlots' callback, invoked without arguments once per runtime call.
		/// </summary>
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// UpdateClanHeroRareSkill completion adapter with a parameterless callback.
	/// </summary>
	public class ServerCommandAPI_UpdateClanHeroRareSkill_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateClanHeroRareSkill_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_UpdateClanHeroExpertiseData_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateClanHeroExpertiseData_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// UpdateClanHeroExpertiseData's invoke always answers the runtime with null, as the Action
		/// has no return value to pass back.
		/// </summary>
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
	
	/// <summary>
	/// StartTournament completion adapter; tournament details in the reply, if present, are not
	/// forwarded.
	/// </summary>
	public class ServerCommandAPI_StartTournament_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_StartTournament_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_SetHeroLocked_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SetHeroLocked_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// SetHeroLocked's resulting lock state is not reported back; the callback receives
			// nothing.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// RemoveCarrierHero completion adapter that discards the reply.
	/// </summary>
	public class ServerCommandAPI_RemoveCarrierHero_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_RemoveCarrierHero_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_RemoveUnavailableCarrierHero_72__Fun : global::haxe.lang.Function {
		/// <summary>
		/// Stores RemoveUnavailableCarrierHero's callback without checking it; a null Action
		/// surfaces as a NullReferenceException on first invocation.
		/// </summary>
		public ServerCommandAPI_RemoveUnavailableCarrierHero_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// ResearchPerkPackNextGrade completion adapter; ignores the reply value.
	/// </summary>
	public class ServerCommandAPI_ResearchPerkPackNextGrade_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ResearchPerkPackNextGrade_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_FinalizeResearchPerkGrade_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FinalizeResearchPerkGrade_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// FinalizeResearchPerkGrade's callback fires on every invocation, carrying no grade
			// information.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// StartCraft completion adapter; the parameterless callback is its only output.
	/// </summary>
	public class ServerCommandAPI_StartCraft_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_StartCraft_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_TickCraft_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_TickCraft_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// TickCraft's reply is unwrapped and passed to Delegate, which drops it before calling the
		/// callback.
		/// </summary>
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
	
	/// <summary>
	/// CollectCraft completion adapter; collected items are not passed to the callback, unlike the
	/// chest adapters later in this file, which convert their replies to arrays.
	/// </summary>
	public class ServerCommandAPI_CollectCraft_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CollectCraft_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_AbortCraft_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AbortCraft_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// AbortCraft's callback takes no arguments; the reply is not inspected.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// SpeedupPerkResearch completion adapter with a discarded reply.
	/// </summary>
	public class ServerCommandAPI_SpeedupPerkResearch_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SpeedupPerkResearch_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_UseClanWarReward_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UseClanWarReward_72__Fun(global::System.Action _callback) : base(1, 0) {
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
		
		/// <summary>
		/// UseClanWarReward's callback, the only state this object holds.
		/// </summary>
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// StartClanMatchmaking completion adapter; the callback runs even if the reply is null.
	/// </summary>
	public class ServerCommandAPI_StartClanMatchmaking_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_StartClanMatchmaking_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_StopClanMatchmaking_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_StopClanMatchmaking_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// StopClanMatchmaking's callback; the reply object is not examined.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// TickMatchmaking completion adapter; repeated invocations each run the callback.
	/// </summary>
	public class ServerCommandAPI_TickMatchmaking_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_TickMatchmaking_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_AttackEnemyCarrier_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AttackEnemyCarrier_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		/// <summary>
		/// AttackEnemyCarrier's invoke prefers the object slot, falling back to the boxed number
		/// only when the object slot is Runtime.undefined.
		/// </summary>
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
	
	/// <summary>
	/// AttackEnemyClanMember completion adapter; the battle outcome, if the reply has one, is not
	/// forwarded.
	/// </summary>
	public class ServerCommandAPI_AttackEnemyClanMember_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AttackEnemyClanMember_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_BuyClanWarAttackMaterial_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_BuyClanWarAttackMaterial_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// BuyClanWarAttackMaterial's callback runs after the reply is discarded.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// FinishIncompleteClanWarBattle completion adapter holding a parameterless Action.
	/// </summary>
	public class ServerCommandAPI_FinishIncompleteClanWarBattle_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FinishIncompleteClanWarBattle_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// FinishIncompleteClanHhBattle completion adapter; same code as the ClanWar variant above,
	/// with its own callback.
	/// </summary>
	public class ServerCommandAPI_FinishIncompleteClanHhBattle_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FinishIncompleteClanHhBattle_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_SellBoostConsumables_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SellBoostConsumables_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// SellBoostConsumables' sale result is not passed on; the callback signals only that a
			// reply arrived.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// FinishNpcChain completion adapter; the reply is dropped.
	/// </summary>
	public class ServerCommandAPI_FinishNpcChain_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FinishNpcChain_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_FillNpcChainOpponents_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FillNpcChainOpponents_72__Fun(global::System.Action _callback) : base(1, 0) {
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
		
		/// <summary>
		/// FillNpcChainOpponents' callback; no opponent data is delivered through it.
		/// </summary>
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// TickClanWar completion adapter with no result conversion.
	/// </summary>
	public class ServerCommandAPI_TickClanWar_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_TickClanWar_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_ApplyLastWarResult_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ApplyLastWarResult_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// ApplyLastWarResult's callback fires without arguments whatever the reply held.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// LockMap completion adapter; a null reply, or an undefined object slot, still runs the
	/// callback.
	/// </summary>
	public class ServerCommandAPI_LockMap_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_LockMap_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// UpdateClanMemberLevel completion adapter; no level value is forwarded.
	/// </summary>
	public class ServerCommandAPI_UpdateClanMemberLevel_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateClanMemberLevel_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_UpdatePlayerClanRating_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdatePlayerClanRating_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// UpdatePlayerClanRating's callback gets no rating value.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// AdminCreateDock completion adapter; the reply is discarded.
	/// </summary>
	public class ServerCommandAPI_AdminCreateDock_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AdminCreateDock_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// Wraps a non-null reply in a clanData.ClanData before calling the callback, so the callback
	/// gets a ClanData built from the reply, or null.
	/// </summary>
	public class ServerCommandAPI_CreateClan_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CreateClan_72__Fun(global::System.Action<global::lanvetor.rambo.clanData.ClanData> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// Null check first: new ClanData(null) is never attempted, and a null reply arrives as
			// a null ClanData; any other value, including a boxed double from the float slot, goes
			// to the ClanData constructor.
			this._callback((((object) (result) == null)) ? (((global::lanvetor.rambo.clanData.ClanData) (null) )) : new global::lanvetor.rambo.clanData.ClanData(result));
		}
		
		/// <summary>
		/// Action&lt;ClanData&gt;; the callback must handle a null argument.
		/// </summary>
		public global::System.Action<global::lanvetor.rambo.clanData.ClanData> _callback;
	}
	
	public class ServerCommandAPI_ChangeMemberSkipClanWarsValue_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ChangeMemberSkipClanWarsValue_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// ChangeMemberSkipClanWarsValue's callback; no value is passed back.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// AdminAddClanMembers completion adapter with a parameterless callback.
	/// </summary>
	public class ServerCommandAPI_AdminAddClanMembers_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AdminAddClanMembers_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// AdminCopyCarrier completion adapter; the reply is dropped.
	/// </summary>
	public class ServerCommandAPI_AdminCopyCarrier_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AdminCopyCarrier_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_AdminCopyPlayerMap_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_AdminCopyPlayerMap_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// AdminCopyPlayerMap's callback runs once per invocation with no data.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// Converts the reply to a C# string for the callback through Runtime.toString, keeping null as
	/// null.
	/// </summary>
	public class ServerCommandAPI_TransformAbilitiesCardsIntoNewOne_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_TransformAbilitiesCardsIntoNewOne_72__Fun(global::System.Action<string> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// Only a non-null reply is converted; a number arriving through the float slot is a
			// boxed double by this point, so the callback gets that number's string form from
			// Runtime.toString.
			this._callback((((object) (result) == null)) ? (((string) (null) )) : global::haxe.lang.Runtime.toString(result));
		}
		
		/// <summary>
		/// Action&lt;string&gt;, the only string-typed callback in this file.
		/// </summary>
		public global::System.Action<string> _callback;
	}
	
	/// <summary>
	/// ChangeHeroAbilitySlotType completion adapter; the reply is ignored.
	/// </summary>
	public class ServerCommandAPI_ChangeHeroAbilitySlotType_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ChangeHeroAbilitySlotType_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_UpdateClanChest_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateClanChest_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// UpdateClanChest's callback carries no chest state; CollectClanChest below is the
			// chest adapter that converts its reply.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// ChangeClanHeadhuntingSkipState completion adapter with a discarded reply.
	/// </summary>
	public class ServerCommandAPI_ChangeClanHeadhuntingSkipState_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ChangeClanHeadhuntingSkipState_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// UpdateClanHeadhunting completion adapter; the parameterless callback runs on each
	/// invocation.
	/// </summary>
	public class ServerCommandAPI_UpdateClanHeadhunting_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateClanHeadhunting_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_InitClanHeadhuntingRivalsData_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_InitClanHeadhuntingRivalsData_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// InitClanHeadhuntingRivalsData's callback; no rivals data is delivered here.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// UpdateClanHeadhuntingRivalsData completion adapter, same shape as the Init one above.
	/// </summary>
	public class ServerCommandAPI_UpdateClanHeadhuntingRivalsData_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateClanHeadhuntingRivalsData_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// ResetClanHeadhuntingBase completion adapter; the reply is dropped.
	/// </summary>
	public class ServerCommandAPI_ResetClanHeadhuntingBase_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ResetClanHeadhuntingBase_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_SpeedupClanHeadhuntingBaseReset_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SpeedupClanHeadhuntingBaseReset_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// SpeedupClanHeadhuntingBaseReset's callback runs without arguments.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// StartHeadhuntingBattle completion adapter; no battle data reaches the callback.
	/// </summary>
	public class ServerCommandAPI_StartHeadhuntingBattle_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_StartHeadhuntingBattle_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// Converts an array reply into a fresh int[] for the callback, element by element, so the
	/// callback never sees the Haxe array itself.
	/// </summary>
	public class ServerCommandAPI_CollectHeadhuntingChest_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CollectHeadhuntingChest_72__Fun(global::System.Action<int[]> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// Starts as null and stays null when the reply is null, so the callback can tell a
			// missing reply (null) from an empty one (zero-length array).
			int[] tmp = ((int[]) (null) );
			if (((object) (result) != null)) {
				// A non-null reply must be a haxe.root.Array; any other object, including a boxed
				// double taken from the float slot, makes this cast throw InvalidCastException
				// before the callback runs.
				global::haxe.root.Array a = ((global::haxe.root.Array) (result) );
				tmp = new int[a.length];
				// Copies in index order; example: a Haxe array holding 4 and 9 yields new int[] {
				// 4, 9 }, and an empty array yields a zero-length int[].
				for (int i = 0; i < a.length; i++) {
					// Each element is read with __get and converted by Runtime.toInt; the int[] is
					// a separate copy, so later changes to the Haxe array do not reach it.
					tmp[i] = global::haxe.lang.Runtime.toInt(a.__get(i));
				}
			}
			
			this._callback(tmp);
		}
		
		public global::System.Action<int[]> _callback;
	}
	
	/// <summary>
	/// CollectPersonalHeadhuntingFinalReward completion adapter; unlike CollectHeadhuntingChest
	/// above, it forwards no reward values.
	/// </summary>
	public class ServerCommandAPI_CollectPersonalHeadhuntingFinalReward_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CollectPersonalHeadhuntingFinalReward_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_TryAddClanChestPoints_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_TryAddClanChestPoints_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// TryAddClanChestPoints' callback runs with no indication of how many points, if any,
			// were added.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// Same array conversion as the CollectHeadhuntingChest adapter: null stays null, otherwise a
	/// new int[] of the reply's length is filled through Runtime.toInt.
	/// </summary>
	public class ServerCommandAPI_CollectClanChest_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CollectClanChest_72__Fun(global::System.Action<int[]> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			int[] tmp = ((int[]) (null) );
			if (((object) (result) != null)) {
				// Throws InvalidCastException if a non-null reply is not a haxe.root.Array, so the
				// callback is skipped for such replies.
				global::haxe.root.Array a = ((global::haxe.root.Array) (result) );
				// Sized from a.length, so the loop below writes every slot; an empty Haxe array
				// gives a zero-length array, not null.
				tmp = new int[a.length];
				for (int i = 0; i < a.length; i++) {
					tmp[i] = global::haxe.lang.Runtime.toInt(a.__get(i));
				}
			}
			
			this._callback(tmp);
		}
		
		public global::System.Action<int[]> _callback;
	}
	
	/// <summary>
	/// Builds an OpenChestResult[] from an array reply, constructing one OpenChestResult per
	/// element.
	/// </summary>
	public class ServerCommandAPI_OpenChest_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_OpenChest_72__Fun(global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// A null reply leaves this null, and the callback receives null.
			global::lanvetor.rambo.gameData.OpenChestResult[] tmp = ((global::lanvetor.rambo.gameData.OpenChestResult[]) (null) );
			if (((object) (result) != null)) {
				// Non-null replies must be haxe.root.Array; other values throw here.
				global::haxe.root.Array a = ((global::haxe.root.Array) (result) );
				tmp = new global::lanvetor.rambo.gameData.OpenChestResult[a.length];
				for (int i = 0; i < a.length; i++) {
					// Element values are passed to the OpenChestResult constructor without a null
					// check, so whatever that constructor does with null applies; example: a
					// two-element reply yields two new OpenChestResult objects at indexes 0 and 1.
					tmp[i] = new global::lanvetor.rambo.gameData.OpenChestResult(a.__get(i));
				}
			}
			
			this._callback(tmp);
		}
		
		public global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback;
	}
	
	/// <summary>
	/// Converts an array reply into a defData.ChestRewardCategory[], one wrapper per element, with
	/// a null reply delivered as null.
	/// </summary>
	public class ServerCommandAPI_ResetLotteryWheel_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ResetLotteryWheel_72__Fun(global::System.Action<global::lanvetor.rambo.defData.ChestRewardCategory[]> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			global::lanvetor.rambo.defData.ChestRewardCategory[] tmp = ((global::lanvetor.rambo.defData.ChestRewardCategory[]) (null) );
			if (((object) (result) != null)) {
				global::haxe.root.Array a = ((global::haxe.root.Array) (result) );
				// One slot per Haxe element; a reply of three entries gives a length-3 array,
				// filled in index order by the loop below.
				tmp = new global::lanvetor.rambo.defData.ChestRewardCategory[a.length];
				for (int i = 0; i < a.length; i++) {
					// Elements are wrapped without a null check, as in the OpenChest adapter.
					tmp[i] = new global::lanvetor.rambo.defData.ChestRewardCategory(a.__get(i));
				}
			}
			
			this._callback(tmp);
		}
		
		public global::System.Action<global::lanvetor.rambo.defData.ChestRewardCategory[]> _callback;
	}
	
	/// <summary>
	/// Wraps a single non-null reply in a WheelLotteryChestResult; unlike OpenChest, the reply is
	/// one object, not an array.
	/// </summary>
	public class ServerCommandAPI_GetLotteryWin_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_GetLotteryWin_72__Fun(global::System.Action<global::lanvetor.rambo.gameData.WheelLotteryChestResult> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// Null maps to a null WheelLotteryChestResult; anything else is given to the
			// constructor, so a number from the float slot arrives there as a boxed double.
			this._callback((((object) (result) == null)) ? (((global::lanvetor.rambo.gameData.WheelLotteryChestResult) (null) )) : new global::lanvetor.rambo.gameData.WheelLotteryChestResult(result));
		}
		
		public global::System.Action<global::lanvetor.rambo.gameData.WheelLotteryChestResult> _callback;
	}
	
	/// <summary>
	/// ChangeRandomSlotSkill completion adapter; no skill data is forwarded.
	/// </summary>
	public class ServerCommandAPI_ChangeRandomSlotSkill_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_ChangeRandomSlotSkill_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_SavePaymentData_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_SavePaymentData_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// SavePaymentData's callback runs with no arguments whatever the reply contained.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// FinalizeCurrentBattle completion adapter; the reply is dropped.
	/// </summary>
	public class ServerCommandAPI_FinalizeCurrentBattle_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_FinalizeCurrentBattle_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// UpdateOffers completion adapter; any offer data in the reply is not passed on.
	/// </summary>
	public class ServerCommandAPI_UpdateOffers_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_UpdateOffers_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_CreateEventOpponents_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CreateEventOpponents_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// CreateEventOpponents' callback gets no opponents; it is only told that a reply
			// arrived.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// CalculateEventResult completion adapter; any result in the reply does not reach the
	/// callback.
	/// </summary>
	public class ServerCommandAPI_CalculateEventResult_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CalculateEventResult_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	/// <summary>
	/// Same OpenChestResult[] conversion as the OpenChest adapter, so the callbacks of both share
	/// one element type.
	/// </summary>
	public class ServerCommandAPI_CollectCompetitionReward_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_CollectCompetitionReward_72__Fun(global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// A null reply gives a null array to the callback.
			global::lanvetor.rambo.gameData.OpenChestResult[] tmp = ((global::lanvetor.rambo.gameData.OpenChestResult[]) (null) );
			if (((object) (result) != null)) {
				global::haxe.root.Array a = ((global::haxe.root.Array) (result) );
				tmp = new global::lanvetor.rambo.gameData.OpenChestResult[a.length];
				for (int i = 0; i < a.length; i++) {
					// Each Haxe element becomes a new OpenChestResult; a reply with two rewards
					// produces an array of length 2.
					tmp[i] = new global::lanvetor.rambo.gameData.OpenChestResult(a.__get(i));
				}
			}
			
			this._callback(tmp);
		}
		
		public global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback;
	}
	
	/// <summary>
	/// DuelClubAddOwnBaseModifier completion adapter; the reply is discarded.
	/// </summary>
	public class ServerCommandAPI_DuelClubAddOwnBaseModifier_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_DuelClubAddOwnBaseModifier_72__Fun(global::System.Action _callback) : base(1, 0) {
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
	
	public class ServerCommandAPI_DuelClubFillOwnBaseCandidates_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_DuelClubFillOwnBaseCandidates_72__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object result = ((object) ((__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1)) );
			this.Delegate(result);
			return null;
		}
		
		
		public void Delegate(object result) {
			// DuelClubFillOwnBaseCandidates' callback gets no candidate list.
			this._callback();
		}
		
		public global::System.Action _callback;
	}
	
	/// <summary>
	/// DuelClubStartOpponentBaseBattle completion adapter; the reply is unwrapped in __hx_invoke1_o
	/// and then ignored.
	/// </summary>
	public class ServerCommandAPI_DuelClubStartOpponentBaseBattle_72__Fun : global::haxe.lang.Function {
		public ServerCommandAPI_DuelClubStartOpponentBaseBattle_72__Fun(global::System.Action _callback) : base(1, 0) {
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
