/*
 * Defines a one-argument callable that reads the weight field of its argument and returns it as a
 * whole number held in a double.
 */
namespace evtedor.modules
{
	public class BattleModule_getHeroCellReward_1318__Fun : global::haxe.lang.Function
	{
		public   BattleModule_getHeroCellReward_1318__Fun() : base(1, 1)
		{
			{
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// When the caller passes a plain number, it arrives in the float slot with the object
			// slot marked undefined, so the number is boxed back into one value.
			object a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : (__fn_dyn1) );
			return ((double) (((int) (global::haxe.lang.Runtime.getField_f(a, "weight", 27685240, true)) )) );
		}
		
		
		public static BattleModule_getHeroCellReward_1318__Fun __hx_current;
	}
	
}
