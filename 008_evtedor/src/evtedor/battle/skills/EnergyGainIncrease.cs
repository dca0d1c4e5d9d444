/*
 * Adds power to energyGainBoost in the AttackerMods it receives. It works on the attacker's side,
 * not on a building boost. squadId, duration and subEffectRadius are ignored, so the result is the
 * same whichever squad's skill applies it. The reflection overrides expose applyAttacker to the
 * Haxe runtime by hash.
 */
namespace evtedor.battle.skills {
	/// <summary>
	/// Raises the energy the attacker gains from each destroyed building by power percent.
	/// </summary>
	public class EnergyGainIncrease : global::evtedor.battle.skills.SkillEffectDef {
		public EnergyGainIncrease(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public EnergyGainIncrease() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.EnergyGainIncrease.__hx_ctor_rambo_battle_skills_EnergyGainIncrease(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_skills_EnergyGainIncrease(global::evtedor.battle.skills.EnergyGainIncrease __hx_this) {
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
		}
		
		
		public override void applyAttacker(int squadId, int power, global::evtedor.battle.AttackerMods mods, double duration, int subEffectRadius) {
			// Sums across skills. Powers 10 and 5 raise energyGainBoost by 15 in total, and a
			// negative power would lower it.
			mods.energyGainBoost += power;
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1091712451:
						// Returns a Closure bound to this instance, so a dynamic call reaches this
						// override.
						return new global::haxe.lang.Closure(this, "applyAttacker", 1091712451);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1091712451:
						this.applyAttacker(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.AttackerMods) (dynargs[2])), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
}
