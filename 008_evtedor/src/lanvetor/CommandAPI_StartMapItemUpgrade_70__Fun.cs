/*
 * Wraps a System.Action so Haxe code can invoke it with one argument. That argument is unpacked
 * and dropped before the action runs.
 */
using System;



namespace lanvetor
{
	public class CommandAPI_StartMapItemUpgrade_70__Fun : global::haxe.lang.Function
	{
		
		public CommandAPI_StartMapItemUpgrade_70__Fun(global::System.Action _callback) : base(1, 0)
		{
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A numeric argument arrives in the float slot with the dynamic slot undefined, and is
			// boxed then.
			object result = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ( (object) (__fn_float1) ) : ( __fn_dyn1 ) );
			Delegate(result);
			return null;
		}
		
		
		public  void Delegate(object result)
		{
			if (( this._callback != null ))
			{
				this._callback();
			}
			
		}
		
		
		public global::System.Action _callback;
		
	}
	
	
}
