/*
 * A turret that fires at a random point around its target and deals splash damage to attackers
 * there on impact. doShoot draws a distance and an angle from the shared random state and shifts
 * the aim point by them. It then schedules the impact after the flight time, sums the damage dealt
 * and passes the total to shotDone.
 */
using System;
using System.Collections.Generic;
namespace evtedor.battle.entities.objects{
	public class RocketLauncher : Turret{
		public RocketLauncher(MapObjectDef def, ObjectState desc, int id) : base( def,  desc,  id){
			
		}
		protected override ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors){
			return new RocketLauncherShootProcessorBase(this, null);
		}
	}
	public class RocketLauncherShootProcessorBase : TurretShootProcessorBase{
		public RocketLauncherShootProcessorBase(Turret turret, global::haxe.root.Array afterHitProcessors) : base( turret,  afterHitProcessors){
			
		}
		public override void doShoot(int damage){
			IBattleMember target = this.turret.target;
			MapObjectDef def = this.turret.def;
			int spread = def.spread;
			State.instance.random = (State.instance.random * 9301 + 49297 & 134217727) % 233280;
			// The random value over 233280 is below 1, so the square-root term runs from 0 to
			// under 64 and the distance from 0 to under spread; e.g. random 58320 gives sqrt(1024)
			// = 32, half the spread.
			int distance = ((int)((Math.Sqrt(State.instance.random * 4096 / 233280)) * spread / 64.0));
			State.instance.random = (State.instance.random * 9301 + 49297 & 134217727) % 233280;
			int angle = State.instance.random * 360 / 233280;
			// The angle is folded into 0 to 359, but the table is read only at 0 to 180; an index
			// above 180 uses the negated entry at 360 minus the index.
			int sinAngle = angle;
			if (sinAngle < 0){
				sinAngle = sinAngle % 360 + 360;
			}
			else {
				sinAngle = sinAngle % 360;
			}
			int dx = 0;
			if (sinAngle > 180){
				sinAngle = 360 - sinAngle;
				dx = -(MathUtils.sinTable[sinAngle]);
			}
			else {
				dx = MathUtils.sinTable[sinAngle];
			}
			// The second lookup repeats this with 90 added; e.g. angle 270 reads the negated entry
			// at 90 for dx and entry 0 for dy.
			int cosAngle = (angle + 90);
			if (cosAngle < 0){
				cosAngle = cosAngle % 360 + 360;
			}
			else {
				cosAngle = cosAngle % 360;
			}
			int dy = 0;
			if (cosAngle > 180){
				cosAngle = 360 - cosAngle;
				dy = -(MathUtils.sinTable[cosAngle]);
			}
			else {
				dy = MathUtils.sinTable[cosAngle];
			}
			int hitPos_x = 0;
			int hitPos_y = 0;
			hitPos_x = ((int)((Unit)target).posX) + distance * dx / 1048576;
			hitPos_y = ((int)((Unit)target).posY) + distance * dy / 1048576;
			Turret shooter = this.turret;
			int spd = shooter.def.projectileSpeed;
			int dx1 = shooter.posX - hitPos_x;
			int dy1 = shooter.posY - hitPos_y;
			int duration = ((int)(((int)(Math.Sqrt(dx1 * dx1 + dy1 * dy1)))) * 1000 / spd);
			if (State.instance.eventHandler != null){
				State.instance.eventHandler.ObjectShotAt(this.turret.id, new Vec2f(hitPos_x / 8.0, hitPos_y / 8.0), duration);
			}
			State.instance.scheduler.addTimeout(State.instance.time + duration, delegate(){
				// The splash radius is read from the def at impact time, not at firing time.
				int damageRangeSq = def.damageRangeSq;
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
