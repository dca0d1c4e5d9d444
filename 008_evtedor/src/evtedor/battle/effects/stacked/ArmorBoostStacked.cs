/*
 * Tracks stacked armor boosts, each keyed by an id and carrying its own EffectApplier, which makes
 * the actual change. apply runs the applier and records an ArmorBoostStackedInstance in the
 * inherited instances list, but only for an id that has no expiry entry yet. In every case it
 * writes that id's expiry time, so repeating an id extends the duration without stacking again.
 * unapply undoes one recorded instance through its stored applier, and effectAppliedCount, raised
 * by apply and lowered by unapply, drives isApplied. The remaining overrides expose the counter
 * and the three methods to the haxe.lang runtime's dynamic field access.
 */
using System;

namespace evtedor.battle.effects.stacked
{
	public class ArmorBoostStacked : global::evtedor.battle.effects.stacked.StackedEffectBase, global::haxe.lang.IHxObject, global::evtedor.battle.effects.stacked.EffectApplyChecker
	{
		
		static ArmorBoostStacked()
		{
		}
		
		
		/// <summary>
		/// This EmptyObject overload does not call the initialization routine, so
		/// effectAppliedCount stays at the C# default of zero.
		/// </summary>
		public ArmorBoostStacked(global::haxe.lang.EmptyObject empty) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
		}
		
		
		public ArmorBoostStacked() : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.battle.effects.stacked.ArmorBoostStacked.__hx_ctor_rambo_battle_effects_stacked_ArmorBoostStacked(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked_ArmorBoostStacked(global::evtedor.battle.effects.stacked.ArmorBoostStacked __hx_this)
		{
			__hx_this.effectAppliedCount = 0;
			global::evtedor.battle.effects.stacked.StackedEffectBase.__hx_ctor_rambo_battle_effects_stacked_StackedEffectBase(__hx_this);
		}
		
		
		/// <summary>
		/// Number of instances currently applied: apply adds one and unapply subtracts one, and
		/// isApplied reports true while the count is above zero.
		/// </summary>
		public int effectAppliedCount;
		
		public virtual bool apply(int time, int id, global::evtedor.battle.effects.EffectApplier applier, int duration)
		{
			bool worked = false;
			// Only an id without an expiry entry counts as new; for an id already present the
			// applier is neither called nor recorded again.
			if (!(this.expires.exists(id)))
			{
				global::haxe.root.Array<object> _instances = this.instances;
				// The applier runs before the instance is stored, and the same applier object is
				// kept in the instance so unapply can call remove on it later.
				applier.apply();
				this.effectAppliedCount++;
				_instances.push(new global::evtedor.battle.effects.stacked._ArmorBoostStacked.ArmorBoostStackedInstance(id, applier));
				worked = true;
			}
			
			// Runs for new and repeated ids alike: apply(100, 7, a, 50) stores expiry 150 and
			// returns true, then apply(120, 7, b, 50) only moves the expiry to 170 and returns
			// false, leaving b unused.
			this.expires.set(id, ( time + duration ));
			return worked;
		}
		
		
		/// <summary>
		/// Undoes one stored instance by calling remove on the applier it saved; an argument that
		/// is not an ArmorBoostStackedInstance makes the cast throw.
		/// </summary>
		public override void unapply(object __temp_instance1)
		{
			global::evtedor.battle.effects.stacked._ArmorBoostStacked.ArmorBoostStackedInstance instance = ((global::evtedor.battle.effects.stacked._ArmorBoostStacked.ArmorBoostStackedInstance) (__temp_instance1) );
			instance.applier.remove();
			this.effectAppliedCount--;
		}
		
		
		public virtual bool isApplied()
		{
			return this.effectAppliedCount > 0;
		}
		
		
		/// <summary>
		/// The matching hash writes effectAppliedCount truncated to int; every other hash goes to
		/// the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 1602839171:
				{
					this.effectAppliedCount = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1602839171:
				{
					this.effectAppliedCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Methods come back as Closure objects bound to this instance, and the counter comes back
		/// boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1378676339:
				{
					return new global::haxe.lang.Closure(this, "isApplied", 1378676339);
				}
				
				
				case 550272117:
				{
					return new global::haxe.lang.Closure(this, "unapply", 550272117);
				}
				
				
				case 607880558:
				{
					return new global::haxe.lang.Closure(this, "apply", 607880558);
				}
				
				
				case 1602839171:
				{
					return this.effectAppliedCount;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 1602839171:
				{
					return ((double) (this.effectAppliedCount) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// unapply is routed through Runtime.slowCallField, while apply unpacks its four dynamic
		/// arguments by position: time, id, applier, duration.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 550272117:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 1378676339:
				{
					return this.isApplied();
				}
				
				
				case 607880558:
				{
					return this.apply(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((global::evtedor.battle.effects.EffectApplier) (dynargs[2]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr)
		{
			baseArr.push("effectAppliedCount");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}

}
