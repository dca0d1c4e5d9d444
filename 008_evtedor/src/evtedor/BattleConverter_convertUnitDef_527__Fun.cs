/*
 * A one-argument mapper that turns any object with numeric x and y fields into a new Vec2,
 * truncating each coordinate to int.
 */
using haxe.lang;
using evtedor.battle;

namespace evtedor {
	public class BattleConverter_convertUnitDef_527__Fun : Function {
		
		public BattleConverter_convertUnitDef_527__Fun() : base(1, 0) {
		}
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object p = __fn_dyn1 == Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1;
			// The int cast truncates toward zero, so x 3.7 and y -2.2 give Vec2(3, -2).
			return new Vec2(((int) (global::haxe.lang.Runtime.getField_f(p, "x", (((int) (120))), true) )), ((int) (global::haxe.lang.Runtime.getField_f(p, "y", (((int) (121))), true) )));
		}
		
		public static BattleConverter_convertUnitDef_527__Fun __hx_current;
	}
}
