/*
 * Builds each inner perk tree for the perksTrees dictionary that Dispatch creates. From one raw
 * tree value it returns a DispatchingDictionary with string keys and int values, using converters
 * cached in ClanDataBase_Dispatch_711__Fun_1 and _0.
 */
using System;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_Dispatch_711__Fun : haxe.lang.Function
	{
		public static ClanDataBase_Dispatch_711__Fun __hx_current;
		
		public ClanDataBase_Dispatch_711__Fun() : base(1, 0)
		{
		}
		
		
		/// <summary>
		/// When the object argument is Runtime.undefined, the value arrived in the double slot and
		/// is boxed instead.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v2 = __fn_dyn1 == haxe.lang.Runtime.undefined ? (object) __fn_float1 : __fn_dyn1;
			return Delegate(v2);
		}
		
		
		public DispatchingDictionary<string, int, int?> Delegate(object v2)
		{
			ClanDataBase_Dispatch_711__Fun_1 keyFun = ClanDataBase_Dispatch_711__Fun_1.__hx_current ?? (ClanDataBase_Dispatch_711__Fun_1.__hx_current = new ClanDataBase_Dispatch_711__Fun_1());
			ClanDataBase_Dispatch_711__Fun_0 valueFun = ClanDataBase_Dispatch_711__Fun_0.__hx_current ?? (ClanDataBase_Dispatch_711__Fun_0.__hx_current = new ClanDataBase_Dispatch_711__Fun_0());
			return new DispatchingDictionary<string, int, int?>(new Func<string, string>(keyFun.Delegate), new Func<object, int>(valueFun.Delegate), v2);
		}
		
		
	}
}
