/*
 * One-argument function object that returns an entry's "weight" field truncated to an integer,
 * unwrapping its argument the same way as the battle reward weight functions.
 */
using haxe.root;
namespace evtedor.modules.heroes {
	public class HeroSkillsModule_getRandomSlotSkill_94__Fun : haxe.lang.Function {
		public static HeroSkillsModule_getRandomSlotSkill_94__Fun __hx_current;
		public HeroSkillsModule_getRandomSlotSkill_94__Fun() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object item = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object)(__fn_float1)) : __fn_dyn1);
			return ((int) (haxe.lang.Runtime.getField_f(item, "weight", (int) (27685240), true)) );
		}
	}
}
