/*
 * Enumerator for building effects limited to an area. It captures the hero position and effect
 * range and forwards the per-object callback with them to HeroAbilitiesApplyer.queryObjects, so
 * only objects reported by that query are affected.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class HeroAbilitiesApplyer_applyAbilityEffectBuildingInRange_109__Fun : global::haxe.lang.Function {
		
		public int posY;
		
		public int posX;
		
		public int effectRange;
		
		
		public HeroAbilitiesApplyer_applyAbilityEffectBuildingInRange_109__Fun(int posY, int posX, int effectRange) : base(1, 0) {
			this.posY = posY;
			this.posX = posX;
			this.effectRange = effectRange;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			global::haxe.lang.Function fn = ((global::haxe.lang.Function) (__fn_dyn1) );
			global::evtedor.battle.HeroAbilitiesApplyer.queryObjects(this.posX, this.posY, this.effectRange, fn);
			return null;
		}
		
	}
}
