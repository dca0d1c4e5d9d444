/*
 * Fires a shotgun blast that damages every eligible target inside a four-point cone in front of
 * the shooter. shoot fixes the blast point at damageDist along the line to the target, builds the
 * cone with getCone and reports the shot at once. After the flight time, Shotgunner_shoot_42__Fun
 * collects the targets in the cone and damages them all in one damageMultipleTargets call. Unit
 * and building lookups each pair a per-object test with a box test on BVHNode bounds, both against
 * the same cone. The cone, blast point and damage are fixed at firing time.
 */
using System;
using haxe.root;
using haxe.lang;
using evtedor.battle;
using evtedor.battle.entities;

namespace evtedor.battle.entities.units {

	/**
		Shotgunner unit, which damages everything inside a cone.
	**/
	public class Shotgunner : Unit {
		public Shotgunner(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public Shotgunner(UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) : base(haxe.lang.EmptyObject.EMPTY) {
			Shotgunner.__hx_ctor_evtedor_battle_entities_units_Shotgunner(this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_units_Shotgunner(Shotgunner __hx_this, UnitDef def, int posX, int posY, Squad squad, int id, UnitStats stats, int savedHealth, Unit ownerUnit) {
			unchecked {
				Unit.__hx_ctor_evtedor_battle_entities_Unit(__hx_this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
			}
		}
		
		
		/// <summary>
		/// Adds each unit from units whose position lies inside cone; the second callback answers
		/// whether a BVHNode bounding box overlaps the cone. Units are not checked for health or
		/// state here.
		/// </summary>
		public virtual void damageUnits(UnitCollection units, Vec2 hitPos, haxe.root.Array<object> cone, int damageDistSq, haxe.root.Array<object> affectedTargets) {
			unchecked {
				units.query(hitPos.x, hitPos.y, damageDistSq, ((haxe.lang.Function) (new Shotgunner_damageUnits_8__Fun(damageDistSq, cone, affectedTargets))), ((haxe.lang.Function) (new Shotgunner_damageUnits_13__Fun(cone))));
			}
		}
		
		
		/// <summary>
		/// Returns the polygon shotPos, hitPos turned by plus half the angle about shotPos, hitPos,
		/// and hitPos turned by minus half the angle; the half angle comes from def.damageAngle.
		/// </summary>
		public virtual haxe.root.Array<object> getCone(Vec2 shotPos, Vec2 hitPos, int damageAngle) {
			unchecked {
				// Halving by a right shift: damageAngle 90 gives 45, and 91 also gives 45.
				int halfAngle = ( this.def.damageAngle >> 1 );
				halfAngle = ((( ( halfAngle % 360 )  + 360 )  % 360));
				int sin = 0;
				// Same folding as elsewhere: above 180, read the table at 360 minus the angle and
				// negate.
				if (( halfAngle > 180 )) {
					halfAngle = 360 - halfAngle;
					sin = - MathUtils.sinTable[halfAngle];
				}
				else { sin = MathUtils.sinTable[halfAngle]; }
				
				int cosAngle = ( this.def.damageAngle >> 1 );
				cosAngle = ( cosAngle + 90 );
				cosAngle = ((( ( cosAngle % 360 )  + 360 )  % 360));
				int cos = 0;
				if (( cosAngle > 180 )) {
					cosAngle = 360 - cosAngle;
					cos = - MathUtils.sinTable[cosAngle];
				}
				else { cos = MathUtils.sinTable[cosAngle]; }
				
				int dx = hitPos.x - shotPos.x;
				int dy = hitPos.y - shotPos.y;
				// These four products are the parts of rotating dx, dy by the half angle; each is
				// divided by 1048576 on its own, so each truncates separately.
				int py = ( ( dx * sin )  / 1048576 );
				int px = ( ( dy * sin )  / 1048576 );
				int px2 = ( ( dx * cos )  / 1048576 );
				int py2 = ( ( dy * cos )  / 1048576 );
				// The second point is shotPos plus (dx·cos − dy·sin, dx·sin + dy·cos), a rotation
				// by the half angle, and the fourth flips the sign of sin. Both lie as far from
				// shotPos as hitPos does, so the four points form a kite with hitPos at its tip.
				return new haxe.root.Array<object>(new object[]{shotPos, new Vec2(shotPos.x + ( px2 - px ), shotPos.y + ( py + py2 )), hitPos, new Vec2(shotPos.x + ( px2 + px ), shotPos.y + ( - py + py2 ))});
			}
		}
		
		
		public override void shoot() {
			unchecked {
				Shotgunner _gthis = this;
				Vec2 shotPos = new Vec2(this.posX, this.posY);
				int dx = ( (int) (haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) )  - shotPos.x;
				int dy = ( (int) (haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) )  - shotPos.y;
				int dist = ( (int) (System.Math.Sqrt(( (double) (( dx * dx )  + ( dy * dy )) ))) );
				Vec2 dest = null;
				// A target standing on the shooter gives zero length; dest stays at the shooter's
				// position instead of dividing by zero, and the cone collapses to that point.
				if (( dist == 0 )) {
					dest = shotPos;
				}
				else {
					int damageDist = this.def.damageDist;
					// Scales the direction to damageDist: dx 30, dy 40, dist 50 and damageDist 100
					// give an offset of 60, 80.
					int offsetX = ( ( dx * damageDist )  / dist );
					int offsetY = ( ( dy * damageDist )  / dist );
					dest = new Vec2(offsetX + shotPos.x, offsetY + shotPos.y);
				}
				
				int projectileSpeed = this.def.projectileSpeed;
				int bulletDx = this.posX - dest.x;
				int bulletDy = this.posY - dest.y;
				// Flight time is measured to the blast point, not to the target: 100 units at
				// speed 50 gives 2000.
				int bulletTime = ( ( ( (int) (System.Math.Sqrt(( (double) (( ( bulletDx * bulletDx )  + ( bulletDy * bulletDy ) )) ))) )  * 1000 )  / projectileSpeed );
				haxe.root.Array<object> cone = this.getCone(shotPos, dest, this.def.damageAngle);
				// The squared damageDist is the query radius around dest; def.damageRangeSq is a
				// separate value passed to shotDone.
				int damageRangeSq = ( this.def.damageDist * this.def.damageDist );
				int damage = this.getDamageInstance();
				if (( State.instance.eventHandler != null )) {
					State.instance.eventHandler.UnitShotAt(this.id, new Vec2f(( ( (double) (dest.x) )  / 8 ), ( ( (double) (dest.y) )  / 8 )), bulletTime);
				}
				
				State.instance.scheduler.addTimeout(( State.instance.time + bulletTime ), new Shotgunner_shoot_42__Fun(dest, damageRangeSq, damage, cone, _gthis));
			}
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 121853568:
					{
						return new haxe.lang.Closure(this, "damageUnits", 121853568);
					}
					
					
					case 2082963935:
					{
						return new haxe.lang.Closure(this, "shoot", 2082963935);
					}
					
					
					case 340224409:
					{
						return new haxe.lang.Closure(this, "getCone", 340224409);
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Reflective calls: getCone and damageUnits are unpacked from dynargs, shoot goes through
		/// slowCallField, and damageUnits yields null as it has no result.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 2082963935:
				{
					return haxe.lang.Runtime.slowCallField(this, @field, dynargs);
				}
				
				
				case 340224409:
				{
					return this.getCone(((Vec2) (dynargs[0]) ), ((Vec2) (dynargs[1]) ), haxe.lang.Runtime.toInt(dynargs[2]));
				}
				
				
				case 121853568:
				{
					this.damageUnits(((UnitCollection) (dynargs[0]) ), ((Vec2) (dynargs[1]) ), ((haxe.root.Array<object>) (dynargs[2]) ), haxe.lang.Runtime.toInt(dynargs[3]), ((haxe.root.Array<object>) (dynargs[4]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Unit callback: a unit inside the cone polygon is added to affectedTargets; the return is
	/// damageDistSq either way.
	/// </summary>
	public class Shotgunner_damageUnits_8__Fun : haxe.lang.Function {
		public Shotgunner_damageUnits_8__Fun(int damageDistSq, haxe.root.Array<object> cone, haxe.root.Array<object> affectedTargets) : base(1, 1) {
			unchecked {
				this.damageDistSq = damageDistSq;
				this.cone = cone;
				this.affectedTargets = affectedTargets;
			}
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				Unit u = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((Unit) (((object) (__fn_float1) )) ) ) : ( ((Unit) (__fn_dyn1) )) );
				if (MathUtils.ptInPoly(u.posX, u.posY, this.cone)) {
					this.affectedTargets.push(u);
				}
				
				return ((double) (this.damageDistSq) );
			}
		}
		
		
		public int damageDistSq;
		
		public haxe.root.Array<object> cone;
		
		public haxe.root.Array<object> affectedTargets;
		
	}
	
	
	
	
	
	/// <summary>
	/// Box test for unit queries, checking a BVHNode's bounds against the cone.
	/// </summary>
	public class Shotgunner_damageUnits_13__Fun : haxe.lang.Function {
		public Shotgunner_damageUnits_13__Fun(haxe.root.Array<object> cone) : base(1, 0) {
			unchecked {
				this.cone = cone;
			}
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				BVHNode bvh = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((BVHNode) (((object) (__fn_float1) )) ) ) : ( ((BVHNode) (__fn_dyn1) )) );
				return MathUtils.intersectRectPoly(bvh.minX, bvh.minY, bvh.maxX, bvh.maxY, this.cone);
			}
		}
		
		
		public haxe.root.Array<object> cone;
		
	}
	
	
	
	
	
	/// <summary>
	/// Building callback for an attacking shooter: a building with health whose bounding box
	/// overlaps the cone is affected, so it counts even when its centre lies outside the cone.
	/// </summary>
	public class Shotgunner_shoot_50__Fun : haxe.lang.Function {
		public Shotgunner_shoot_50__Fun(int damageDistSq, haxe.root.Array<object> cone, haxe.root.Array<object> affectedTargets) : base(1, 1) {
			unchecked {
				this.damageDistSq = damageDistSq;
				this.cone = cone;
				this.affectedTargets = affectedTargets;
			}
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				MapObject obj = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((MapObject) (((object) (__fn_float1) )) ) ) : ( ((MapObject) (__fn_dyn1) )) );
				Building b = ( obj as Building );
				if (( ( b != null ) && ( b.health > 0 ) )) {
					if (MathUtils.intersectRectPoly(b.minX, b.minY, b.maxX, b.maxY, this.cone)) {
						this.affectedTargets.push(b);
					}
					
					return ((double) (this.damageDistSq) );
				}
				
				return ((double) (this.damageDistSq) );
			}
		}
		
		
		public int damageDistSq;
		
		public haxe.root.Array<object> cone;
		
		public haxe.root.Array<object> affectedTargets;
		
	}
	
	
	
	
	
	/// <summary>
	/// Box test for the building query, the same as the one used for units.
	/// </summary>
	public class Shotgunner_shoot_60__Fun : haxe.lang.Function {
		public Shotgunner_shoot_60__Fun(haxe.root.Array<object> cone) : base(1, 0) {
			unchecked {
				this.cone = cone;
			}
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				BVHNode bvh = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? ( ((BVHNode) (((object) (__fn_float1) )) ) ) : ( ((BVHNode) (__fn_dyn1) )) );
				return MathUtils.intersectRectPoly(bvh.minX, bvh.minY, bvh.maxX, bvh.maxY, this.cone);
			}
		}
		
		
		public haxe.root.Array<object> cone;
		
	}
	
	
	
	
	
