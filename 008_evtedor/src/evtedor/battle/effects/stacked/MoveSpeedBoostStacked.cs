/*
 * Sums move speed changes in percent from separate sources, each identified by an id, into
 * moveSpeedBoostPercent. apply adds a source's percent only the first time its id is seen and
 * always records time plus duration as its expiry. unapply subtracts the percent stored in one
 * entry. isApplied, which meets EffectApplyChecker, reports whether the sum is non-zero. The
 * expires map and instances array are inherited from StackedEffectBase.
 */
namespace evtedor.battle.effects.stacked {
	/// <summary>
	/// Stacks move speed changes in percent from several sources; a unit keeps one for boosts and one for penalties.
	/// </summary>
	public class MoveSpeedBoostStacked : global::evtedor.battle.effects.stacked.StackedEffectBase, global::evtedor.battle.effects.stacked.EffectApplyChecker {
		public MoveSpeedBoostStacked(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public MoveSpeedBoostStacked() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked.__hx_ctor_rambo_battle_effects_stacked_MoveSpeedBoostStacked(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked_MoveSpeedBoostStacked(global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked __hx_this) {
			global::evtedor.battle.effects.stacked.StackedEffectBase.__hx_ctor_rambo_battle_effects_stacked_StackedEffectBase(__hx_this);
			// Zero means no change to move speed, and isApplied returns false.
			__hx_this.moveSpeedBoostPercent = 0;
		}
		
		
		public int moveSpeedBoostPercent;
		
		/// <summary>
		/// A new id adds its percent and returns true; a repeat id only renews its expiry.
		/// </summary>
		public virtual bool apply(int time, int id, int percent, int duration) {
			bool worked = false;
			// Example: apply(0, 3, 20, 400) adds 20 and returns true. A later apply(100, 3, 50,
			// 400) returns false, keeps the sum at 20 and sets the expiry for id 3 to 500.
			if (! (this.expires.exists(id)) ) {
				this.moveSpeedBoostPercent += percent;
				this.instances.push(new global::evtedor.battle.effects.stacked._MoveSpeedBoostStacked.MoveSpeedBoostStackedInstance(id, percent));
				worked = true;
			}
			
			// Set for new and repeat ids alike, so a repeat call can also shorten the expiry.
			this.expires.@set(id, ( time + duration ));
			return worked;
		}
		
		
		/// <summary>
		/// Uses the percent stored in the entry rather than any later value, so adding and then
		/// removing an entry returns the sum to where it was. An argument that is not a
		/// MoveSpeedBoostStackedInstance throws InvalidCastException.
		/// </summary>
		public override void unapply(object instance) {
			this.moveSpeedBoostPercent -= ((global::evtedor.battle.effects.stacked._MoveSpeedBoostStacked.MoveSpeedBoostStackedInstance) (instance) ).percent;
		}
		
		
		/// <summary>
		/// Tests the sum, not the number of entries: entries of +20 and -20 sum to 0, so this
		/// returns false while both are held.
		/// </summary>
		public virtual bool isApplied() {
			return ( this.moveSpeedBoostPercent != 0 );
		}
		
		
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 932778424:
						this.moveSpeedBoostPercent = ((int) (@value) );
						return @value;
					default:
						return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
			}
		}


		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 932778424:
						this.moveSpeedBoostPercent = global::haxe.lang.Runtime.toInt(@value);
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
					case 1378676339:
						return new global::haxe.lang.Closure(this, "isApplied", 1378676339);
					case 932778424:
						return this.moveSpeedBoostPercent;
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 932778424:
						return (double) this.moveSpeedBoostPercent;
					default:
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 607880558:
						// The dynamic path converts all four arguments with Runtime.toInt and
						// returns the bool results of apply and isApplied; unapply returns null.
						return this.apply(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]));
					case 550272117:
						this.unapply(dynargs[0]);
						break;
					case 1378676339:
						return this.isApplied();
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}


		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				baseArr.push("moveSpeedBoostPercent");
				base.__hx_getFields(baseArr);
			}
		}
	}
}
