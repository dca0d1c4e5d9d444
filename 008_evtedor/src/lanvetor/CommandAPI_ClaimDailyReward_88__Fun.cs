/*
 * Adapts a callback taking OpenChestResult[] into a one-argument Haxe runtime function, turning
 * the dynamic Haxe Array it receives into a typed array before calling back.
 */
using System;



namespace lanvetor
{
	public class CommandAPI_ClaimDailyReward_88__Fun : global::haxe.lang.Function
	{
		
		public CommandAPI_ClaimDailyReward_88__Fun(global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback) : base(1, 0)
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
				global::lanvetor.rambo.gameData.OpenChestResult[] tmp = default(global::lanvetor.rambo.gameData.OpenChestResult[]);
				
				if (( result != null ))
				{
					global::haxe.root.Array a = ((global::haxe.root.Array) (result) );
					int _g_length = a.length;
					global::lanvetor.rambo.gameData.OpenChestResult[] result1 = new global::lanvetor.rambo.gameData.OpenChestResult[((int) (_g_length) )];
					// Fills from the last index down: for length 3, _g_length becomes 2, 1, 0 with
					// i at 3, 2, 1; the next pass gives i 0 and stops, so an empty Array yields an
					// empty result.
					while (true)
					{
						int i = 0;
						_g_length--;
						i = ( _g_length + 1 );
						if (( i <= 0 )){
							break;
						}
						
						result1[((int) (_g_length) )] = new global::lanvetor.rambo.gameData.OpenChestResult(((object) (a.__get(_g_length)) ));
					}
					
					tmp = result1;
				}
				else
				{
					// A null result reaches the callback as null, not as an empty array.
					tmp = ((global::lanvetor.rambo.gameData.OpenChestResult[]) (null) );
				}
				
				this._callback(tmp);
			}
			
		}
		
		
		public global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback;
		
	}
	
	
}
