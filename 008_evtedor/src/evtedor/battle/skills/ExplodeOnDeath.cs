/*
 * Turns a skill's power into death-explosion stats on a UnitStats. applyAttacker reaches the hero
 * stats of the squad at the given id, applySelf reaches the stats of a given hero unit, and both
 * pass the work to mod. mod adds power to the explosion damage. It raises the explosion range to
 * the scaled range field only if that is larger, so several of these skills add up their damage
 * but keep only the widest range. range is this class's only state; the runtime setters fill it
 * in.
 */
namespace evtedor.battle.skills {
	/// <summary>
	/// Makes a hero explode when it dies, dealing power to the enemies within range (in
	/// hundredths of a cell, as the defs give it).
	/// </summary>
	public class ExplodeOnDeath : global::evtedor.battle.skills.SkillEffectDef {
		public ExplodeOnDeath(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public ExplodeOnDeath() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.ExplodeOnDeath.__hx_ctor_rambo_battle_skills_ExplodeOnDeath(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_skills_ExplodeOnDeath(global::evtedor.battle.skills.ExplodeOnDeath __hx_this) {
			// range starts at 0, which mod scales to 0, so it never raises a stored range until it
			// is set.
			__hx_this.range = 0;
			global::evtedor.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
		}
		
		
		public int range;
		
		/// <summary>
		/// An attacking hero keeps these through initHero, which sets no explosion of its own.
		/// </summary>
		public override void applyAttacker(int squadId, int power, global::evtedor.battle.AttackerMods mods, double duration, int subEffectRadius) {
			// A negative squadId, or a squad with no hero, changes nothing. Here there is no case
			// that applies the effect to every squad.
			if (( ( squadId >= 0 ) && ( mods.squads[squadId].hero != null ) )) {
				this.mod(mods.squads[squadId].hero, power);
			}
			
		}
		
		
		public override void applySelf(global::evtedor.battle.entities.Unit hero, int power) {
			// Writes to the unit's own stats rather than to a squad entry in AttackerMods.
			this.mod(hero.stats, power);
		}
		
		
		public virtual void mod(global::evtedor.battle.UnitStats stats, int power) {
			// Damage stacks additively across calls and skills.
			stats.deathExplosionDamage += power;
			// Range does not stack, and integer division scales it. Range 250 gives 250 * 8 / 100
			// = 20. Range 10 gives 80 / 100 = 0. A stored range of 24 stays 24 against either.
			stats.deathExplosionRange = global::System.Math.Max(stats.deathExplosionRange, ( ( this.range * 8 ) / 100 ));
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1679795645:
						// The cast truncates, so 150.7 stores 150.
						this.range = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1679795645:
						// A boxed value goes through Runtime.toInt.
						this.range = global::haxe.lang.Runtime.toInt(@value);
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
					case 908037146:
						return new global::haxe.lang.Closure(this, "applySelf", 908037146);
					case 5445314:
						return new global::haxe.lang.Closure(this, "mod", 5445314);
					case 1679795645:
						// range comes back boxed as an int. The three method names come back as
						// Closures bound to this instance.
						return this.range;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1679795645:
						return (double) this.range;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1091712451:
						this.applyAttacker(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle.AttackerMods) (dynargs[2])), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toInt(dynargs[4]));
						break;
					case 908037146:
						this.applySelf(((global::evtedor.battle.entities.Unit) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					case 5445314:
						// mod here takes UnitStats, unlike the building boosts, whose mod takes
						// MapObjectStatsBoost.
						this.mod(((global::evtedor.battle.UnitStats) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				// All three methods are void, so the dynamic call returns null.
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				// range is listed before the base's field names.
				baseArr.push("range");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
