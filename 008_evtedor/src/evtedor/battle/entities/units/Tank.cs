/*
 * A Tank unit that fires an area shot with random scatter. shoot draws two values from the
 * battle's shared pseudo-random state, one for the miss distance and one for the direction, and
 * offsets the target's position by them. It reports the shot to the event handler when one is set,
 * then schedules the impact after a delay proportional to the distance. Tank_shoot_19__Fun
 * resolves the impact.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle.entities.units {
public class Tank : global::evtedor.battle.entities.Unit {
		
		
		public Tank(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public Tank(global::evtedor.battle.UnitDef def, int posX, int posY, global::evtedor.battle.Squad squad, int id, global::evtedor.battle.UnitStats stats, int savedHealth, global::evtedor.battle.entities.Unit ownerUnit) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.units.Tank.__hx_ctor_rambo_battle_entities_units_Tank(this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		protected static void __hx_ctor_rambo_battle_entities_units_Tank(global::evtedor.battle.entities.units.Tank __hx_this, global::evtedor.battle.UnitDef def, int posX, int posY, global::evtedor.battle.Squad squad, int id, global::evtedor.battle.UnitStats stats, int savedHealth, global::evtedor.battle.entities.Unit ownerUnit) {
			global::evtedor.battle.entities.Unit.__hx_ctor_evtedor_battle_entities_Unit(__hx_this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		public override void shoot() {
			global::evtedor.battle.entities.Unit _gthis = this;
			object targetObj = this.target;
			global::evtedor.battle.UnitDef unitDef = _gthis.def;
			int spread = unitDef.spread;
			// Each draw advances the shared State.random, so the outcome depends on every earlier
			// draw in the battle. The result always falls in 0..233279.
			global::evtedor.battle.State.instance.random = (global::evtedor.battle.State.instance.random * 9301 + 49297 & 134217727) % 233280;
			// The scaled draw lies in 0..4095, so its square root lies in 0 to just under 64, and
			// spreadOffset runs from 0 to just under spread. For example, random 58320 gives 1024,
			// root 32, and with spread 40 an offset of 20. Taking the root spreads hits evenly
			// over the disc's area instead of bunching them near the centre.
			int spreadOffset = (int) (global::System.Math.Sqrt(((double) (global::evtedor.battle.State.instance.random * 4096 / 233280))) * spread / 64.0);
			global::evtedor.battle.State.instance.random = (global::evtedor.battle.State.instance.random * 9301 + 49297 & 134217727) % 233280;
			// The second draw picks a whole-degree angle in 0..359.
			int angle = global::evtedor.battle.State.instance.random * 360 / 233280;
			int _this = 360;
			int _this1 = angle;
			int angleMod = _this1 % _this;
			int i1 = (angleMod + _this) % _this;
			int cosI1 = 0;
			// Folds angles above 180 with a sign flip, so only table entries 0..180 are read; for
			// example, angle 270 reads entry 90, negated.
			if (i1 > 180) {
				i1 = 360 - i1;
				cosI1 = -global::evtedor.battle.MathUtils.sinTable[i1];
			} else {
				cosI1 = global::evtedor.battle.MathUtils.sinTable[i1];
			}
			int _this2 = 360;
			int _this3 = angle;
			// The second component uses the angle shifted by 90 and folded the same way; for
			// example, angle 270 gives 360, which wraps to 0.
			int angle90 = _this3 + 90;
			int angle90Mod = angle90 % _this2;
			int i2 = (angle90Mod + _this2) % _this2;
			int sinI2 = 0;
			if (i2 > 180) {
				i2 = 360 - i2;
				sinI2 = -global::evtedor.battle.MathUtils.sinTable[i2];
			} else {
				sinI2 = global::evtedor.battle.MathUtils.sinTable[i2];
			}
			// Each table product is divided by 1048576, so a table entry of 1048576 would give the
			// full spreadOffset.
			int offsetX = cosI1 * spreadOffset / 1048576;
			int offsetY = sinI2 * spreadOffset / 1048576;
			// The target's position is read by field name through the runtime, so the target can
			// be any object that exposes posX and posY.
			int hitPos_x = offsetX + ((int) (global::haxe.lang.Runtime.getField_f(targetObj, "posX", 1247577156, true)) );
			int hitPos_y = offsetY + ((int) (global::haxe.lang.Runtime.getField_f(targetObj, "posY", 1247577157, true)) );
			int projectileSpeed = _gthis.def.projectileSpeed;
			int posX = _gthis.posX - hitPos_x;
			int posY = _gthis.posY - hitPos_y;
			// The delay is the straight-line distance times 1000, divided by projectileSpeed in
			// integer arithmetic; for example, distance 80 at speed 400 gives 200. projectileSpeed
			// must be nonzero.
			int shootDelay = ((int) (global::System.Math.Sqrt(((double) ((posX * posX) + (posY * posY))))) ) * 1000 / projectileSpeed;
			if (global::evtedor.battle.State.instance.eventHandler != null) {
				global::evtedor.battle.State.instance.eventHandler.UnitShotAt(_gthis.id, new global::evtedor.battle.Vec2f(((double) (hitPos_x / 8.0)), ((double) (hitPos_y / 8.0))), shootDelay);
			}
			// Damage is fixed when the shot is fired and carried into the delayed impact.
			int damage = _gthis.getDamageInstance();
			global::evtedor.battle.State.instance.scheduler.addTimeout(((int) (((int) ((((int) (global::evtedor.battle.State.instance.time)) + shootDelay))) )), new global::evtedor.battle.entities.units.Tank_shoot_19__Fun(hitPos_y, hitPos_x, _gthis, unitDef, damage));
		}
		
		
		/// <summary>
		/// Adds shoot to dynamic lookup by name hash and defers every other name to Unit.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			int _hx_tmp = hash;
			
			if (( _hx_tmp == 2082963935 )) {
				return new global::haxe.lang.Closure(this, "shoot", 2082963935);
			}
			else {
				return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
			}
		}
		
	}
}
