/*
 * Builds a one-argument callback. For a MapObject whose def.defId appears in the captured defIds
 * array, it appends a StunBullet after-hit processor made from chance and duration1 to the
 * object's stats. Objects with other ids are left untouched, and null is returned.
 */
using System;
using haxe.root;
using evtedor.battle.entities.objects;

namespace evtedor.battle
{
	public class HeroAbilitiesApplyer_applyAbilityEffectBuilding_148__Fun : global::haxe.lang.Function
	{
		
		/// <summary>
		/// Arguments arrive as duration, ids, chance, which is not the order StunBullet takes them
		/// in.
		/// </summary>
		public HeroAbilitiesApplyer_applyAbilityEffectBuilding_148__Fun(int duration1, global::haxe.root.Array defIds, int chance) : base(1, 0)
		{
			this.defIds = defIds;
			this.chance = chance;
			this.duration1 = duration1;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			global::evtedor.battle.entities.MapObject mapItem = ( (global::evtedor.battle.entities.MapObject) ( (object) ( (global::System.Object) ( ((object) (__fn_dyn1) == ((object) (global::haxe.lang.Runtime.undefined)) ) ? ((global::evtedor.battle.entities.MapObject) ((object) (((double) (__fn_float1) )))) : ((global::evtedor.battle.entities.MapObject) (__fn_dyn1)) ) ) ) );
			// indexOf gives a negative result when the id is not in defIds, and that is the signal
			// to skip the object.
			if (this.defIds.indexOf(mapItem.def.defId, default(object)) < 0)
			{
				return default(object);
			}
			// push appends, so two calls for the same object leave two stun processors in
			// afterHitProcessors.
			mapItem.stats.afterHitProcessors.push(AfterHitProcessorType.StunBullet(this.chance, this.duration1));
			return default(object);
		}
		
		
		public int duration1;
		
		public global::haxe.root.Array defIds;
		
		public int chance;
		
	}
}
