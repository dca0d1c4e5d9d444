/*
 * Sums stacked percentage damage bonuses keyed by id into damageBoostPercant, with per-id expiry
 * times in the inherited expires map. apply adds a new id's percent to the total and records a
 * DamageBoostInstance holding that percent, while a repeated id only gets its expiry rewritten.
 * unapply subtracts the recorded percent back out, and getAdditionalDamage scales a base damage
 * value by the current total. isApplied reads the total, and the remaining overrides expose it and
 * the methods to the haxe.lang runtime's dynamic field access.
 */
using System;

namespace evtedor.battle.effects.stacked
{
	public class DamageBoost : global::evtedor.battle.effects.stacked.StackedEffectBase, global::haxe.lang.IHxObject, global::evtedor.battle.effects.stacked.EffectApplyChecker
	{
		
		static DamageBoost()
		{
		}
		
		
		public DamageBoost(global::haxe.lang.EmptyObject empty) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
		}
		
		
		public DamageBoost() : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.battle.effects.stacked.DamageBoost.__hx_ctor_rambo_battle_effects_stacked_DamageBoost(this);
		}
		
		
		/// <summary>
		/// The base initializer runs first and the total is zeroed afterwards, the reverse of the
		/// order in the other stacked effects.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_effects_stacked_DamageBoost(global::evtedor.battle.effects.stacked.DamageBoost __hx_this)
		{
			global::evtedor.battle.effects.stacked.StackedEffectBase.__hx_ctor_rambo_battle_effects_stacked_StackedEffectBase(__hx_this);
			__hx_this.damageBoostPercant = 0;
		}
		
		
		/// <summary>
		/// Current bonus in percent, the sum of the percents of applied instances;
		/// getAdditionalDamage divides it by 100.
		/// </summary>
		public int damageBoostPercant;
		
		public virtual bool apply(int time, int id, int percent, int duration)
		{
			bool worked = false;
			// Only ids without an expiry entry add to the total; a repeat with a different percent
			// changes nothing but the expiry.
			if (!(this.expires.exists(id)))
			{
				int dmg = this.damageBoostPercant;
				int percent1 = percent;
				this.damageBoostPercant = ( dmg + percent1 );
				global::haxe.root.Array<object> _instances = this.instances;
				_instances.push(new global::evtedor.battle.effects.stacked._DamageBoost.DamageBoostInstance(id, percent));
				worked = true;
			}
			
			// apply(200, 5, 30, 60) adds 30 and sets expiry 260; apply(230, 5, 30, 60) then keeps
			// the total at 30, sets expiry 290 and returns false.
			this.expires.set(id, ( time + duration ));
			return worked;
		}
		
		
		/// <summary>
		/// Removes exactly the percent stored in the instance, so the total returns to its value
		/// before that id was added.
		/// </summary>
		public override void unapply(object __temp_instance3)
		{
			global::evtedor.battle.effects.stacked._DamageBoost.DamageBoostInstance instance = ((global::evtedor.battle.effects.stacked._DamageBoost.DamageBoostInstance) (__temp_instance3) );
			int dmg = this.damageBoostPercant;
			this.damageBoostPercant = ( dmg - instance.percent );
		}
		
		
		/// <summary>
		/// Multiplies in double and truncates toward zero: base 250 at 30% gives 75.0 and so 75, at
		/// 15% gives 37.5 and so 37, and a total of 0 gives 0.
		/// </summary>
		public virtual int getAdditionalDamage(int baseDamage)
		{
			return ((int) (((double) ((baseDamage * ( ((double) (this.damageBoostPercant) ) / 100.0 ))) )) );
		}
		
		
		/// <summary>
		/// Any nonzero total counts, so a negative total also reports applied.
		/// </summary>
		public virtual bool isApplied()
		{
			return ! (( this.damageBoostPercant == 0 ));
		}
		
		
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 276718573:
				{
					this.damageBoostPercant = ((int) (value) );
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
				case 276718573:
				{
					this.damageBoostPercant = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 276718573:
				{
					return this.damageBoostPercant;
				}
				
				
				case 1090096492:
				{
					return new global::haxe.lang.Closure(this, "getAdditionalDamage", 1090096492);
				}
				
				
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
				case 276718573:
				{
					return ((double) (this.damageBoostPercant) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// getAdditionalDamage takes one dynamic argument converted with Runtime.toInt; apply takes
		/// time, id, percent and duration in that order.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 1090096492:
				{
					return this.getAdditionalDamage(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
				}
				
				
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
					return this.apply(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr)
		{
			baseArr.push("damageBoostPercant");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}

}
