/*
 * heroes value converter for the constructor that builds a new Hero from each raw entry. The boxed
 * double is used when the object argument is undefined.
 */
namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_new_711__Fun_5 : haxe.lang.Function
	{
		public static ClanDataBase_new_711__Fun_5 __hx_current;
		
		public ClanDataBase_new_711__Fun_5() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = __fn_dyn1 == haxe.lang.Runtime.undefined ? (object) __fn_float1 : __fn_dyn1;
			return Delegate(v);
		}
		
		
		public lanvetor.rambo.gameData.Hero Delegate(object v)
		{
			return new lanvetor.rambo.gameData.Hero(v);
		}
		
		
	}
}
