/*
 * Boost effect that adds the skill's power to the damage field of each targeted action's boost
 * stats. AbilBoost picks the targets, either one action or all of them.
 */
namespace evtedor.battle.skills{
	public class AbilBoostDamage : global::evtedor.battle.skills.AbilBoost {
		public    AbilBoostDamage(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    AbilBoostDamage() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.AbilBoostDamage.__hx_ctor_rambo_battle_skills_AbilBoostDamage(this);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_AbilBoostDamage(global::evtedor.battle.skills.AbilBoostDamage self){
			global::evtedor.battle.skills.AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(self);
		}
		
		
		/// <summary>
		/// Additive: a damage boost of 5 followed by power 3 leaves 8, and a negative power
		/// subtracts.
		/// </summary>
		public override   void mod(global::evtedor.battle.AbilStats stats, int power){
			stats.boost.damage += power;
		}
		
		
		/// <summary>
		/// Answers the mod hash with a closure on this object and leaves every other hash to
		/// AbilBoost.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			if (( hash == 5445314 )) {
				return new global::haxe.lang.Closure(this, "mod", 5445314);
			}
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
	}
}
