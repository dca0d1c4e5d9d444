/*
 * Holds the callbacks that research code uses to write an updated upgrade record back into shared
 * storage under self/actions, self/units or self/mines. It also holds a two-value resource-change
 * direction type and static helpers that build and fill a stat record. Each callback captures an
 * id and either the ResearchModule or a two-argument function, and stores the record it receives
 * when invoked. The abort variants then refund resources to the player, tagged with the aborted
 * level read from that record. ResourceChangeStat_Impl_._new reads many player values from
 * context.storage into a dynamic object, and the add helpers accumulate amounts into that object,
 * so _new must run first.
 */
using System;
using System.Collections.Generic;
using global::haxe.lang;
using global::haxe.root;
using global::evtedor;
using global::evtedor.modules;

namespace evtedor.modules {
	/// <summary>
	/// Callback that takes the updated action record and stores it under
	/// self/actions/&lt;actionDefId&gt; in the module's shared storage; it returns null and does
	/// nothing else.
	/// </summary>
	public class ResearchModule_startUpgradeAction_49__Fun : global::haxe.lang.Function {
		public ResearchModule_startUpgradeAction_49__Fun(string actionDefId, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.actionDefId = actionDefId;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Key of the action record this callback overwrites; fixed when the callback is created.
		/// </summary>
		public string actionDefId;
		
		/// <summary>
		/// Module whose context gives access to storage; storage is reached through it at call
		/// time, not at creation.
		/// </summary>
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// When the dynamic slot is Runtime.undefined, the caller supplied a number in the
			// float slot, so that number is boxed instead; for example an argument 3 arriving as
			// (3.0, undefined) yields a boxed 3.0.
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			// Replaces the value at this three-part path with the argument.
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "actions", this.actionDefId}), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Same behaviour as ResearchModule_startUpgradeAction_49__Fun: stores its argument under
	/// self/actions/&lt;actionDefId&gt;.
	/// </summary>
	public class ResearchModule_finishUpgradeAction_55__Fun : global::haxe.lang.Function {
		public ResearchModule_finishUpgradeAction_55__Fun(string actionDefId, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.actionDefId = actionDefId;
			this._gthis = _gthis;
		}
		
		
		public string actionDefId;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "actions", this.actionDefId}), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Same behaviour as the other plain action callbacks: stores its argument under
	/// self/actions/&lt;actionDefId&gt;.
	/// </summary>
	public class ResearchModule_speedUpUpgradeAction_61__Fun : global::haxe.lang.Function {
		public ResearchModule_speedUpUpgradeAction_61__Fun(string actionDefId, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.actionDefId = actionDefId;
			this._gthis = _gthis;
		}
		
		
		public string actionDefId;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "actions", this.actionDefId}), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Stores the updated action record like the other action callbacks, then credits refund1 to
	/// the player, so one call writes both the state and the refund.
	/// </summary>
	public class ResearchModule_abortUpgradeAction_70__Fun : global::haxe.lang.Function {
		public ResearchModule_abortUpgradeAction_70__Fun(object refund1, string id, string actionDefId, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.refund1 = refund1;
			this.id = id;
			this.actionDefId = actionDefId;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Resource amounts handed to player.addResources unchanged.
		/// </summary>
		public object refund1;
		
		/// <summary>
		/// Identifier passed into the ResearchAbort reason; it is separate from actionDefId, which
		/// chooses the storage key.
		/// </summary>
		public string id;
		
		public string actionDefId;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			// The write happens before the refund. The refund's level comes from the argument
			// itself rather than from re-reading storage, so this order does not change that
			// value.
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "actions", this.actionDefId}), a);
			// Reads level from the new record as a number and truncates it to int for the reason;
			// for example a record with level 2.0 yields ResearchAbort(id, 2).
			this._gthis.context.modules.player.addResources(this.refund1, global::evtedor.ResourceChangeReason.ResearchAbort(this.id, ((int) (global::haxe.lang.Runtime.getField_f(a, "level", 1919096196, true)) )));
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Unit counterpart of the action callbacks: stores its argument under
	/// self/units/&lt;unitDefId&gt;.
	/// </summary>
	public class ResearchModule_startUpgradeUnit_98__Fun : global::haxe.lang.Function {
		public ResearchModule_startUpgradeUnit_98__Fun(string unitDefId, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.unitDefId = unitDefId;
			this._gthis = _gthis;
		}
		
		
		public string unitDefId;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "units", this.unitDefId}), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Stores its argument under self/units/&lt;unitDefId&gt;, the same as the unit start callback.
	/// </summary>
	public class ResearchModule_finishUpgradeUnit_104__Fun : global::haxe.lang.Function {
		public ResearchModule_finishUpgradeUnit_104__Fun(string unitDefId, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.unitDefId = unitDefId;
			this._gthis = _gthis;
		}
		
		
		public string unitDefId;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "units", this.unitDefId}), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Stores its argument under self/units/&lt;unitDefId&gt;, the same as the other plain unit
	/// callbacks.
	/// </summary>
	public class ResearchModule_speedUpUpgradeUnit_110__Fun : global::haxe.lang.Function {
		public ResearchModule_speedUpUpgradeUnit_110__Fun(string unitDefId, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.unitDefId = unitDefId;
			this._gthis = _gthis;
		}
		
		
		public string unitDefId;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "units", this.unitDefId}), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Stores the unit record under self/units/&lt;unitDefId&gt;, then refunds refund1 with a
	/// ResearchAbort reason built from id and the record's level.
	/// </summary>
	public class ResearchModule_abortUpgradeUnit_121__Fun : global::haxe.lang.Function {
		public ResearchModule_abortUpgradeUnit_121__Fun(string unitDefId, object refund1, string id, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.unitDefId = unitDefId;
			this.refund1 = refund1;
			this.id = id;
			this._gthis = _gthis;
		}
		
		
		public string unitDefId;
		
		public object refund1;
		
		public string id;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "units", this.unitDefId}), a);
			// Same refund step as the action abort callback, with the unit record as the source of
			// the level.
			this._gthis.context.modules.player.addResources(this.refund1, global::evtedor.ResourceChangeReason.ResearchAbort(this.id, ((int) (global::haxe.lang.Runtime.getField_f(a, "level", 1919096196, true)) )));
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Wraps a two-argument function f so it can be called with one argument: invoking it calls
	/// f(a1, value).
	/// </summary>
	public class ResearchModule_startUpgradeMine_144__Fun : global::haxe.lang.Function {
		public ResearchModule_startUpgradeMine_144__Fun(global::haxe.lang.Function f, string a1)
			: base(1, 0) {
			this.f = f;
			this.a1 = a1;
		}
		
		
		/// <summary>
		/// Two-argument callee. The wrapper touches no storage itself, so what f does with the id
		/// and record decides where the mine state goes.
		/// </summary>
		public global::haxe.lang.Function f;
		
		/// <summary>
		/// First argument, fixed for every call to f.
		/// </summary>
		public string a1;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			// Both arguments travel in the dynamic slots, so the float slots carry 0 and are
			// ignored whenever the dynamic slot is set. The result of f is dropped and null is
			// returned.
			this.f.__hx_invoke2_o(((double) (0) ), this.a1, ((double) (0) ), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Same adapter as ResearchModule_startUpgradeMine_144__Fun: forwards (a1, value) to f.
	/// </summary>
	public class ResearchModule_finishUpgradeMine_161__Fun : global::haxe.lang.Function {
		public ResearchModule_finishUpgradeMine_161__Fun(global::haxe.lang.Function f, string a1)
			: base(1, 0) {
			this.f = f;
			this.a1 = a1;
		}
		
		
		public global::haxe.lang.Function f;
		
		public string a1;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this.f.__hx_invoke2_o(((double) (0) ), this.a1, ((double) (0) ), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Same adapter as the other mine wrappers: forwards (a1, value) to f.
	/// </summary>
	public class ResearchModule_speedUpUpgradeMine_167__Fun : global::haxe.lang.Function {
		public ResearchModule_speedUpUpgradeMine_167__Fun(global::haxe.lang.Function f, string a1)
			: base(1, 0) {
			this.f = f;
			this.a1 = a1;
		}
		
		
		public global::haxe.lang.Function f;
		
		public string a1;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this.f.__hx_invoke2_o(((double) (0) ), this.a1, ((double) (0) ), a);
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Unlike the other mine wrappers, stores the record directly under
	/// self/mines/&lt;mineDefId&gt; and then refunds refund1 with ResearchAbort(id, level).
	/// </summary>
	public class ResearchModule_abortUpgradeMine_178__Fun : global::haxe.lang.Function {
		public ResearchModule_abortUpgradeMine_178__Fun(object refund1, string mineDefId, string id, global::evtedor.modules.ResearchModule _gthis)
			: base(1, 0) {
			this.refund1 = refund1;
			this.mineDefId = mineDefId;
			this.id = id;
			this._gthis = _gthis;
		}
		
		
		public object refund1;
		
		public string mineDefId;
		
		public string id;
		
		public global::evtedor.modules.ResearchModule _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object a = (( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? (( object) (__fn_float1) ) : (__fn_dyn1));
			this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "mines", this.mineDefId}), a);
			// The refund level comes from the stored mine record's level field, truncated to int.
			this._gthis.context.modules.player.addResources(this.refund1, global::evtedor.ResourceChangeReason.ResearchAbort(this.id, ((int) (global::haxe.lang.Runtime.getField_f(a, "level", 1919096196, true)) )));
			return null;
		}
		
		
	}
	
	
	/// <summary>
	/// Two-case enum for the direction of a resource change: Spend has index 0 and Receive has
	/// index 1.
	/// </summary>
	public class ResourceChangeType : global::haxe.lang.Enum {
		public ResourceChangeType(int index) : base(index) {
		}
		
		
		/// <summary>
		/// Case names in index order; getTag relies on this order matching the indices given to the
		/// static instances.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"Spend", "Receive"};
		
		public static readonly global::evtedor.modules.ResourceChangeType Spend = new global::evtedor.modules.ResourceChangeType(0);
		
		public static readonly global::evtedor.modules.ResourceChangeType Receive = new global::evtedor.modules.ResourceChangeType(1);
		
		/// <summary>
		/// Returns the case name for this instance's index; for example Receive (index 1) gives
		/// "Receive".
		/// </summary>
		public override string getTag() {
			return global::evtedor.modules.ResourceChangeType.__hx_constructs[this._hx_index];
		}
		
	}
	
}


namespace evtedor.modules._Stats {
	/// <summary>
	/// Static helpers over a stat record held as a dynamic object. _new builds the record from
	/// storage, and the other methods take that object as this1 and add or set fields on it.
	/// </summary>
	public sealed class ResourceChangeStat_Impl_ {
		
		private static System.Collections.Generic.Dictionary<string,int> dc;
		
		private static System.Collections.Generic.Dictionary<string,int> dd;
		
		public ResourceChangeStat_Impl_() {
		}
		
		
		/// <summary>
		/// Builds the stat record for one resource change from distinctId, type, reason and many
		/// values read from context.storage. Missing optional values fall back to defaults, while a
		/// missing userId throws. Fields whose source is absent, such as resource totals or clan
		/// data, are left off rather than set to null.
		/// </summary>
		public static object _new(string distinctId, global::evtedor.Context context, global::evtedor.modules.ResourceChangeType type, global::evtedor.ResourceChangeReason reason) {
			object a = null;
			// Reason name: for index 36 it is PvP or PvE, chosen by the truthiness of the first
			// parameter; for every other index it is the enum constructor name.
			string b = ((int) (reason._hx_index) == 36) ? (( global::haxe.lang.Runtime.toBool(reason.getParams()[0]) ) ? ("PvP") : ("PvE")) : (global::haxe.root.Type.enumConstructor(reason));
			string c = default(string);
			// Picks a detail string from the reason's parameters by index. Most cases use the
			// first parameter as a string; 27, 45 and 48 convert it to int first, and 36 and 53
			// take an enum constructor name. Case 55 uses the second parameter as an int, and the
			// grouped cases get an empty string. An index above 70 matches no case and leaves c
			// null.
			switch (((int) (reason._hx_index) )) {
				case 0:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 1:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 2:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 3:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 4:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 5:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 6:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 7:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 8:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 9:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 10:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 11:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 12:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 13:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 14:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 15:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 16:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 17:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 18:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 19:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 20:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 21:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				// These indices store an empty string rather than leaving c null.
				case 22:
				case 23:
				case 32:
				case 35:
				case 37:
				case 41:
				case 47:
				case 54:
				case 56:
				case 57:
				case 58:
				case 59:
				case 60:
				case 62:
				case 63:
				case 64:
				case 65:
				case 66:
				case 69:
				{
					c = "";
					break;
				}
				
				
				case 24:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 25:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 26:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				// Converting through int drops any fraction, so a parameter of 5.7 is rendered as
				// "5".
				case 27:
				{
					c = global::haxe.root.Std.@string((( (int) (global::haxe.lang.Runtime.toInt(reason.getParams()[0])) )));
					break;
				}
				
				
				case 28:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 29:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 30:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 31:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 33:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 34:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				// The victory detail comes from the second parameter, cast to BattleVictoryType;
				// the first parameter already chose PvP or PvE above.
				case 36:
				{
					c = global::haxe.root.Type.enumConstructor(((global::evtedor.BattleVictoryType) (reason.getParams()[1]) ));
					break;
				}
				
				
				case 38:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 39:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 40:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 42:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 43:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 44:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 45:
				{
					c = global::haxe.root.Std.@string((( (int) (global::haxe.lang.Runtime.toInt(reason.getParams()[0])) )));
					break;
				}
				
				
				case 46:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 48:
				{
					c = global::haxe.root.Std.@string((( (int) (global::haxe.lang.Runtime.toInt(reason.getParams()[0])) )));
					break;
				}
				
				
				case 49:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 50:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 51:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 52:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 53:
				{
					c = global::haxe.root.Type.enumConstructor(((global::evtedor.modules.InviteRewardType) (reason.getParams()[0]) ));
					break;
				}
				
				
				// Unlike most cases, this one reads the second parameter rather than the first.
				case 55:
				{
					c = global::haxe.root.Std.@string((( (int) (global::haxe.lang.Runtime.toInt(reason.getParams()[1])) )));
					break;
				}
				
				
				case 61:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 67:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 68:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
				case 70:
				{
					c = global::haxe.lang.Runtime.toString(reason.getParams()[0]);
					break;
				}
				
				
			}
			
			// Extra sale-group string only for reason index 42, taken from its second parameter.
			// It is added later as chest_sale_group, and only when it is non-null.
			string d = ((int) (reason._hx_index) == 42) ? (global::haxe.lang.Runtime.toString(reason.getParams()[1])) : (default(string));
			object e = context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
			// The time zone offset defaults to 0 when storage has none.
			string f = global::evtedor.Utils.formatTimeZone(( (e != null) ? (global::haxe.lang.Runtime.toInt(e)) : (0) ));
			object h = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "isAdmin"}));
			// The admin flag is false when the stored value is absent.
			bool i = ( (h != null) && global::haxe.lang.Runtime.toBool(h) );
			int j = 0;
			object k = context.storage._get(new global::haxe.root.Array(new object[]{"self", "tournament"}));
			// League stays 0 unless a tournament record exists; then its league field is read and
			// truncated to int.
			if (k != null) {
				j = ((int) (global::haxe.lang.Runtime.getField_f(k, "league", 376426415, true)) );
			}
			
			// userId is the one required value: a null result throws at once, before any record is
			// built.
			string l = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (!( global::haxe.lang.Runtime.eq((l), (default(string)) ) )) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/Stats.hx:245: characters 25-64)");
			}
			
			string m = l;
			global::evtedor.modules.PlayerModule n = context.modules.player;
			object o = n.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
			// Player level is getLevel of the stored experience plus one, with experience taken as
			// 0 when absent, so the value sent is one more than getLevel returns.
			int p = ( n.getLevel(((int) (( (o != null) ? (( (int) (global::haxe.lang.Runtime.toInt(o)) )) : (0) )) )) + 1 );
			object q = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "rating"}));
			int r = ( (q != null) ? (( (int) (global::haxe.lang.Runtime.toInt(q)) )) : (0) );
			object s = context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionNumber"}));
			// Session number defaults to 1, not 0, when nothing is stored.
			int t = ( (s != null) ? (( (int) (global::haxe.lang.Runtime.toInt(s)) )) : (1) );
			object u = context.storage._get(new global::haxe.root.Array(new object[]{"self", "levels", "headquarters"}));
			// Headquarters level is sent one higher than stored: a stored 3 becomes 4, and an
			// absent value becomes 1.
			int v = ( ((int) (( (u != null) ? (( (int) (global::haxe.lang.Runtime.toInt(u)) )) : (0) )) ) + 1 );
			// League is sent as a string; for example 2 becomes "2".
			string x = global::haxe.root.Std.@string(j);
			string y = default(string);
			// Maps the change direction to a lowercase label; a type index other than 0 or 1 would
			// leave y null.
			switch (((int) (type._hx_index) )) {
				case 0:
				{
					y = "spend";
					break;
				}
				
				
				case 1:
				{
					y = "receive";
					break;
				}
				
				
			}
			
			// Purchase counter, sent as 0 when absent.
			object ae = context.storage._get(new global::haxe.root.Array(new object[]{"self", "counterIapPurchased"}));
			// Starts empty and is stored under the same field id that addItem later reads as
			// items, so addItem depends on it being created here.
			object @as = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Creates the record with ten object-valued fields and six numeric ones. The numeric
			// values are stored as doubles, in the order headquarters level, rating, player level,
			// purchase counter, session number and a fixed constant. Each array of field ids must
			// stay aligned, entry for entry, with its value array.
			a = new global::haxe.lang.DynamicObject(new int[]{109115577, 313673513, 315552929, 452381018, 971700030, 1108126720, 1656313941, 1738964913, 1904486783, 2109144675}, new object[]{f, y, i, "appsflyer", distinctId, @as, b, m, c, x}, new int[]{96609422, 584147665, 674969936, 730394741, 981769629, 1088435744}, new double[]{( ((double) (v) ) ), ( ((double) (r) ) ), ( ((double) (p) ) ), ( ((double) (( (ae != null) ? (global::haxe.lang.Runtime.toInt(ae)) : (0) )) ) ), ( ((double) (t) ) ), 30304.0});
			// The optional fields below are added only when their source exists, so a consumer
			// must expect them to be absent.
			if (!( global::haxe.lang.Runtime.eq((d), (default(string)) ) )) {
				global::haxe.lang.Runtime.setField(a, "chest_sale_group", 1023617093, d);
			}
			
			// Current resource totals: each of the six named resources present in storage becomes
			// <name>_amt_total as an int, and any other keys in the resources object are ignored.
			object at = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources"}));
			if (at != null) {
				if (global::haxe.root.Reflect.hasField(at, "bucks")) {
					global::haxe.lang.Runtime.setField(a, "bucks_amt_total", 1699811750, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(at, "bucks"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(at, "product")) {
					global::haxe.lang.Runtime.setField(a, "product_amt_total", 1629464253, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(at, "product"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(at, "stone")) {
					global::haxe.lang.Runtime.setField(a, "stone_amt_total", 91465587, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(at, "stone"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(at, "iron")) {
					global::haxe.lang.Runtime.setField(a, "iron_amt_total", 1439365654, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(at, "iron"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(at, "wood")) {
					global::haxe.lang.Runtime.setField(a, "wood_amt_total", 559145019, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(at, "wood"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(at, "real")) {
					global::haxe.lang.Runtime.setField(a, "real_amt_total", 149402540, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(at, "real"))) ))));
				}
				
			}
			
			// Storage limits follow the same pattern but cover only five resources; real has no
			// max field.
			object be = context.storage._get(new global::haxe.root.Array(new object[]{"self", "resourceLimits"}));
			if (be != null) {
				if (global::haxe.root.Reflect.hasField(be, "bucks")) {
					global::haxe.lang.Runtime.setField(a, "bucks_amt_max", 1369254918, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(be, "bucks"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(be, "product")) {
					global::haxe.lang.Runtime.setField(a, "product_amt_max", 1043561821, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(be, "product"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(be, "stone")) {
					global::haxe.lang.Runtime.setField(a, "stone_amt_max", 1941882003, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(be, "stone"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(be, "iron")) {
					global::haxe.lang.Runtime.setField(a, "iron_amt_max", 2020546678, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(be, "iron"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(be, "wood")) {
					global::haxe.lang.Runtime.setField(a, "wood_amt_max", 1356708699, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(be, "wood"))) ))));
				}
				
			}
			
			// Reputation totals for force and for loyality, spelled as stored; the same spelling
			// is used in the field name.
			object bs = context.storage._get(new global::haxe.root.Array(new object[]{"self", "reputation"}));
			if (bs != null) {
				if (global::haxe.root.Reflect.hasField(bs, "loyality")) {
					global::haxe.lang.Runtime.setField(a, "loyality_amt_total", 525735643, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(bs, "loyality"))) ))));
				}
				
				if (global::haxe.root.Reflect.hasField(bs, "force")) {
					global::haxe.lang.Runtime.setField(a, "force_amt_total", 626109561, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(bs, "force"))) ))));
				}
				
			}
			
			// The referrer and clan strings follow one rule: each is set when storage returns
			// non-null and skipped otherwise.
			string by = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "appsFlyerCampaign"})));
			if (!( global::haxe.lang.Runtime.eq((by), (default(string)) ) )) {
				global::haxe.lang.Runtime.setField(a, "referrer_campaign", 1527172528, by);
			}
			
			string cb = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "appsFlyerSource"})));
			if (!( global::haxe.lang.Runtime.eq((cb), (default(string)) ) )) {
				global::haxe.lang.Runtime.setField(a, "referrer_source", 943353723, cb);
			}
			
			string cl = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanId"})));
			if (!( global::haxe.lang.Runtime.eq((cl), (default(string)) ) )) {
				global::haxe.lang.Runtime.setField(a, "alliance_id", 1741974883, cl);
			}
			
			string cm = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanRole"})));
			if (!( global::haxe.lang.Runtime.eq((cm), (default(string)) ) )) {
				global::haxe.lang.Runtime.setField(a, "alliance_role", 1573940990, cm);
			}
			
			return a;
		}
		
		
		/// <summary>
		/// Sets or overwrites clanwar_id on the record, with no check on id.
		/// </summary>
		public static void setClanWarId(object this1, string id) {
			global::haxe.lang.Runtime.setField(this1, "clanwar_id", 519300648, id);
		}
		
		
		/// <summary>
		/// Adds a non-negative reputation amount to force_amt or loyality_amt on the record.
		/// </summary>
		public static void addReputation(object this1, string rep, int amount) {
			// A negative amount throws, with the amount and reputation name in the message, and
			// the record is not touched.
			if (( amount < 0 )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка добавить отрицательное число ", global::haxe.lang.Runtime.toString(amount)), " репутации "), rep), " в стату"));
			}
			
			// Zero returns early, so no field is created for an empty change.
			if (( amount == 0 )) {
				return;
			}
			
			// Names other than force and loyality match no case and are silently ignored. A
			// missing field starts at 0, so adding 4 and then 6 leaves 10.
			switch (rep) {
				case "force":
				{
					global::haxe.lang.Runtime.setField(this1, "force_amt", 1501610612, ( ((( global::haxe.root.Reflect.hasField(this1, "force_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "force_amt", 1501610612, true)) : 0 )) + amount) ));
					break;
				}
				
				
				case "loyality":
				{
					global::haxe.lang.Runtime.setField(this1, "loyality_amt", 1768642390, ( ((( global::haxe.root.Reflect.hasField(this1, "loyality_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "loyality_amt", 1768642390, true)) : 0 )) + amount) ));
					break;
				}
				
				
			}
			
		}
		
		
		/// <summary>
		/// Accumulates a non-negative amount of one of six named resources into its
		/// &lt;name&gt;_amt field, with the same negative and zero rules as addReputation.
		/// </summary>
		public static void @add(object this1, string res, int amount) {
			if (( amount < 0 )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка добавить отрицательное число ", global::haxe.lang.Runtime.toString(amount)), " ресурса "), res), " в стату"));
			}
			
			if (( amount == 0 )) {
				return;
			}
			
			// Unknown resource names are ignored. Adding 5 bucks to a record without bucks_amt
			// sets it to 5, and a later 3 makes it 8.
			switch (res) {
				case "bucks":
				{
					global::haxe.lang.Runtime.setField(this1, "bucks_amt", 933156833, ( ((( global::haxe.root.Reflect.hasField(this1, "bucks_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "bucks_amt", 933156833, true)) : 0 )) + amount) ));
					break;
				}
				
				
				case "iron":
				{
					global::haxe.lang.Runtime.setField(this1, "iron_amt", 1896205393, ( ((( global::haxe.root.Reflect.hasField(this1, "iron_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "iron_amt", 1896205393, true)) : 0 )) + amount) ));
					break;
				}
				
				
				case "product":
				{
					global::haxe.lang.Runtime.setField(this1, "product_amt", 1896739256, ( ((( global::haxe.root.Reflect.hasField(this1, "product_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "product_amt", 1896739256, true)) : 0 )) + amount) ));
					break;
				}
				
				
				case "real":
				{
					global::haxe.lang.Runtime.setField(this1, "real_amt", 392728935, ( ((( global::haxe.root.Reflect.hasField(this1, "real_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "real_amt", 392728935, true)) : 0 )) + amount) ));
					break;
				}
				
				
				case "stone":
				{
					global::haxe.lang.Runtime.setField(this1, "stone_amt", 384558574, ( ((( global::haxe.root.Reflect.hasField(this1, "stone_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "stone_amt", 384558574, true)) : 0 )) + amount) ));
					break;
				}
				
				
				case "wood":
				{
					global::haxe.lang.Runtime.setField(this1, "wood_amt", 1392892086, ( ((( global::haxe.root.Reflect.hasField(this1, "wood_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "wood_amt", 1392892086, true)) : 0 )) + amount) ));
					break;
				}
				
				
			}
			
		}
		
		
		/// <summary>
		/// Accumulates experience into exp_amt; a negative amount throws, and zero leaves the
		/// record unchanged.
		/// </summary>
		public static void addExp(object this1, int amount) {
			if (( amount < 0 )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка добавить отрицательное число ", global::haxe.lang.Runtime.toString(amount)), " экспы в стату"));
			}
			
			if (( amount == 0 )) {
				return;
			}
			
			global::haxe.lang.Runtime.setField(this1, "exp_amt", 515989030, ( ((( global::haxe.root.Reflect.hasField(this1, "exp_amt") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(this1, "exp_amt", 515989030, true)) : 0 )) + amount) ));
		}
		
		
		/// <summary>
		/// Adds count to the per-item counter inside the record's items object. Unlike the other
		/// add methods there is no sign or zero check, so a negative count lowers the counter and a
		/// zero count still creates the entry.
		/// </summary>
		public static void addItem(object this1, string itemId, int count) {
			// Requires the items object set up by _new; a missing entry is created at 0 so that
			// the addition below starts from a number.
			if (!( global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(this1, "items", 1108126720, true), itemId) )) {
				global::haxe.root.Reflect.setField(global::haxe.lang.Runtime.getField(this1, "items", 1108126720, true), itemId, 0);
			}
			
			// Reads the entry back and adds count; a first call with count 2 goes from 0 to 2.
			global::haxe.root.Reflect.setField(global::haxe.lang.Runtime.getField(this1, "items", 1108126720, true), itemId, ( (( (int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(this1, "items", 1108126720, true), itemId))) )) + count ));
		}
		
	}
}
