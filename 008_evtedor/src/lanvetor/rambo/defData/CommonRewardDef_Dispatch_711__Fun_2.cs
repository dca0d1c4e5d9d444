/*
 * Returns its one argument as a string: the runtime passes either a float or a dynamic value, the
 * float being used when the dynamic slot holds undefined.
 */
namespace lanvetor.rambo.defData
{
	public class CommonRewardDef_Dispatch_711__Fun_2 : haxe.lang.Function
	{
		public static CommonRewardDef_Dispatch_711__Fun_2 __hx_current = null;
		
		
		public CommonRewardDef_Dispatch_711__Fun_2() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return Delegate((__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(__fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public string Delegate(string k2) {
			return k2;
		}
		
		
	}
}
