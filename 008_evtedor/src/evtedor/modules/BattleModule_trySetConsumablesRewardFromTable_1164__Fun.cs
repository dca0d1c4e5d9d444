/*
 * Defines a one-argument callable that reads the weight field of whatever value it receives and
 * yields that weight cut to an integer, returned as a double.
 */
namespace evtedor.modules
{
	public class BattleModule_trySetConsumablesRewardFromTable_1164__Fun : global::haxe.lang.Function
	{
		public   BattleModule_trySetConsumablesRewardFromTable_1164__Fun() : base(1, 1)
		{
			{
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// A numeric argument comes in through the float slot with the object slot undefined;
			// boxing it lets one field lookup serve both calling forms.
			object a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
			return ((double) (((int) (global::haxe.lang.Runtime.getField_f(a, "weight", 27685240, true)) )) );
		}
		
		
		public static BattleModule_trySetConsumablesRewardFromTable_1164__Fun __hx_current;
	}
	
}
