/*
 * Turns a one-argument Haxe function call into a call on a .NET Action<string>. The incoming value
 * is converted to a string, or left null, and passed to the stored callback if one is set.
 */
using System;



namespace lanvetor
{
	public class CommandAPI_AddAbilitiesCardsForTutorial_88__Fun : global::haxe.lang.Function
	{
		
		public CommandAPI_AddAbilitiesCardsForTutorial_88__Fun(global::System.Action<string> _callback) : base(1, 0)
		{
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// When __fn_dyn1 holds the undefined marker, the value came in the numeric slot, so
			// the boxed double __fn_float1 is used instead.
			object result = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ( (object) (__fn_float1) ) : ( __fn_dyn1 ) );
			Delegate(result);
			return null;
		}
		
		
		public  void Delegate(object result)
		{
			if (( this._callback != null ))
			{
				// A null result reaches the callback as a null string rather than being converted
				// by Runtime.toString.
				this._callback(( (result != null) ? (global::haxe.lang.Runtime.toString(result)) : (((string) (null))) ));
			}
			
		}
		
		
		public global::System.Action<string> _callback;
		
	}
	
	
}
