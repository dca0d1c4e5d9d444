/*
 * Supplies the effect for the TimeLimetedEffectDef queueing. createEffect wraps power in
 * StackableEffect.ArmorBoostStackable, and the base class pairs that with the duration for each
 * selected squad. Only createEffect is overridden. applyAttacker, applyToHeroes and every other
 * reflection case are handled by TimeLimetedEffectDef.
 */
namespace evtedor.battle.skills {
	/// <summary>
	/// Raises the landing units' armor by power percent for a while.
	/// </summary>
	public class TimeLimitedArmorBoost : global::evtedor.battle.skills.TimeLimetedEffectDef {
		public TimeLimitedArmorBoost(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TimeLimitedArmorBoost() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.TimeLimitedArmorBoost.__hx_ctor_rambo_battle_skills_TimeLimitedArmorBoost(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_skills_TimeLimitedArmorBoost(global::evtedor.battle.skills.TimeLimitedArmorBoost __hx_this) {
			global::evtedor.battle.skills.TimeLimetedEffectDef.__hx_ctor_rambo_battle_skills_TimeLimetedEffectDef(__hx_this);
		}
		
		
		public override global::evtedor.battle.effects.StackableEffect createEffect(int power) {
			// power is passed on as given, with no scaling here. A skill with power 25 produces
			// ArmorBoostStackable(25) for each squad.
			return global::evtedor.battle.effects.StackableEffect.ArmorBoostStackable(power);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 49846957:
						// Bound to this instance, so dynamic lookups reach this override.
						return new global::haxe.lang.Closure(this, "createEffect", 49846957);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 49846957:
						// Dynamic calls return the created effect. Any other hash goes to
						// TimeLimetedEffectDef.
						return this.createEffect(global::haxe.lang.Runtime.toInt(dynargs[0]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
}
