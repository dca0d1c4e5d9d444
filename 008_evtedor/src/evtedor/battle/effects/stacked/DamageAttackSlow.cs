/*
 * Keeps two running percentage totals for stacked slowing effects, one for freezes and one for
 * ordinary slows, keyed by id with per-id expiry times in the inherited expires map. apply adds
 * the percent to the total chosen by the freeze flag and records a DamageAttackSlowInstance
 * holding that percent and flag, but only for an id with no expiry entry; the expiry is rewritten
 * either way. unapply subtracts a recorded instance's percent from the same total it went into, so
 * each total stays the sum of its applied instances. get_shotSpeedupPenalty, isFreezed and
 * isSlowed read the totals, and the other overrides expose them to the haxe.lang runtime.
 */
using System;

namespace evtedor.battle.effects.stacked
{
	public class DamageAttackSlow : global::evtedor.battle.effects.stacked.StackedEffectBase
	{
		
		static DamageAttackSlow()
		{
		}
		
		
		public DamageAttackSlow(global::haxe.lang.EmptyObject empty) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
		}
		
		
		public DamageAttackSlow() : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.battle.effects.stacked.DamageAttackSlow.__hx_ctor_rambo_battle_effects_stacked_DamageAttackSlow(this);
		}
		
		
		protected static void __hx_ctor_rambo_battle_effects_stacked_DamageAttackSlow(global::evtedor.battle.effects.stacked.DamageAttackSlow __hx_this)
		{
			__hx_this.freezePenalty = 0;
			__hx_this.slowPenalty = 0;
			global::evtedor.battle.effects.stacked.StackedEffectBase.__hx_ctor_rambo_battle_effects_stacked_StackedEffectBase(__hx_this);
		}
		
		
		/// <summary>
		/// Sum of the percents of applied instances whose freeze flag is false.
		/// </summary>
		public int slowPenalty;
		
		/// <summary>
		/// Sum of the percents of applied instances whose freeze flag is true.
		/// </summary>
		public int freezePenalty;
		
		/// <summary>
		/// Combined penalty: a slow of 20 under id 1 and a freeze of 50 under id 2 give 20 + 50 =
		/// 70.
		/// </summary>
		public virtual int get_shotSpeedupPenalty()
		{
			return this.slowPenalty + this.freezePenalty;
		}
		
		
		public virtual bool apply(int time, int id, int percent, bool freeze, int duration)
		{
			global::evtedor.battle.effects.stacked.DamageAttackSlow effect = default(global::evtedor.battle.effects.stacked.DamageAttackSlow);
			bool worked = false;
			// A repeated id adds nothing to either total, even when its percent or freeze flag
			// differs from the first application.
			if (!(this.expires.exists(id)))
			{
				// The flag picks which total grows, and the same flag is stored in the instance so
				// unapply subtracts from the matching total.
				if (freeze)
				{
					effect = this;
					int currentFreeze = effect.freezePenalty;
					effect.freezePenalty = ( currentFreeze + percent );
				}
				else
				{
					effect = this;
					int currentSlow = effect.slowPenalty;
					effect.slowPenalty = ( currentSlow + percent );
				}
				
				global::haxe.root.Array<object> _instances = this.instances;
				_instances.push(new global::evtedor.battle.effects.stacked._DamageAttackSlow.DamageAttackSlowInstance(id, percent, freeze));
				worked = true;
			}
			
			// Runs for new and repeated ids alike: apply(100, 3, 25, false, 40) adds 25 to
			// slowPenalty and sets expiry 140, then apply(130, 3, 25, false, 40) leaves
			// slowPenalty at 25, moves the expiry to 170 and returns false.
			this.expires.set(id, ( time + duration ));
			return worked;
		}
		
		
		/// <summary>
		/// Subtracts the stored percent from the total chosen by the stored flag; an argument that
		/// is not a DamageAttackSlowInstance makes the cast throw.
		/// </summary>
		public override void unapply(object __temp_instance2)
		{
			global::evtedor.battle.effects.stacked._DamageAttackSlow.DamageAttackSlowInstance instance = ((global::evtedor.battle.effects.stacked._DamageAttackSlow.DamageAttackSlowInstance) (__temp_instance2) );
			if (instance.freeze)
			{
				this.freezePenalty -= instance.percent;
			}
			else
			{
				this.slowPenalty -= instance.percent;
			}
			
		}
		
		
		/// <summary>
		/// True only while the freeze total is above zero, so a zero or negative total reads as not
		/// frozen.
		/// </summary>
		public virtual bool isFreezed()
		{
			return this.freezePenalty > 0;
		}
		
		
		public virtual bool isSlowed()
		{
			return this.slowPenalty > 0;
		}
		
		
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 129547400:
				{
					this.slowPenalty = ((int) (value) );
					return value;
				}
				
				
				case 1447683826:
				{
					this.freezePenalty = ((int) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Only the two stored totals are writable here; shotSpeedupPenalty has no case and falls
		/// through to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 129547400:
				{
					this.slowPenalty = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1447683826:
				{
					this.freezePenalty = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The computed shotSpeedupPenalty value is readable under its own hash next to the two
		/// stored fields, while its getter method comes back as a Closure under a separate hash.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1128889761:
				{
					return this.get_shotSpeedupPenalty();
				}
				
				
				case 129547400:
				{
					return this.slowPenalty;
				}
				
				
				case 1447683826:
				{
					return this.freezePenalty;
				}
				
				
				case 484308714:
				{
					return new global::haxe.lang.Closure(this, "get_shotSpeedupPenalty", 484308714);
				}
				
				
				case 1282675754:
				{
					return new global::haxe.lang.Closure(this, "isSlowed", 1282675754);
				}
				
				
				case 349372259:
				{
					return new global::haxe.lang.Closure(this, "isFreezed", 349372259);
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
				case 1128889761:
				{
					return ((double) (this.get_shotSpeedupPenalty()) );
				}
				
				
				case 129547400:
				{
					return ((double) (this.slowPenalty) );
				}
				
				
				case 1447683826:
				{
					return ((double) (this.freezePenalty) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// apply takes five dynamic arguments in the order time, id, percent, freeze, duration;
		/// freeze goes through Runtime.toBool and the others through Runtime.toInt.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 484308714:
				{
					return this.get_shotSpeedupPenalty();
				}
				
				
				case 550272117:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 1282675754:
				{
					return this.isSlowed();
				}
				
				
				case 349372259:
				{
					return this.isFreezed();
				}
				
				
				case 607880558:
				{
					return this.apply(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), global::haxe.lang.Runtime.toBool(dynargs[3]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[4])) ));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// shotSpeedupPenalty is listed with the stored fields even though it is computed from
		/// them.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr)
		{
			baseArr.push("freezePenalty");
			baseArr.push("slowPenalty");
			baseArr.push("shotSpeedupPenalty");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}

}
