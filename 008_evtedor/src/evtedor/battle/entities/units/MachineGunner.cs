/*
 * Fires one machine gun bullet with random spread and applies its damage when the bullet lands.
 * shoot picks a hit point around the target whose possible distance from the target grows with
 * range, using two draws from the shared State.instance.random generator. At firing time it
 * resolves which enemy unit, or for the attacking side which building, sits near that point. The
 * query callbacks store their find in one-element arrays that both shoot and the delayed damage
 * callback read. The event handler hears of the shot at once, and MachineGunner_shoot_54__Fun
 * deals the damage bulletTime later.
 */
using System;
using haxe.root;
using haxe.lang;
using evtedor.battle;
using evtedor.battle.entities;

namespace evtedor.battle.entities.units {

	/**
		MachineGunner unit, which shoots bullets in a random spread.
	**/
	public class MachineGunner : Unit {
		public MachineGunner(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public MachineGunner(UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) : base(haxe.lang.EmptyObject.EMPTY) {
			MachineGunner.__hx_ctor_evtedor_battle_entities_units_MachineGunner(this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_units_MachineGunner(MachineGunner __hx_this, UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) {
			unchecked {
				Unit.__hx_ctor_evtedor_battle_entities_Unit(__hx_this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
			}
		}
		
		
		public override void shoot() {
			unchecked {
				MachineGunner _gthis = this;
				int curTime = State.instance.time;
				int targetDx = this.posX - ((int) (haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) );
				int targetDy = this.posY - ((int) (haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) );
				// Spread scales with distance relative to rangeMin in integer maths: spread 10,
				// distance 200 and rangeMin 100 give spreadValue 20.
				int spreadValue = ( ( this.def.spread * ( (int) (System.Math.Sqrt(( (double) (( ( targetDx * targetDx ) + ( targetDy * targetDy ) )) ))) ) )  / this.def.rangeMin );
				// Advances the shared random state. Unchecked arithmetic lets the multiply wrap,
				// the mask keeps the result non-negative, and the modulo leaves a value from 0 to
				// 233279. Each shot advances the sequence by two steps.
				State.instance.random = ( ( ( State.instance.random * 9301 ) + 49297 )  & 134217727 ) % 233280;
				// The value under the root runs from 0 to 4095, so its root is below 64 and rnd
				// runs from 0 to just under spreadValue. Taking the root of an evenly drawn value
				// spreads hits evenly over the disc's area rather than bunching them at its
				// centre.
				int rnd = ( (int) (( System.Math.Sqrt(( (double) (( ( State.instance.random * 4096 )  / 233280 )) )) * spreadValue )  / 64d) );
				State.instance.random = ( ( ( State.instance.random * 9301 ) + 49297 )  & 134217727 ) % 233280;
				// Direction of the offset in whole degrees, 0 to 359.
				int angle = ( ( State.instance.random * 360 )  / 233280 );
				int sinAngle = angle;
				// Normalises into 0..359. Above 180 the table is read at 360 minus the angle and
				// the value is negated, so only entries up to 180 are needed.
				sinAngle = ((( ( sinAngle % 360 )  + 360 )  % 360));
				int sin = 0;
				if (( sinAngle > 180 )) {
					sinAngle = 360 - sinAngle;
					sin = - MathUtils.sinTable[sinAngle];
				}
				else { sin = MathUtils.sinTable[sinAngle]; }
				
				// Cosine is read as the sine of the angle plus 90 degrees, with the same folding.
				int cosAngle = ( angle + 90 );
				cosAngle = ((( ( cosAngle % 360 )  + 360 )  % 360));
				int cos = 0;
				if (( cosAngle > 180 )) {
					cosAngle = 360 - cosAngle;
					cos = - MathUtils.sinTable[cosAngle];
				}
				else { cos = MathUtils.sinTable[cosAngle]; }
				
				int hitX = 0;
				int hitY = 0;
				{
					// Each offset is rnd times the table value divided by 1048576; with rnd 0 the
					// shot lands exactly on the target.
					hitX = ( ( (int) (haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) )  + ( ( rnd * sin )  / 1048576 ) );
					hitY = ( ( (int) (haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) )  + ( ( rnd * cos )  / 1048576 ) );
				}
				
				int projectileSpeed = this.def.projectileSpeed;
				int bulletDx = this.posX - hitX;
				int bulletDy = this.posY - hitY;
				// Flight time is distance times 1000 over projectileSpeed: 500 units at speed 250
				// gives 2000.
				int bulletTime = ( ( ( (int) (System.Math.Sqrt(( (double) (( ( bulletDx * bulletDx )  + ( bulletDy * bulletDy ) )) ))) )  * 1000 )  / projectileSpeed );
				// Damage and hasCrit are fixed here, at firing time, not when the bullet arrives.
				int damage = this.getDamageInstance();
				Unit[] unitHit = new Unit[1];
				int damageRangeSq = this.def.damageRangeSq;
				UnitCollection targets = null;
				// Defenders hit attackers and attackers hit defenders.
				if (this.get_defender()) {
					targets = State.instance.attackers;
				}
				else {
					targets = State.instance.defenders;
				}
				
				targets.query(hitX, hitY, damageRangeSq, ((haxe.lang.Function) (new MachineGunner_shoot_20__Fun(unitHit, hitY, hitX, damageRangeSq))), default(haxe.lang.Function));
				Building[] objHit = new Building[1];
				// Buildings are looked up only for an attacking gunner and only when no unit was
				// found, so a unit near the hit point takes the shot ahead of a building and at
				// most one array slot is filled.
				if (( ! (this.get_defender()) )) {
					if (( unitHit[0] == null )) {
						State.instance.objects.query(hitX, hitY, damageRangeSq, ((haxe.lang.Function) (new MachineGunner_shoot_33__Fun(objHit, hitY, hitX, damageRangeSq))), default(haxe.lang.Function));
					}
					
				}
				
				// The reported event matches the target already chosen: a unit, else a building,
				// else a bare position.
				if (( unitHit[0] != null )) {
					if (( State.instance.eventHandler != null )) {
						State.instance.eventHandler.UnitShotOn(this.id, unitHit[0].id, bulletTime, this.hasCrit);
					}
					
				}
				else if (( objHit[0] != null )) {
					if (( State.instance.eventHandler != null )) {
						State.instance.eventHandler.UnitShotOn(this.id, objHit[0].id, bulletTime, this.hasCrit);
					}
					
				}
				else if (( State.instance.eventHandler != null )) {
					State.instance.eventHandler.UnitShotAt(this.id, new Vec2f(( ( (double) (hitX) )  / 8 ), ( ( (double) (hitY) )  / 8 )), bulletTime);
				}
				
				// The callback gets the same arrays, so after a miss it runs and does nothing.
				State.instance.scheduler.addTimeout(( curTime + bulletTime ), new MachineGunner_shoot_54__Fun(unitHit, objHit, damage, _gthis));
			}
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2082963935:
					{
						return new haxe.lang.Closure(this, "shoot", 2082963935);
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Unit query callback: stores a unit that has health, is not inactive and lies within
	/// damageRangeSq of the hit point (distance inclusive), and returns -1 once it has done so;
	/// otherwise it returns the range unchanged.
	/// </summary>
	public class MachineGunner_shoot_20__Fun : haxe.lang.Function {
		public MachineGunner_shoot_20__Fun(Unit[] unitHit, int hitPos_y, int hitPos_x, int damageRangeSq) : base(1, 1) {
			unchecked {
				this.unitHit = unitHit;
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damageRangeSq = damageRangeSq;
			}
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				Unit u = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((Unit) (((object) (__fn_float1) )) ) ) : ( ((Unit) (__fn_dyn1) )) );
				if (( ( u.health > 0 ) && ( ! (( u.state == UnitState.INACTIVE )) ) )) {
					int dx = this.hitPos_x - u.posX;
					int dy = this.hitPos_y - u.posY;
					if (( ( ( dx * dx )  + ( dy * dy ) )  <= this.damageRangeSq )) {
						this.unitHit[0] = u;
						return - 1.0;
					}
					
				}
				
				return ((double) (this.damageRangeSq) );
			}
		}
		
		
		public Unit[] unitHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
	}
	
	
	
	
	
	/// <summary>
	/// Building query callback working like the unit one, but its distance test uses pointDistSq
	/// and is strict, so a building exactly at the range edge is not hit while a unit there is.
	/// </summary>
	public class MachineGunner_shoot_33__Fun : haxe.lang.Function {
		public MachineGunner_shoot_33__Fun(Building[] objHit, int hitPos_y, int hitPos_x, int damageRangeSq) : base(1, 1) {
			unchecked {
				this.objHit = objHit;
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damageRangeSq = damageRangeSq;
			}
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				MapObject obj = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((MapObject) (((object) (__fn_float1) )) ) ) : ( ((MapObject) (__fn_dyn1) )) );
				Building b = ( obj as Building );
				if (( ( b != null ) && ( b.health > 0 ) )) {
					if (( b.pointDistSq(this.hitPos_x, this.hitPos_y) < this.damageRangeSq )) {
						this.objHit[0] = b;
						return - 1.0;
					}
					
					return ((double) (this.damageRangeSq) );
				}
				
				return ((double) (this.damageRangeSq) );
			}
		}
		
		
		public Building[] objHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
	}
	
	
	
	
	
