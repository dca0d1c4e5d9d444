/*
 * heroes key converter used by Dispatch that returns each key unchanged. A dynamic call first
 * converts its double or object argument into a string with Runtime.toString.
 */
namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_Dispatch_711__Fun_6 : haxe.lang.Function
	{
		public static ClanDataBase_Dispatch_711__Fun_6 __hx_current;
		
		public ClanDataBase_Dispatch_711__Fun_6() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k = __fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
			return Delegate(k);
		}
		
		
		public string Delegate(string k)
		{
			return k;
		}
		
		
	}
}
