/*
 * Keeps a running total of miss chance in percent, built from entries that each carry a source id
 * and a percent. apply adds an entry only for an id not yet in expires, and in every case records
 * time plus duration as that id's expiry. unapply subtracts the percent stored in a given entry.
 * Together they keep missChance equal to the sum of the percents of entries added and not yet
 * unapplied. The expires map and instances array come from StackedEffectBase.
 */
namespace evtedor.battle.effects.stacked {
	/// <summary>
	/// Stacks the miss chances, in percent, that hits put on a shooter; missChance is their sum.
	/// </summary>
	public class DamageMissChance : global::evtedor.battle.effects.stacked.StackedEffectBase {
		public DamageMissChance(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public DamageMissChance() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.stacked.DamageMissChance.__hx_ctor_rambo_battle_effects_stacked_DamageMissChance(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked_DamageMissChance(global::evtedor.battle.effects.stacked.DamageMissChance __hx_this) {
			global::evtedor.battle.effects.stacked.StackedEffectBase.__hx_ctor_rambo_battle_effects_stacked_StackedEffectBase(__hx_this);
			// Starts at zero, the sum of no entries.
			__hx_this.missChance = 0;
		}
		
		
		public int missChance;
		
		/// <summary>
		/// A new id adds its percent and returns true; a repeat id only renews its expiry.
		/// </summary>
		public virtual bool apply(int time, int id, int percent, int duration) {
			bool worked = false;
			// For example, apply(1000, 7, 10, 500) on a new id raises missChance from 0 to 10 and
			// stores expiry 1500. A later apply(1200, 7, 25, 500) keeps 10, ignores the 25 and
			// moves the expiry to 1700.
			if (! (this.expires.exists(id)) ) {
				this.missChance += percent;
				this.instances.push(new global::evtedor.battle.effects.stacked._DamageMissChance.DamageMissChanceInstance(id, percent));
				worked = true;
			}
			
			// The expiry is overwritten, not maxed, so a repeat id with a shorter duration moves
			// its expiry earlier.
			this.expires.@set(id, ( time + duration ));
			return worked;
		}
		
		
		/// <summary>
		/// Subtracts the percent kept in the entry, so it takes back exactly what apply added, even
		/// if later calls for the same id passed another percent. An argument that is not a
		/// DamageMissChanceInstance throws InvalidCastException.
		/// </summary>
		public override void unapply(object instance) {
			this.missChance -= ((global::evtedor.battle.effects.stacked._DamageMissChance.DamageMissChanceInstance) (instance) ).percent;
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 814594576:
						this.missChance = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 814594576:
						this.missChance = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					default:
						return base.__hx_setField(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 607880558:
						return new global::haxe.lang.Closure(this, "apply", 607880558);
					case 550272117:
						return new global::haxe.lang.Closure(this, "unapply", 550272117);
					case 814594576:
						return this.missChance;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 814594576:
						return (double) this.missChance;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 607880558:
						// apply's bool result is returned boxed, unlike unapply, which falls
						// through to return null.
						return this.apply(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
					case 550272117:
						this.unapply(dynargs[0]);
						break;
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("missChance");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
