/*
 * Effects are queued, not applied at once. For each selected SquadStats, applyAttacker pushes a
 * StackableEffectWithDuration onto onDropAppliedEffects; each entry pairs the result of
 * createEffect with the duration passed in and the applyToHeroes flag. The base createEffect
 * returns null, so a subclass has to override it for the queued entries to carry an effect.
 * applyToHeroes is the only state here, and the runtime setter fills it in.
 */
namespace evtedor.battle.skills {
	/// <summary>
	/// A skill that gives each unit of its hero's squad (every squad for -1) a stackable effect
	/// for the skill's duration as the unit lands; heroes get it only with applyToHeroes.
	/// createEffect chooses the effect.
	/// </summary>
	public class TimeLimetedEffectDef : global::evtedor.battle.skills.SkillEffectDef {
		public TimeLimetedEffectDef(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TimeLimetedEffectDef() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.TimeLimetedEffectDef.__hx_ctor_rambo_battle_skills_TimeLimetedEffectDef(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_skills_TimeLimetedEffectDef(global::evtedor.battle.skills.TimeLimetedEffectDef __hx_this) {
			// Heroes are left out unless applyToHeroes is later set to true.
			__hx_this.applyToHeroes = false;
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
		}
		
		
		public bool applyToHeroes;
		
		public override void applyAttacker(int squadId, int power, global::evtedor.battle.AttackerMods mods, double duration, int subEffectRadius) {
			// getSquads picks the SquadStats entries from mods that match squadId.
			global::haxe.root.Array squads = global::evtedor.battle.skills.SkillEffectDef.getSquads(squadId, mods);
			int i = 0;
			// createEffect is called once for each squad. With power 15 and three selected squads,
			// three entries are pushed, each built from its own createEffect(15) call.
			while (( i < squads.length )) {
				((global::evtedor.battle.SquadStats) (squads.__get(i++)) ).onDropAppliedEffects.push(new global::evtedor.battle.StackableEffectWithDuration(this.createEffect(power), duration, this.applyToHeroes));
			}
			
		}
		
		
		public virtual global::evtedor.battle.effects.StackableEffect createEffect(int power) {
			// The base effect is null. Subclasses replace it.
			return null;
		}
		
		
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1874397777:
						// The boxed value is converted with Runtime.toBool.
						this.applyToHeroes = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1091712451:
						return new global::haxe.lang.Closure(this, "applyAttacker", 1091712451);
					case 49846957:
						return new global::haxe.lang.Closure(this, "createEffect", 49846957);
					case 1874397777:
						return this.applyToHeroes;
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
					case 49846957:
						// createEffect returns its effect. applyAttacker is void, so it breaks out
						// and returns null.
						return this.createEffect(global::haxe.lang.Runtime.toInt(dynargs[0]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				// applyToHeroes is listed before the base's field names.
				baseArr.push("applyToHeroes");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
