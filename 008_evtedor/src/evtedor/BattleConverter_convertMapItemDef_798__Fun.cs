/*
 * A two-argument callback that copies health and shieldPower from the data object onto the
 * MapObjectLevelDef passed first. Both values are truncated to int and written in place, and the
 * callback returns null.
 */
using haxe.lang;
using evtedor.battle;

namespace evtedor {
	public class BattleConverter_convertMapItemDef_798__Fun : Function {
		
		public BattleConverter_convertMapItemDef_798__Fun() : base(2, 0) {
		}
		
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			object data = __fn_dyn2 == Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			MapObjectLevelDef lvlDef = __fn_dyn1 == Runtime.undefined ? ((MapObjectLevelDef) (((object) (__fn_float1)))) : ((MapObjectLevelDef) (__fn_dyn1));
			lvlDef.health = ((int) (global::haxe.lang.Runtime.getField_f(data, "health", (((int) (2097555612))), true)) );
			// The shield value is read from a field of the same name on the data object.
			lvlDef.shieldPower = ((int) (global::haxe.lang.Runtime.getField_f(data, "shieldPower", (((int) (2023482076))), true)) );
			return null;
		}
		
		public static BattleConverter_convertMapItemDef_798__Fun __hx_current;
	}
}
