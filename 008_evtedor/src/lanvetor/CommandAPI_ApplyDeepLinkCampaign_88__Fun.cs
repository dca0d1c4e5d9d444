/*
 * Turns a one-argument Haxe function call into a call on a .NET Action<bool>. The incoming value
 * is converted with Runtime.toBool and passed to the stored callback, if one is set.
 */
using System;
using haxe.lang;



namespace lanvetor
{
	public class CommandAPI_ApplyDeepLinkCampaign_88__Fun : global::haxe.lang.Function
	{
		
		public CommandAPI_ApplyDeepLinkCampaign_88__Fun(global::System.Action<bool> _callback) : base(1, 0)
		{
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// If __fn_dyn1 is the undefined marker, the argument arrived as the double
			// __fn_float1, which is boxed and used instead.
			object result = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ( (object) (__fn_float1) ) : ( __fn_dyn1 ) );
			Delegate(result);
			return null;
		}
		
		
		public  void Delegate(object result)
		{
			if (( this._callback != null ))
			{
				this._callback(global::haxe.lang.Runtime.toBool(result));
			}
			
		}
		
		
		public global::System.Action<bool> _callback;
		
	}
	
	
}
