/*
 * Builds a one-argument callback that raises the hit-heal percent of turrets. The object argument,
 * or the numeric slot when the object is undefined, is taken as a MapObject. Only a Turret gets
 * its hitHealPercent increased by the captured percent; any other object is ignored, and the call
 * returns null.
 */
using System;
using haxe.root;

namespace evtedor.battle
{
	public class HeroAbilitiesApplyer_applyAbilityEffectBuilding_132__Fun : global::haxe.lang.Function
	{
		
		public HeroAbilitiesApplyer_applyAbilityEffectBuilding_132__Fun(int percent) : base(1, 0)
		{
			this.percent = percent;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			global::evtedor.battle.entities.MapObject item = ( (global::evtedor.battle.entities.MapObject) ( (object) ( (global::System.Object) ( ((object) (__fn_dyn1) == ((object) (global::haxe.lang.Runtime.undefined)) ) ? ((global::evtedor.battle.entities.MapObject) ((object) (((double) (__fn_float1) )))) : ((global::evtedor.battle.entities.MapObject) (__fn_dyn1)) ) ) ) );
			global::evtedor.battle.entities.objects.Turret t = ( (global::evtedor.battle.entities.objects.Turret) ( (object) ( (global::System.Object) ( ((object) (item) is global::evtedor.battle.entities.objects.Turret) ? ((object) (item)) : ((object) (default(global::evtedor.battle.entities.objects.Turret))) ) ) ) );
			if (t != null)
			{
				// Adds rather than sets, so calls on the same turret stack: a turret at 10 given
				// percent 15 ends at 25.
				t.@hitHealPercent += this.percent;
			}
			return default(object);
		}
		
		
		public int percent;
		
	}
}
