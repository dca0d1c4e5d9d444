/*
 * A turret whose shots land where the target stood at firing time and hurt every attacker around
 * that point on impact. Mortar supplies MortarShootProcessorBase, which announces the shot and
 * schedules the impact after the flight time. At impact it sums the damage dealt and passes the
 * total to shotDone.
 */
using System;
using System.Collections.Generic;
namespace evtedor.battle.entities.objects{
	public class Mortar : Turret{
		public Mortar(MapObjectDef def, ObjectState desc, int id) : base( def,  desc,  id){
			
		}
		/// <summary>
		/// The after-hit processors passed in are not used; the processor only receives the splash
		/// radius.
		/// </summary>
		protected override ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors){
			return new MortarShootProcessorBase(this, this.def.damageRangeSq);
		}
	}
	public class MortarShootProcessorBase : TurretShootProcessorBase{
		public int damageRangeSq;
		public MortarShootProcessorBase(Turret turret, int damageRangeSq) : base( turret,  null){
			this.turret = turret;
			this.damageRangeSq = damageRangeSq;
		}
		public override void doShoot(int damage){
			int hitPos_x = 0;
			int hitPos_y = 0;
			IBattleMember target = this.turret.target;
			hitPos_x = ((int)((Unit)target).posX);
			hitPos_y = ((int)((Unit)target).posY);
			Turret shooter = this.turret;
			int spd = shooter.def.projectileSpeed;
			int dx = shooter.posX - hitPos_x;
			int dy = shooter.posY - hitPos_y;
			// Flight time is distance times 1000 over projectileSpeed; e.g. distance 300 at speed
			// 600 gives 500.
			int duration = ((int)(((int)(Math.Sqrt(dx * dx + dy * dy)))) * 1000 / spd);
			if (State.instance.eventHandler != null){
				State.instance.eventHandler.ObjectShotAt(this.turret.id, new Vec2f(hitPos_x / 8.0, hitPos_y / 8.0), duration);
			}
			State.instance.scheduler.addTimeout(State.instance.time + duration, delegate(){
				// A one-element array holds the running total that the query callback adds to.
				int[] totalAppliedDamage = new int[]{0};
				State.instance.attackers.query(hitPos_x, hitPos_y, damageRangeSq, delegate(Unit self){
					int offsetX = hitPos_x - self.posX;
					int offsetY = hitPos_y - self.posY;
					if (offsetX * offsetX + offsetY * offsetY <= damageRangeSq){
						totalAppliedDamage[0] += self.takeDamage(damage, 0, this.turret);
					}
					return damageRangeSq;
				}, null);
				this.turret.shotDone(totalAppliedDamage[0]);
			});
		}
	}
}
