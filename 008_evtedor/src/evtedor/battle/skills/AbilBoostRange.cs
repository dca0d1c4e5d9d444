/*
 * Boost effect for an action's range that keeps whichever value has the larger magnitude instead
 * of adding. AbilBoost picks the actions it applies to.
 */
using System;
namespace evtedor.battle.skills{
	public class AbilBoostRange : global::evtedor.battle.skills.AbilBoost {
		public    AbilBoostRange(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    AbilBoostRange() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.AbilBoostRange.__hx_ctor_rambo_battle_skills_AbilBoostRange(this);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_AbilBoostRange(global::evtedor.battle.skills.AbilBoostRange self){
			global::evtedor.battle.skills.AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(self);
		}
		
		
		/// <summary>
		/// Compares absolute values: a range of -3 with power 2 stays -3, while a range of 1 with
		/// power -4 becomes -4, so the sign comes from whichever value wins. Equal magnitudes keep
		/// the existing value.
		/// </summary>
		public override   void mod(global::evtedor.battle.AbilStats stats, int power){
			if (( global::System.Math.Abs(((double) (stats.boost.range) )) >= global::System.Math.Abs(((double) (power) )) )) {
				return;
			}
			
			stats.boost.range = power;
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			if (( hash == 5445314 )) {
				return new global::haxe.lang.Closure(this, "mod", 5445314);
			}
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
	}
}