	public class Shotgunner_shoot_42__Fun : haxe.lang.Function {
		public Shotgunner_shoot_42__Fun(Vec2 hitPos, int damageDistSq, int damage, haxe.root.Array<object> cone, Shotgunner _gthis) : base(0, 0) {
			unchecked {
				this.hitPos = hitPos;
				this.damageDistSq = damageDistSq;
				this.damage = damage;
				this.cone = cone;
				this._gthis = _gthis;
			}
		}
		
		
		/// <summary>
		/// For an attacking shooter, buildings are gathered first, then defenders, then the
		/// shooter's own attackers if def.friendlyFire is set. A defending shooter hits only
		/// attackers and never buildings. All go into one affected list for a single damage call.
		/// </summary>
		public override object __hx_invoke0_o() {
			unchecked {
				haxe.root.Array<object> affected = new haxe.root.Array<object>();
				UnitCollection tgtUnits = null;
				if (this._gthis.get_defender()) {
					tgtUnits = State.instance.attackers;
				}
				else {
					tgtUnits = State.instance.defenders;
					State.instance.objects.query(this.hitPos.x, this.hitPos.y, this.damageDistSq, ((haxe.lang.Function) (new Shotgunner_shoot_50__Fun(this.damageDistSq, this.cone, affected))), ((haxe.lang.Function) (new Shotgunner_shoot_60__Fun(this.cone))));
				}
				
				this._gthis.damageUnits(tgtUnits, this.hitPos, this.cone, this.damageDistSq, affected);
				if (( ! (this._gthis.get_defender()) )) {
					if (this._gthis.def.friendlyFire) {
						this._gthis.damageUnits(State.instance.attackers, this.hitPos, this.cone, this.damageDistSq, affected);
					}
					
				}
				
				int actualDamage = this._gthis.damageMultipleTargets(affected, this.damage);
				// shotDone receives the blast point and def.damageRangeSq, not the cone.
				this._gthis.shotDone(this.damage, actualDamage, this.hitPos.x, this.hitPos.y, this._gthis.def.damageRangeSq);
				return default(object);
			}
		}
		
		
		public Vec2 hitPos;
		
		public int damageDistSq;
		
		public int damage;
		
		public haxe.root.Array<object> cone;
		
		public Shotgunner _gthis;
		
	}
}
