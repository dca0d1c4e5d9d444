/*
 * One-argument function object that turns its argument into a string key and returns it unchanged.
 */
using System;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	public class ClanHeadhuntingData_Dispatch_711__Fun_12 : global::haxe.lang.Function
	{
		public static ClanHeadhuntingData_Dispatch_711__Fun_12 __hx_current;
		
		public ClanHeadhuntingData_Dispatch_711__Fun_12() : base(1, 0)
		{
			unchecked
			{
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked
			{
				// When the dynamic argument is undefined, the numeric float argument is converted
				// instead, so number keys also become strings.
				string k = ((string) ((( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString((object) __fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1))) );
				return this.Delegate(k);
			}
			
		}
		
		
		public string Delegate(string k)
		{
			unchecked
			{
				return k;
			}
			
		}
		
		
	}
}
