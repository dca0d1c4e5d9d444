/*
 * Adapts an Action that takes a string-to-int Dictionary so the Haxe runtime can call it. Each
 * field of the dynamic argument is copied into the dictionary.
 */
using System;



namespace lanvetor
{
	public class CommandAPI_RecieveVideoAdRewardSurprise_88__Fun : global::haxe.lang.Function
	{
		
		public CommandAPI_RecieveVideoAdRewardSurprise_88__Fun(global::System.Action<global::System.Collections.Generic.Dictionary<string, int>> _callback) : base(1, 0)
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
				global::System.Collections.Generic.Dictionary<string, int> tmp = default(global::System.Collections.Generic.Dictionary<string, int>);
				// If the argument is null, tmp keeps its default of null and the callback receives
				// null, not an empty dictionary.
				if (( result != null ))
				{
					global::System.Collections.Generic.Dictionary<string, int> dict = new global::System.Collections.Generic.Dictionary<string, int>();
					int index = 0;
					global::haxe.root.Array fields = global::haxe.root.Reflect.fields(result);
					while (( index < fields.length ))
					{
						string key = global::haxe.lang.Runtime.toString(fields.__get(index));
						index++;
						// Each field name becomes a key and its value goes through toInt, so an
						// object whose field a holds 2 yields the entry a mapped to 2.
						dict.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(result, key)));
					}
					
					tmp = dict;
				}
				
				this._callback(tmp);
			}
			
		}
		
		
		public global::System.Action<global::System.Collections.Generic.Dictionary<string, int>> _callback;
		
	}
	
	
}
