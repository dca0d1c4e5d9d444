/*
 * Wraps a string callback as a one-argument Haxe function: the runtime's float-or-dynamic argument
 * is unpacked, turned into a string unless it is null, and passed on; nothing runs when no
 * callback is set.
 */
namespace lanvetor
{
	/**
	 * Successfully executed command.
	 */
	public class CommandAPI_CollectSubscriptionReward_88__Fun : haxe.lang.Function {
		public System.Action<string> _callback;
		
		public CommandAPI_CollectSubscriptionReward_88__Fun(System.Action<string> _callback) : base(1, 0) {
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			Delegate((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object)__fn_float1 : __fn_dyn1);
			return null;
		}
		
		
		public void Delegate(object result) {
			if (_callback != null) {
				_callback((result == null) ? null : haxe.lang.Runtime.toString(result));
			}
		}
		
		
	}
}
