/*
 * Turns a one-argument Haxe function call into a call on a .NET Action<OpenChestResult>. A
 * non-null raw value is wrapped in a new OpenChestResult and passed to the stored callback, if one
 * is set.
 */
using System;
using lanvetor.rambo.gameData;



namespace lanvetor
{
	public class CommandAPI_BuyBlackMarketItem_88__Fun : global::haxe.lang.Function
	{
		
		public CommandAPI_BuyBlackMarketItem_88__Fun(global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult> _callback) : base(1, 0)
		{
			this._callback = _callback;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object result = ( ( __fn_dyn1 == global::haxe.lang.Runtime.undefined ) ? ( (object) (__fn_float1) ) : ( __fn_dyn1 ) );
			Delegate(result);
			return null;
		}
		
		
		public  void Delegate(object result)
		{
			if (( this._callback != null ))
			{
				// A null result is not wrapped: the callback receives a null OpenChestResult
				// rather than an object built from null.
				this._callback(( (result != null) ? (new global::lanvetor.rambo.gameData.OpenChestResult(((object)(result)))) : (((global::lanvetor.rambo.gameData.OpenChestResult) (null))) ));
			}
			
		}
		
		
		public global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult> _callback;
		
	}
	
	
}
