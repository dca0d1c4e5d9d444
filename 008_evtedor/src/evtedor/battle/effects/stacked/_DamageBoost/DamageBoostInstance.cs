/*
 * Records one stacked damage boost as an id plus the percent it added to
 * DamageBoost.damageBoostPercant, which DamageBoost.unapply later subtracts. The overrides let the
 * haxe.lang runtime read and write percent by its name hash, either as a number or as a boxed
 * object.
 */
using System;

namespace evtedor.battle.effects.stacked._DamageBoost
{
	public class DamageBoostInstance : global::evtedor.battle.effects.stacked.StackedEffectInstance
	{
		
		static DamageBoostInstance()
		{
		}
		
		
		public DamageBoostInstance(global::haxe.lang.EmptyObject empty) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
		}
		
		
		/// <summary>
		/// The id goes to the base instance; changing percent after creation changes the amount
		/// unapply later removes.
		/// </summary>
		public DamageBoostInstance(int id, int percent) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.battle.effects.stacked._DamageBoost.DamageBoostInstance.__hx_ctor_rambo_battle_effects_stacked__DamageBoost_DamageBoostInstance(this, id, percent);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked__DamageBoost_DamageBoostInstance(global::evtedor.battle.effects.stacked._DamageBoost.DamageBoostInstance __hx_this, int id, int percent)
		{
			global::evtedor.battle.effects.stacked.StackedEffectInstance.__hx_ctor_rambo_battle_effects_stacked_StackedEffectInstance(__hx_this, id);
			__hx_this.percent = percent;
		}
		
		
		/// <summary>
		/// Bonus in percent: 30 means getAdditionalDamage adds 30% of the base damage while this
		/// instance is applied.
		/// </summary>
		public int percent;
		
		/// <summary>
		/// The double is cast to int, so 12.9 is stored as 12.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 2027596485:
				{
					this.percent = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Object values go through Runtime.toInt before being stored.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 2027596485:
				{
					this.percent = ((int) (global::haxe.lang.Runtime.toInt(value)) );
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
				case 2027596485:
				{
					return this.percent;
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
				case 2027596485:
				{
					return ((double) (this.percent) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Lists percent before the base class adds its own fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr)
		{
			baseArr.push("percent");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}

}
