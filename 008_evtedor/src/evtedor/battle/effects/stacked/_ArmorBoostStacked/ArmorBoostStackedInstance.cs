/*
 * Holds one stacked armor boost: the id passed to the base instance initializer and the
 * EffectApplier whose remove call ArmorBoostStacked.unapply uses to undo it. The overrides let the
 * haxe.lang runtime read, write and list the applier field by its name hash.
 */
using System;

namespace evtedor.battle.effects.stacked._ArmorBoostStacked
{
	public class ArmorBoostStackedInstance : global::evtedor.battle.effects.stacked.StackedEffectInstance
	{
		
		static ArmorBoostStackedInstance()
		{
		}
		
		
		public ArmorBoostStackedInstance(global::haxe.lang.EmptyObject empty) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
		}
		
		
		public ArmorBoostStackedInstance(int id, global::evtedor.battle.effects.EffectApplier applier) : base(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ))
		{
			global::evtedor.battle.effects.stacked._ArmorBoostStacked.ArmorBoostStackedInstance.__hx_ctor_rambo_battle_effects_stacked__ArmorBoostStacked_ArmorBoostStackedInstance(this, id, applier);
		}
		
		
		/// <summary>
		/// The base initializer stores the id before the applier is assigned.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_effects_stacked__ArmorBoostStacked_ArmorBoostStackedInstance(global::evtedor.battle.effects.stacked._ArmorBoostStacked.ArmorBoostStackedInstance __hx_this, int id, global::evtedor.battle.effects.EffectApplier applier)
		{
			global::evtedor.battle.effects.stacked.StackedEffectInstance.__hx_ctor_rambo_battle_effects_stacked_StackedEffectInstance(__hx_this, id);
			__hx_this.applier = applier;
		}
		
		
		/// <summary>
		/// The same applier object that ArmorBoostStacked.apply has already called apply on.
		/// </summary>
		public global::evtedor.battle.effects.EffectApplier applier;
		
		/// <summary>
		/// Dynamic writes cast the value straight to EffectApplier, so a value of any other type
		/// throws; there is no numeric setter override because the field is not a number.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 1311666507:
				{
					this.applier = ((global::evtedor.battle.effects.EffectApplier) (value) );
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
				case 1311666507:
				{
					return this.applier;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr)
		{
			baseArr.push("applier");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}

}
