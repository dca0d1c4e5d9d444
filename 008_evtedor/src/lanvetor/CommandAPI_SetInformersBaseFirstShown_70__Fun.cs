/*
 * Makes a parameterless .NET Action callable as a one-argument Haxe function. The argument is
 * ignored, and the stored callback is invoked only when it is non-null.
 */
using System;



namespace lanvetor
{
	public class CommandAPI_SetInformersBaseFirstShown_70__Fun : global::haxe.lang.Function
	{
		
		public CommandAPI_SetInformersBaseFirstShown_70__Fun(global::System.Action _callback) : base(1, 0)
		{
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The boxed double is used only when __fn_dyn1 is the undefined marker.
			object a = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ( (object) (__fn_float1) ) : ( __fn_dyn1 ) );
			Delegate(a);
			return null;
		}
		
		
		public  void Delegate(object a)
		{
			if (( this._callback != null ))
			{
				this._callback();
			}
			
		}
		
		
		public global::System.Action _callback;
		
	}
	
	
}
