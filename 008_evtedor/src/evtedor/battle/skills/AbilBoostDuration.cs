/*
 * Boost effect that adds the skill's power to the duration field of each targeted action's boost
 * stats. AbilBoost chooses whether one named action or all actions are affected.
 */
namespace evtedor.battle.skills{
	public class AbilBoostDuration : global::evtedor.battle.skills.AbilBoost {
		public    AbilBoostDuration(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    AbilBoostDuration() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.AbilBoostDuration.__hx_ctor_rambo_battle_skills_AbilBoostDuration(this);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_AbilBoostDuration(global::evtedor.battle.skills.AbilBoostDuration self){
			global::evtedor.battle.skills.AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(self);
		}
		
		
		/// <summary>
		/// Additive, so power 2 applied to a duration boost of 1 leaves 3, and a negative power
		/// shortens it.
		/// </summary>
		public override   void mod(global::evtedor.battle.AbilStats stats, int power){
			stats.boost.duration += power;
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
