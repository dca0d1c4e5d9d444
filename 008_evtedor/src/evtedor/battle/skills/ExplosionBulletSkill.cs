/*
 * Gives a target object an ExplosionBullet after-hit processor and never adds a second one.
 * applyToObj scans the processor list for the first entry of that kind. If it finds one, it
 * replaces it only when the stored percent is lower than power; otherwise it appends a new entry.
 * The radius is stored squared, and the duration is not used.
 */
using haxe.lang;
using evtedor.battle.entities;
using evtedor.battle.entities.objects;

namespace evtedor.battle.skills {
	public class ExplosionBulletSkill : BuildingApplicableSkillEffectDef {
		#region Constructor
		/// <summary>
		/// This constructor skips the initialisation routine.
		/// </summary>
		public ExplosionBulletSkill(EmptyObject empty) : base(EmptyObject.EMPTY) {
		}
		
		public ExplosionBulletSkill() : base(EmptyObject.EMPTY) {
			unchecked {
				ExplosionBulletSkill.__hx_ctor_rambo_battle_skills_ExplosionBulletSkill(this);
			}
		}
		#endregion

		protected static void __hx_ctor_rambo_battle_skills_ExplosionBulletSkill(ExplosionBulletSkill __hx_this) {
			BuildingApplicableSkillEffectDef.__hx_ctor_rambo_battle_skills_BuildingApplicableSkillEffectDef(__hx_this);
		}


		public override void applyToObj(MapObject obj, int power, double duration, int subEffectRadius) {
			int index = 0;
			int count = ((MapObject) (obj) ).stats.afterHitProcessors.length;
			while (((index < count))) {
				int current = index++;
				AfterHitProcessorType afterHitProcessor = ((AfterHitProcessorType) (((MapObject) (obj) ).stats.afterHitProcessors.__get(current)) );
				if (afterHitProcessor._hx_index == 0) {
					// With percent 20 and power 30 the entry is replaced; with power 20 or less it
					// is kept.
					if (((int) (((AfterHitProcessorType_ExplosionBullet) (afterHitProcessor) ).percent) < power)) {
						((MapObject) (obj) ).stats.afterHitProcessors.__set(current, AfterHitProcessorType.ExplosionBullet(((int) ((subEffectRadius * subEffectRadius)) ), ((int) (power) )));
					}

					// Returning here stops the append below, so at most one ExplosionBullet entry
					// is handled. A subEffectRadius of 4 is stored as 16.
					return;
				}

			}

			((MapObject) (obj) ).stats.afterHitProcessors.push(AfterHitProcessorType.ExplosionBullet(((int) ((subEffectRadius * subEffectRadius)) ), ((int) (power) )));
		}


		/// <summary>
		/// Only applyToObj is resolved here; all other hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1063763182:
				{
					return new Closure(this, "applyToObj", 1063763182);
				}
			}

			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}


	}
}
