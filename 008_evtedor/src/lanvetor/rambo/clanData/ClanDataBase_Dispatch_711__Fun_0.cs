/*
 * Converts one raw perk value to an int with Runtime.toInt. The dynamic entry point returns that
 * int widened to double, while inner tree dictionaries call the typed Delegate.
 */
namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_Dispatch_711__Fun_0 : haxe.lang.Function
	{
		public static ClanDataBase_Dispatch_711__Fun_0 __hx_current;
		
		public ClanDataBase_Dispatch_711__Fun_0() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object v3 = __fn_dyn1 == haxe.lang.Runtime.undefined ? (object) __fn_float1 : __fn_dyn1;
			return Delegate(v3);
		}
		
		
		public int Delegate(object v3)
		{
			return haxe.lang.Runtime.toInt(v3);
		}
		
		
	}
}
