/*
 * Per-object callback for the immortality effect. For each building that reports it can be
 * affected by immortality, it adds the captured duration to immortalityDuration, so repeated
 * effects stack: 2000 plus 3000 gives 5000. Objects that are not buildings are skipped.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class HeroAbilitiesApplyer_applyAbilityEffectBuilding_124__Fun : global::haxe.lang.Function {
		
		public int duration;
		
		
		public HeroAbilitiesApplyer_applyAbilityEffectBuilding_124__Fun(int duration) : base(1, 0) {
			this.duration = duration;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject o = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
			global::evtedor.battle.entities.Building building = ((object) (o)) as global::evtedor.battle.entities.Building;
			if (( ( building != default(object) ) && building.isAffectedByImmortality() )) {
				building.immortalityDuration = ((int) (((int) ((building.immortalityDuration + this.duration))) ) );
			}
			return null;
		}
		
	}
}
