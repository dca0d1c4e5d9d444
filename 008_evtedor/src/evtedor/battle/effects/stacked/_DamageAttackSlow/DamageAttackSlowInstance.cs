/*
 * Records one stacked slow or freeze: the id, the percent it added and the flag saying which
 * DamageAttackSlow total received it. DamageAttackSlow.unapply reads percent and freeze to
 * subtract from the matching total, so changing either after creation changes what gets
 * subtracted. The overrides give the haxe.lang runtime access to both fields by name hash.
 */
using System;

namespace evtedor.battle.effects.stacked._DamageAttackSlow
{
	public class DamageAttackSlowInstance : global::evtedor.battle.effects.stacked.StackedEffectInstance
	{
		
		static DamageAttackSlowInstance()
		{
		}
		
		
		public DamageAttackSlowInstance(global::haxe.lang.EmptyObject empty) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
		}
		
		
		public DamageAttackSlowInstance(int id, int percent, bool freeze) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.battle.effects.stacked._DamageAttackSlow.DamageAttackSlowInstance.__hx_ctor_rambo_battle_effects_stacked__DamageAttackSlow_DamageAttackSlowInstance(this, id, percent, freeze);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked__DamageAttackSlow_DamageAttackSlowInstance(global::evtedor.battle.effects.stacked._DamageAttackSlow.DamageAttackSlowInstance __hx_this, int id, int percent, bool freeze)
		{
			global::evtedor.battle.effects.stacked.StackedEffectInstance.__hx_ctor_rambo_battle_effects_stacked_StackedEffectInstance(__hx_this, id);
			__hx_this.percent = percent;
			__hx_this.freeze = freeze;
		}
		
		
		/// <summary>
		/// Amount added to slowPenalty or freezePenalty by DamageAttackSlow.apply.
		/// </summary>
		public int percent;
		
		/// <summary>
		/// True when percent went to freezePenalty, false when it went to slowPenalty.
		/// </summary>
		public bool freeze;
		
		/// <summary>
		/// Only percent is numeric, so this double setter truncates it to int; freeze is handled by
		/// the object setter below.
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
		/// freeze is converted with Runtime.toBool and percent with Runtime.toInt before being
		/// stored.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 790923863:
				{
					this.freeze = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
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
				case 790923863:
				{
					return this.freeze;
				}
				
				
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
		
		
		/// <summary>
		/// Only percent is returned as a double; every other hash, freeze included, goes to the
		/// base class.
		/// </summary>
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
		/// Adds both field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr)
		{
			baseArr.push("freeze");
			baseArr.push("percent");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}

}
