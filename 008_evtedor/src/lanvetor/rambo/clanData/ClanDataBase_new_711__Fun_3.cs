/*
 * members value converter for the constructor that wraps each raw entry in a new ClanMember. The
 * boxed double is used when the object argument is undefined.
 */
namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_new_711__Fun_3 : haxe.lang.Function
	{
		public static ClanDataBase_new_711__Fun_3 __hx_current;
		
		public ClanDataBase_new_711__Fun_3() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v1 = __fn_dyn1 == haxe.lang.Runtime.undefined ? (object) __fn_float1 : __fn_dyn1;
			return Delegate(v1);
		}
		
		
		public ClanMember Delegate(object v1)
		{
			return new ClanMember(v1);
		}
		
		
	}
}
