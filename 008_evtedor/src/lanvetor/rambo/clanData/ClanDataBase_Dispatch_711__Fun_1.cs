/*
 * Key converter for inner perk trees that returns its string unchanged. A dynamic call first turns
 * a double or object argument into a string with Runtime.toString.
 */
namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_Dispatch_711__Fun_1 : haxe.lang.Function
	{
		public static ClanDataBase_Dispatch_711__Fun_1 __hx_current;
		
		public ClanDataBase_Dispatch_711__Fun_1() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k3 = __fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
			return Delegate(k3);
		}
		
		
		public string Delegate(string k3)
		{
			return k3;
		}
		
		
	}
}