	public class MachineGunner_shoot_54__Fun : haxe.lang.Function {
		public MachineGunner_shoot_54__Fun(Unit[] unitHit, Building[] objHit, int damage, MachineGunner _gthis) : base(0, 0) {
			unchecked {
				this.unitHit = unitHit;
				this.objHit = objHit;
				this.damage = damage;
				this._gthis = _gthis;
			}
		}
		
		
		/// <summary>
		/// Damages whichever target shoot resolved and passes that target's position at landing
		/// time to shotDone.
		/// </summary>
		public override object __hx_invoke0_o() {
			unchecked {
				if (( this.unitHit[0] != null )) {
					int actualDamage = this._gthis.damageTarget(this.unitHit[0], this.damage);
					this._gthis.shotDone(this.damage, actualDamage, this.unitHit[0].posX, this.unitHit[0].posY, 0);
				}
				else if (( this.objHit[0] != null )) {
					int actualObjectDamage = this._gthis.damageTarget(this.objHit[0], this.damage);
					this._gthis.shotDone(this.damage, actualObjectDamage, this.objHit[0].posX, this.objHit[0].posY, 0);
				}
				
				return default(object);
			}
		}
		
		
		public Unit[] unitHit;
		
		public Building[] objHit;
		
		public int damage;
		
		public MachineGunner _gthis;
		
	}
}
