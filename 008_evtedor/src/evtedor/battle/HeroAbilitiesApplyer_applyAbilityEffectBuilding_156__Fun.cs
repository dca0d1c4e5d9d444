/*
 * Per-object callback for the building attack boost. Each Turret among the enumerated objects gets
 * a new AttackBoostInstance built from the captured stats, appended to its attackBoost list, which
 * is created on first use. Other objects are skipped, and applying the effect again adds another
 * instance instead of replacing one.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle {
public class HeroAbilitiesApplyer_applyAbilityEffectBuilding_156__Fun : global::haxe.lang.Function {
		
		public global::evtedor.battle.BuildingAttackBoostStats stats;
		
		
		public HeroAbilitiesApplyer_applyAbilityEffectBuilding_156__Fun(global::evtedor.battle.BuildingAttackBoostStats stats) : base(1, 0) {
			this.stats = stats;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			global::evtedor.battle.entities.MapObject o = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
			global::evtedor.battle.entities.objects.Turret turret = ((object) (o)) as global::evtedor.battle.entities.objects.Turret;
			if (( turret != default(object) )) {
				{
					if (( turret.attackBoost == default(object) )) {
						turret.attackBoost = new global::haxe.root.Array(new object[]{});
					}
					turret.attackBoost.push(new global::evtedor.battle.entities.objects.AttackBoostInstance(this.stats));
				}
			}
			return null;
		}
		
	}
}
