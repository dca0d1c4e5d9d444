/*
 * Defines a one-argument callable that looks up the argument's weight field and hands it back as a
 * truncated whole number in double form.
 */
namespace evtedor.modules
{
	public class BattleModule_getHeroCellReward_1342__Fun : global::haxe.lang.Function
	{
		public   BattleModule_getHeroCellReward_1342__Fun() : base(1, 1)
		{
			{
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			object a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
			// For a stored weight of 3.7, the int cast drops the fraction to 3, so the callable
			// returns 3.0.
			return ((double) (((int) (global::haxe.lang.Runtime.getField_f(a, "weight", 27685240, true)) )) );
		}
		
		
		public static BattleModule_getHeroCellReward_1342__Fun __hx_current;
		
	}
	
}
