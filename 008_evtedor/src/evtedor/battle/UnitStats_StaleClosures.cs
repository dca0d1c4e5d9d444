/*
 * Holds per-object callbacks that apply ability effects to map objects; each takes one MapObject
 * and returns null. Each checks the object's type or def with a cast or a lookup and does nothing
 * on a mismatch, so the same callback can run over a mixed set of objects. Turret callbacks add an
 * attack boost instance or raise hitHealPercent, and building callbacks extend immortality or
 * raise action armor. The last callback adds a stun after-hit processor to objects whose def id is
 * in a captured list. Values are captured once and added on every call, so running a callback
 * twice on one object doubles its effect.
 */
using System;
using haxe.io;
using Type = haxe.root.Type;
using Array = System.Array;
namespace evtedor.battle {
	public class UnitStats_initAbilities_172__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// Captures the boost stats; every turret this runs on gets its own AttackBoostInstance
		/// built from these same stats.
		/// </summary>
		public UnitStats_initAbilities_172__Fun(global::evtedor.battle.BuildingAttackBoostStats stats):base(1, 0) {
			unchecked {
				this.stats = stats;
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				global::evtedor.battle.entities.MapObject a = default(global::evtedor.battle.entities.MapObject);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					a = ((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) );
				}
				else {
					a = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
				}
				
				// The as cast yields null for anything that is not a Turret, which skips the
				// object.
				global::evtedor.battle.entities.objects.Turret b = ( ((object) (a) ) as global::evtedor.battle.entities.objects.Turret );
				if (( b != default(global::evtedor.battle.entities.objects.Turret) )) {
					// attackBoost can be null, so the first boost creates the array before
					// pushing; later boosts append, giving one instance per call.
					if (( b.attackBoost == default(global::haxe.root.Array) )) {
						b.attackBoost = new global::haxe.root.Array(new object[]{});
					}
					
					b.attackBoost.push(new global::evtedor.battle.entities.objects.AttackBoostInstance(this.stats));
				}
				
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public global::evtedor.battle.BuildingAttackBoostStats stats;
		
	}
	public class UnitStats_initAbilities_184__Fun : global::haxe.lang.Function {
		
		public UnitStats_initAbilities_184__Fun(int duration1):base(1, 0) {
			unchecked {
				this.duration1 = duration1;
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				global::evtedor.battle.entities.MapObject a = default(global::evtedor.battle.entities.MapObject);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					a = ((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) );
				}
				else {
					a = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
				}
				
				global::evtedor.battle.entities.Building b = ( ((object) (a) ) as global::evtedor.battle.entities.Building );
				if (( b != default(global::evtedor.battle.entities.Building) )) {
					// Only buildings that report isAffectedByImmortality get the extra duration;
					// others keep their current value.
					if (b.isAffectedByImmortality()) {
						b.immortalityDuration = ( b.immortalityDuration + this.duration1 );
					}
					
				}
				
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public int duration1;
		
	}
	public class UnitStats_initAbilities_196__Fun : global::haxe.lang.Function {
		
		public UnitStats_initAbilities_196__Fun(int percent):base(1, 0) {
			unchecked {
				this.percent = percent;
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				global::evtedor.battle.entities.MapObject a = default(global::evtedor.battle.entities.MapObject);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					a = ((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) );
				}
				else {
					a = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
				}
				
				global::evtedor.battle.entities.objects.Turret b = ( ((object) (a) ) as global::evtedor.battle.entities.objects.Turret );
				if (( b != default(global::evtedor.battle.entities.objects.Turret) )) {
					// percent is added to the existing value, so two calls with 10 give a turret
					// 20 more.
					b.hitHealPercent = ( b.hitHealPercent + this.percent );
				}
				
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public int percent;
		
	}
	public class UnitStats_initAbilities_208__Fun : global::haxe.lang.Function {
		
		public UnitStats_initAbilities_208__Fun(int armor):base(1, 0) {
			unchecked {
				this.armor = armor;
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				global::evtedor.battle.entities.MapObject a = default(global::evtedor.battle.entities.MapObject);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					a = ((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) );
				}
				else {
					a = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
				}
				
				global::evtedor.battle.entities.Building b = ( ((object) (a) ) as global::evtedor.battle.entities.Building );
				if (( b != default(global::evtedor.battle.entities.Building) )) {
					// The captured amount is added to actionArmor only.
					b.armor.actionArmor = ( b.armor.actionArmor + this.armor );
				}
				
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public int armor;
		
	}
	public class UnitStats_initAbilities_227__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// Captures the stun duration, the def ids that qualify and the chance for the processor.
		/// </summary>
		public UnitStats_initAbilities_227__Fun(int duration2, global::haxe.root.Array defIds, int chance):base(1, 0) {
			unchecked {
				this.duration2 = duration2;
				this.defIds = defIds;
				this.chance = chance;
			}
			
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				global::evtedor.battle.entities.MapObject a = default(global::evtedor.battle.entities.MapObject);
				if (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) {
					a = ((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) );
				}
				else {
					a = ((global::evtedor.battle.entities.MapObject) (__fn_dyn1) );
				}
				
				// Objects whose def id is not in defIds return early; a match gets a StunBullet
				// processor built from chance and duration2, appended after any processors already
				// present.
				if (( this.defIds.indexOf(a.def.defId, default(object)) < 0 )) {
					unchecked {
						return default(object);
					}
					
				}
				
				a.stats.afterHitProcessors.push(global::evtedor.battle.entities.objects.AfterHitProcessorType.StunBullet(this.chance, this.duration2));
				unchecked {
					return default(object);
				}
				
			}
			
		}
		
		
		public int duration2;
		
		public global::haxe.root.Array defIds;
		
		public int chance;
		
	}
}
