/*
 * Building skill that gives each matching map object an armor-reducing explosion processor,
 * merging it with the one already there. BuildingApplicableSkillEffectDef chooses the objects,
 * either globally or by area, and calls applyToObj on each.
 */
namespace evtedor.battle.skills{
	public class ArmorReducingExplosionSkill : global::evtedor.battle.skills.BuildingApplicableSkillEffectDef {
		public    ArmorReducingExplosionSkill(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    ArmorReducingExplosionSkill() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.ArmorReducingExplosionSkill.__hx_ctor_rambo_battle_skills_ArmorReducingExplosionSkill(this);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_ArmorReducingExplosionSkill(global::evtedor.battle.skills.ArmorReducingExplosionSkill self){
			global::evtedor.battle.skills.BuildingApplicableSkillEffectDef.__hx_ctor_rambo_battle_skills_BuildingApplicableSkillEffectDef(self);
		}
		
		
		/// <summary>
		/// Only the first entry of explosionProcessors is inspected. When one exists, it is read as
		/// an armor-reducing processor and replaced by one whose percent and duration are each the
		/// larger of the old and new values. Example: an old percent of 20 and duration of 3, with
		/// power 30 and duration 2.7, give percent 30 and duration 3.
		/// </summary>
		public override   void applyToObj(global::evtedor.battle.entities.MapObject obj, int power, double duration, int subEffectRadius){
			int length = obj.stats.explosionProcessors.length;
			if (( length > 0 )) {
				global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType variant = ((global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType) (obj.stats.explosionProcessors.__get(0)) );
				global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType_ArmorReducing current = variant as global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType_ArmorReducing;
				int d = current.duration;
				int p = current.percent;
				int durationSteps = ((int) (duration) );
				obj.stats.explosionProcessors.__set(0, global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType.ArmorReducing(( ( p > power )) ? (p) : (power), ( ( d > durationSteps )) ? (d) : (durationSteps) ));
				return;
			}
			
			// The duration is truncated to whole steps, so 2.7 becomes 2, before a new processor
			// is appended to the empty list.
			int durationSteps2 = ((int) (duration) );
			obj.stats.explosionProcessors.push(global::evtedor.battle.entities.objects.explosionProcessors.ExplosionProcessorType.ArmorReducing(power, durationSteps2));
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			if (( hash == 1063763182 )) {
				return new global::haxe.lang.Closure(this, "applyToObj", 1063763182);
			}
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
		
	}
}
