/*
 * Turns a MapObjectDef and a level into the numbers a map object uses by scaling the def's values
 * with the percentages held in boost. The initializer creates a new MapObjectStatsBoost and two
 * empty processor arrays. applyBonus reads boost once per call, so a later change to boost has no
 * effect until applyBonus runs again. Each call recomputes from the def rather than from earlier
 * results, so repeated calls do not compound. The fields and applyBonus itself can also be reached
 * by name through the HxObject hooks.
 */
namespace evtedor.battle {
	/// <summary>
	/// A map object's stats in this battle: its def and level taken through the boosts that the
	/// defender's heroes, perks and modifiers set before init, plus the processors its shots and
	/// explosions run.
	/// </summary>
	public class MapObjectStats : global::haxe.lang.HxObject {
		/// <summary>
		/// Leaves boost and both processor arrays null, so boost must be assigned before
		/// applyBonus, which reads it without a check.
		/// </summary>
		public MapObjectStats(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public MapObjectStats() {
			global::evtedor.battle.MapObjectStats.__hx_ctor_rambo_battle_MapObjectStats(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_MapObjectStats(global::evtedor.battle.MapObjectStats __hx_this) {
			__hx_this.boost = new global::evtedor.battle.MapObjectStatsBoost();
			__hx_this.afterHitProcessors = new global::haxe.root.Array(new object[]{});
			__hx_this.explosionProcessors = new global::haxe.root.Array(new object[]{});
		}
		
		
		public int health;
		
		public int damage;
		
		public int shotDelay;
		
		public int period;
		
		public int burstReload;
		
		public int duration;
		
		public int destructionResistance;
		
		public int energyGainPenalty;
		
		public global::evtedor.battle.MapObjectStatsBoost boost;
		
		public global::haxe.root.Array afterHitProcessors;
		
		public global::haxe.root.Array explosionProcessors;
		
		/// <summary>
		/// A level the def lacks gives no health, damage or duration; an object without levels
		/// keeps only the timings of its def.
		/// </summary>
		public virtual void applyBonus(global::evtedor.battle.MapObjectDef def, int level) {
			// def must not be null; only def.levels may be, and a null levels collection skips the
			// per-level block just as a missing level does.
			global::evtedor.battle.MapObjectLevelDef levelDef = ( (( def.levels == null )) ? (null) : (((global::evtedor.battle.MapObjectLevelDef) (def.levels.@get(level)) )) );
			// Without a level entry, health, damage and duration keep whatever they held before:
			// zero on a new instance, or the results of an earlier call.
			if (( levelDef != null )) {
				// The multiply comes before the divide, so a health of 250 with boost.health 20
				// gives 250*120/100 = 300. The division truncates, so 7 with a boost of 15 gives
				// 805/100 = 8, and a boost of -100 gives 0.
				this.health = ( ( levelDef.health * ( 100 + this.boost.health ) ) / 100 );
				this.damage = ( ( levelDef.damage * ( 100 + this.boost.damage ) ) / 100 );
				this.duration = ( ( levelDef.duration * ( 100 + this.boost.duration ) ) / 100 );
			}
			
			// Timings use the same formula on the def's base values, so a negative boost shortens
			// them: a shotDelay of 1000 with boost.shotDelay -25 gives 1000*75/100 = 750.
			this.shotDelay = ( ( def.shotDelay * ( 100 + this.boost.shotDelay ) ) / 100 );
			this.period = ( ( def.period * ( 100 + this.boost.period ) ) / 100 );
			this.burstReload = ( ( def.burstReload * ( 100 + this.boost.burstReload ) ) / 100 );
			// These two are copied from boost as they are, with no def value or percentage
			// applied, so they follow boost alone.
			this.destructionResistance = this.boost.destructionResistance;
			this.energyGainPenalty = this.boost.energyGainPenalty;
		}
		
		
		/// <summary>
		/// Each case truncates the double toward zero and returns the original value, not the
		/// stored int.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2097555612:
						this.health = ((int) (@value) );
						return @value;
					case 501518447:
						this.damage = ((int) (@value) );
						return @value;
					case 1383671849:
						this.shotDelay = ((int) (@value) );
						return @value;
					case 991650049:
						this.period = ((int) (@value) );
						return @value;
					case 1753576729:
						this.burstReload = ((int) (@value) );
						return @value;
					case 344854356:
						this.duration = ((int) (@value) );
						return @value;
					case 684547915:
						this.destructionResistance = ((int) (@value) );
						return @value;
					case 119712226:
						this.energyGainPenalty = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2097555612:
						this.health = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 501518447:
						this.damage = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1383671849:
						this.shotDelay = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 991650049:
						this.period = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 1753576729:
						this.burstReload = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 344854356:
						this.duration = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 684547915:
						this.destructionResistance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 119712226:
						this.energyGainPenalty = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					case 922232611:
						this.boost = ((global::evtedor.battle.MapObjectStatsBoost) (@value));
						return @value;
					case 665174872:
						this.afterHitProcessors = ((global::haxe.root.Array) (@value));
						return @value;
					case 1214639830:
						this.explosionProcessors = ((global::haxe.root.Array) (@value));
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1648943697:
						// Asking for applyBonus by name returns a new Closure bound to this
						// instance on every request.
						return new global::haxe.lang.Closure(this, "applyBonus", 1648943697);
					case 2097555612:
						return this.health;
					case 501518447:
						return this.damage;
					case 1383671849:
						return this.shotDelay;
					case 991650049:
						return this.period;
					case 1753576729:
						return this.burstReload;
					case 344854356:
						return this.duration;
					case 684547915:
						return this.destructionResistance;
					case 119712226:
						return this.energyGainPenalty;
					case 922232611:
						return this.boost;
					case 665174872:
						return this.afterHitProcessors;
					case 1214639830:
						return this.explosionProcessors;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2097555612:
						return (double) this.health;
					case 501518447:
						return (double) this.damage;
					case 1383671849:
						return (double) this.shotDelay;
					case 991650049:
						return (double) this.period;
					case 1753576729:
						return (double) this.burstReload;
					case 344854356:
						return (double) this.duration;
					case 684547915:
						return (double) this.destructionResistance;
					case 119712226:
						return (double) this.energyGainPenalty;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		/// <summary>
		/// Calls applyBonus with an argument array. dynargs[0] is cast to MapObjectDef and
		/// dynargs[1] is converted with Runtime.toInt. Fewer than two entries throws
		/// IndexOutOfRangeException.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1648943697:
						this.applyBonus(((global::evtedor.battle.MapObjectDef) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]));
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				// applyBonus has no result, so a call by name always returns null.
				return null;
			}
		}


		/// <summary>
		/// Names are pushed last-declared first, ending with health; applyBonus is not listed
		/// because only fields are pushed.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("explosionProcessors");
				baseArr.push("afterHitProcessors");
				baseArr.push("boost");
				baseArr.push("energyGainPenalty");
				baseArr.push("destructionResistance");
				baseArr.push("duration");
				baseArr.push("burstReload");
				baseArr.push("period");
				baseArr.push("shotDelay");
				baseArr.push("damage");
				baseArr.push("health");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
