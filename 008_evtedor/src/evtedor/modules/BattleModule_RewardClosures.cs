/*
 * Three one-argument function objects with identical bodies, each mapping an entry to its "weight"
 * field as a whole number. Each reads the field through the Haxe runtime, truncates it to an int
 * and returns that as a double.
 */
using haxe.root;
namespace evtedor.modules {
	public class BattleModule_trySetConsumablesRewardFromTable_1275__Fun : haxe.lang.Function {
		public static BattleModule_trySetConsumablesRewardFromTable_1275__Fun __hx_current;
		public BattleModule_trySetConsumablesRewardFromTable_1275__Fun() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// Haxe passes the single argument either in the float slot or in the object slot; the
			// runtime's undefined sentinel means the float holds it, so it is boxed into the item.
			object item = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object)(__fn_float1)) : __fn_dyn1);
			// Casting to int truncates toward zero, so a weight of 2.9 comes back as 2.0.
			return ((int) (haxe.lang.Runtime.getField_f(item, "weight", (int) (27685240), true)) );
		}
	}
	public class BattleModule_getHeroCellReward_1450__Fun : haxe.lang.Function {
		public static BattleModule_getHeroCellReward_1450__Fun __hx_current;
		public BattleModule_getHeroCellReward_1450__Fun() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object item = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object)(__fn_float1)) : __fn_dyn1);
			return ((int) (haxe.lang.Runtime.getField_f(item, "weight", (int) (27685240), true)) );
		}
	}
	public class BattleModule_getHeroCellReward_1426__Fun : haxe.lang.Function {
		public static BattleModule_getHeroCellReward_1426__Fun __hx_current;
		public BattleModule_getHeroCellReward_1426__Fun() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object item = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object)(__fn_float1)) : __fn_dyn1);
			return ((int) (haxe.lang.Runtime.getField_f(item, "weight", (int) (27685240), true)) );
		}
	}
}
