/*
 * Runs when a scheduled projectile lands. It applies the captured damage to the captured target,
 * then lets each after-hit processor add its own damage, and reports the summed total back to the
 * turret through shotDone.
 */
namespace evtedor.battle.entities.objects;
using System;
using haxe.lang;
public  class TurretShootProcessorBase_doShoot_60__Fun : global::haxe.lang.Function {
	  public     TurretShootProcessorBase_doShoot_60__Fun(global::evtedor.battle.entities.IBattleMember target, int damage, global::evtedor.battle.entities.objects.TurretShootProcessorBase _gthis) : base(((int) (0) ), ((int) (0) )){
		unchecked {
			this.target = target;
			this.damage = damage;
			this._gthis = _gthis;
		}
		#line default
	}
	#line default
	
	
	public     global::evtedor.battle.entities.IBattleMember target;
	
	public     int damage;
	
	public     global::evtedor.battle.entities.objects.TurretShootProcessorBase _gthis;
	
	public override   object __hx_invoke0_o(){
		unchecked {
			// takeDamage's int result seeds the running total.
			int total = this.target.takeDamage(this.damage, 0, this._gthis.turret);
			// A fresh list is written back onto the shared processor, so processors for this hit
			// start with only the primary target and not with members from earlier hits.
			this._gthis.afterHitDamaged = new global::haxe.root.Array<object>(new object[]{});
			this._gthis.afterHitDamaged.push(this.target);
			if (( this._gthis.afterHitProcessors != default(global::haxe.root.Array) )) {
				{
					int index = 0;
					int processorCount = this._gthis.afterHitProcessors.length;
					while (( index < processorCount )) {
						global::haxe.root.Array processors = this._gthis.afterHitProcessors;
						global::evtedor.battle.entities.objects.afterHitProcessors.AfterHitProcessor processor = ((global::evtedor.battle.entities.objects.afterHitProcessors.AfterHitProcessor) (processors.__get(index)) );
						index = ( index + 1 );
						// Every processor gets the same list and adds its returned damage. For
						// example, 40 from the target plus 10 and 5 from two processors reports
						// 55.
						total = ( total + processor.processHit(this._gthis.turret, this.damage, this.target, this._gthis.afterHitDamaged) );
					}
				}
			}
			// The turret is told the combined damage only after all processors have run.
			this._gthis.turret.shotDone(total);
			return default(object);
		}
		#line default
	}
	#line default
	
} // end class TurretShootProcessorBase_doShoot_60__Fun
