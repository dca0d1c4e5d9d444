/*
 * members key converter for the constructor, returning each key unchanged. A dynamic call turns
 * its double or object argument into a string with Runtime.toString.
 */
namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_new_711__Fun_4 : haxe.lang.Function
	{
		public static ClanDataBase_new_711__Fun_4 __hx_current;
		
		public ClanDataBase_new_711__Fun_4() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k1 = __fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
			return Delegate(k1);
		}
		
		
		public string Delegate(string k1)
		{
			return k1;
		}
		
		
	}
}
