/*
 * Building skill that puts one stat into an object's freeze-bullet after-hit processor, keyed by
 * the stat field and valued by power. Objects are chosen by BuildingApplicableSkillEffectDef,
 * which calls applyToObj. That method edits the first freeze bullet it finds, or appends a new one
 * when none exists. Existing stat maps are copied into new maps rather than written in place.
 */
using System;
namespace evtedor.battle.skills{
	public class FreezeBulletSkill : global::evtedor.battle.skills.BuildingApplicableSkillEffectDef {
		public    FreezeBulletSkill(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public    FreezeBulletSkill() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.skills.FreezeBulletSkill.__hx_ctor_rambo_battle_skills_FreezeBulletSkill(this);
		}
		
		
		protected static   void __hx_ctor_rambo_battle_skills_FreezeBulletSkill(global::evtedor.battle.skills.FreezeBulletSkill self){
			global::evtedor.battle.skills.BuildingApplicableSkillEffectDef.__hx_ctor_rambo_battle_skills_BuildingApplicableSkillEffectDef(self);
		}
		
		
		public override   void applyToObj(global::evtedor.battle.entities.MapObject obj, int power, double duration, int subEffectRadius){
			// Scans afterHitProcessors in order and stops at the first entry whose variant index
			// is 1, which is then handled as a freeze bullet.
			int index = 0;
			int len = obj.stats.afterHitProcessors.length;
			while (( index < len )) {
				int i = index++;
				global::evtedor.battle.entities.objects.AfterHitProcessorType variant = ((global::evtedor.battle.entities.objects.AfterHitProcessorType) (obj.stats.afterHitProcessors.__get(i)) );
				if (( variant._hx_index == 1 )) {
					global::haxe.ds.StringMap stats = ( variant as global::evtedor.battle.entities.objects.AfterHitProcessorType_FreezeBullet ).stats;
					if (stats.exists(this.stat)) {
						// The stat is only ever raised. With a stored 5 and power 8, the map is
						// rebuilt with 8; power 3 leaves the processor untouched, duration
						// included.
						if (( global::haxe.lang.Runtime.toInt(stats.get(this.stat)) < power )) {
							global::haxe.ds.StringMap boosted = new global::haxe.ds.StringMap();
							{
								object keys = new global::haxe.ds._StringMap.StringMapKeyIterator(stats);
								while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(keys, "hasNext", 407283053, default(object[])))) {
									string key = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(keys, "next", 1224901875, default(object[])));
									boosted.set(key, global::haxe.lang.Runtime.toInt(stats.get(key)));
								}
								
							}
							
							boosted.set(this.stat, power);
							// The replacement takes the new duration truncated to whole steps,
							// even if it is shorter than the old one.
							obj.stats.afterHitProcessors.__set(i, global::evtedor.battle.entities.objects.AfterHitProcessorType.FreezeBullet(boosted, ((int) (duration) )));
						}
						
					}
					else {
						// A stat not yet in the map is added on top of a copy of the existing
						// entries, again with the new duration.
						global::haxe.ds.StringMap merged = new global::haxe.ds.StringMap();
						{
							object keys = new global::haxe.ds._StringMap.StringMapKeyIterator(stats);
							while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(keys, "hasNext", 407283053, default(object[])))) {
								string key = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(keys, "next", 1224901875, default(object[])));
								merged.set(key, global::haxe.lang.Runtime.toInt(stats.get(key)));
							}
							
						}
						
						merged.set(this.stat, power);
						obj.stats.afterHitProcessors.__set(i, global::evtedor.battle.entities.objects.AfterHitProcessorType.FreezeBullet(merged, ((int) (duration) )));
					}
					
					// Returning here means later freeze bullets in the list are never changed.
					return;
				}
				
			}
			
			// With no freeze bullet yet, the new one holds only this stat, with the duration
			// argument as its duration.
			global::haxe.ds.StringMap fresh = new global::haxe.ds.StringMap();
			fresh.set(this.stat, power);
			obj.stats.afterHitProcessors.push(global::evtedor.battle.entities.objects.AfterHitProcessorType.FreezeBullet(fresh, ((int) (duration) )));
		}
		
		
		/// <summary>
		/// Key written into the freeze bullet's stat map.
		/// </summary>
		public    string stat;
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash){
				case 1281090516:
				{
					this.stat = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash){
				case 1063763182:
				{
					return new global::haxe.lang.Closure(this, "applyToObj", 1063763182);
				}
				
				
				case 1281090516:
				{
					return this.stat;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds stat to the list of field names before the base adds its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("stat");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
