using System;

namespace lanvetor {
	/// <summary>
	/// Wraps a no-argument Action as a one-argument Haxe function. The command result is ignored
	/// and a null callback is skipped.
	/// </summary>
	public class CommandAPI_SellMapItem_70__Fun : haxe.lang.Function {
		
		public CommandAPI_SellMapItem_70__Fun(global::System.Action _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override  object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object arg = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			this.Delegate(arg);
			return null;
		}
		
		
		public  void Delegate(object arg) {
			{
				global::System.Action callback = this._callback;
				if (( callback != default(global::System.Action) )) {
					callback();
				}
				
			}
			
		}
		
		public global::System.Action _callback;
		
	}
}
