/*
 * Builds a one-argument callback that takes a MapObject from the object argument, or from the
 * numeric slot when that is undefined. If the object is a Building, the captured armor is added to
 * its armor.actionArmor. Anything else is skipped, and the call returns null.
 */
using System;
using haxe.root;

namespace evtedor.battle
{
	public class HeroAbilitiesApplyer_applyAbilityEffectBuilding_140__Fun : global::haxe.lang.Function
	{
		
		public HeroAbilitiesApplyer_applyAbilityEffectBuilding_140__Fun(int armor) : base(1, 0)
		{
			this.armor = armor;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			global::evtedor.battle.entities.MapObject item = ( (global::evtedor.battle.entities.MapObject) ( (object) ( (global::System.Object) ( ((object) (__fn_dyn1) == ((object) (global::haxe.lang.Runtime.undefined)) ) ? ((global::evtedor.battle.entities.MapObject) ((object) (((double) (__fn_float1) )))) : ((global::evtedor.battle.entities.MapObject) (__fn_dyn1)) ) ) ) );
			global::evtedor.battle.entities.Building b = ( (global::evtedor.battle.entities.Building) ( (object) ( (global::System.Object) ( ((object) (item) is global::evtedor.battle.entities.Building) ? ((object) (item)) : ((object) (default(global::evtedor.battle.entities.Building))) ) ) ) );
			if (b != null)
			{
				// Accumulates: an actionArmor of 5 with armor 3 becomes 8, and a second call on
				// the same building makes it 11.
				b.@armor.actionArmor += this.armor;
			}
			return default(object);
		}
		
		
		public int armor;
		
	}
}
