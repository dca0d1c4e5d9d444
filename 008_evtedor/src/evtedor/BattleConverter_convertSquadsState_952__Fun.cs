/*
 * A comparator for hero id strings. Each id is parsed with Std.parseInt, and the two ints are
 * compared with Reflect.compare, so ids order numerically rather than as text.
 */
using haxe.lang;

namespace evtedor {
	public class BattleConverter_convertSquadsState_952__Fun : Function {
		
		public BattleConverter_convertSquadsState_952__Fun() : base(2, 1) {
		}
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			string heroId2 = __fn_dyn2 == Runtime.undefined ? ( (( global::haxe.lang.Runtime.toString(((double) (__fn_float2))) ))) : global::haxe.lang.Runtime.toString(__fn_dyn2);
			string heroId1 = __fn_dyn1 == Runtime.undefined ? ( (( global::haxe.lang.Runtime.toString(((double) (__fn_float1))) ))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			// For example, "9" against "10" gives a negative result, whereas a plain string
			// comparison would put "10" first.
			return ((double) (((global::haxe.root.Reflect.compare(global::haxe.root.Std.parseInt(heroId1), global::haxe.root.Std.parseInt(heroId2)))) ));
		}
		
		public static BattleConverter_convertSquadsState_952__Fun __hx_current;
	}
}
