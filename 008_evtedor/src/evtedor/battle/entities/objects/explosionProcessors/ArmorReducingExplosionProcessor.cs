/*
 * Defines the battle's turret shooting behaviour, the headquarters building and an explosion
 * effect that lowers armor. Each turret type picks its own shoot processor. Its doShoot works out
 * where the shot lands from turret and target positions in the shared State.instance. It reports
 * the shot to the optional event handler and then deals damage, either at once or through the
 * scheduler after a travel time of distance * 1000 / projectileSpeed. Closure classes carry the
 * values each callback needs into spatial queries and scheduled timeouts. The __hx_ overrides
 * expose fields and methods by hash to the Haxe runtime's dynamic access, and any hash they don't
 * know falls through to the base class.
 */
using System;

namespace evtedor.battle.entities.objects.explosionProcessors {
	/// <summary>
	/// Explosion effect that gives every unit it is applied to a stackable armor penalty of
	/// percent, lasting duration.
	/// </summary>
	public class ArmorReducingExplosionProcessor : haxe.lang.HxObject, haxe.lang.IHxObject, global::evtedor.battle.entities.objects.explosionProcessors.IExplosionProcessor
	{
		/// <summary>
		/// Constructor taking the runtime's EmptyObject marker; it leaves percent and duration at
		/// zero.
		/// </summary>
		public ArmorReducingExplosionProcessor(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Construction goes through the static __hx_ctor helper so that subclasses can run the
		/// same setup on their own instance.
		/// </summary>
		public ArmorReducingExplosionProcessor(int percent, int duration)
		{
			global::evtedor.battle.entities.objects.explosionProcessors.ArmorReducingExplosionProcessor.__hx_ctor_evtedor_battle_entities_objects_explosionProcessors_ArmorReducingExplosionProcessor(this, percent, duration);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_explosionProcessors_ArmorReducingExplosionProcessor(global::evtedor.battle.entities.objects.explosionProcessors.ArmorReducingExplosionProcessor __hx_this, int percent, int duration)
		{
			__hx_this.percent = percent;
			__hx_this.duration = duration;
		}
		
		
		/// <summary>
		/// Strength of the armor penalty, passed unchanged to ArmorPenaltyStackable.
		/// </summary>
		public int percent;
		
		/// <summary>
		/// Lifetime of the applied effect, passed as the last argument of Effect.Stackable.
		/// </summary>
		public int duration;
		
		/// <summary>
		/// Each call takes a fresh source id by post-incrementing the shared EffectSourceId
		/// counter, so two explosions hitting the same unit give it two effects with different
		/// source ids.
		/// </summary>
		public virtual void apply(global::evtedor.battle.entities.Unit unit)
		{
			unit.applyEffect(global::evtedor.battle.effects.Effect.Stackable(global::evtedor.battle.effects.StackableEffect.ArmorPenaltyStackable(this.percent), evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++, this.duration));
		}
		
		
		/// <summary>
		/// Float path of dynamic field assignment; the C# int cast truncates toward zero, so
		/// setting percent to 12.9 stores 12.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			switch (hash)
			{
				case 344854356:
					{
						this.duration = ((int) (value) );
						return value;
					}
				
				
				case 2027596485:
					{
						this.percent = ((int) (value) );
						return value;
					}
				
				
				default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
				
			}
		}
		
		
		/// <summary>
		/// Object path of dynamic assignment; values go through Runtime.toInt before being stored
		/// in the int fields, and the original value is returned.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 344854356:
					{
						this.duration = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
				
				
				case 2027596485:
					{
						this.percent = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
				
				
				default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic read: the apply hash returns a Closure bound to this instance, while the two
		/// field hashes return their current values boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 607880558:
					{
						return new global::haxe.lang.Closure(this, "apply", 607880558);
					}
				
				
				case 344854356:
					{
						return this.duration;
					}
				
				
				case 2027596485:
					{
						return this.percent;
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 344854356:
					{
						return ((double) (this.duration) );
					}
				
				
				case 2027596485:
					{
						return ((double) (this.percent) );
					}
				
				
				default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call of apply, which casts the first argument to Unit and returns null because
		/// apply is void.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 607880558:
					{
						this.apply(((global::evtedor.battle.entities.Unit) (dynargs[0]) ));
						break;
					}
				
				
				default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Adds this class's two field names ahead of those the base class adds.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("duration");
			baseArr.push("percent");
			base.__hx_getFields(baseArr);
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Turret whose shots set fire to units around the target.
	/// </summary>
	public class FlameGun : global::evtedor.battle.entities.objects.Turret
	{
		public FlameGun(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Uses the EmptyObject base constructor to skip base setup, then runs Turret's __hx_ctor
		/// helper on this instance.
		/// </summary>
		public FlameGun(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.entities.objects.FlameGun.__hx_ctor_evtedor_battle_entities_objects_FlameGun(this, def, desc, id);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_FlameGun(global::evtedor.battle.entities.objects.FlameGun __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id)
		{
			global::evtedor.battle.entities.objects.Turret.__hx_ctor_evtedor_battle_entities_objects_Turret(__hx_this, def, desc, id);
		}
		
		
		/// <summary>
		/// The afterHitProcessors argument is ignored and null is passed on, so flame gun shots
		/// never run after-hit processors.
		/// </summary>
		protected override global::evtedor.battle.entities.objects.ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors)
		{
			return new global::evtedor.battle.entities.objects.FlameGunShootProcessorBase(this, default(global::haxe.root.Array));
		}
		
		
		/// <summary>
		/// Only createShootProcessor is exposed here; every other hash resolves in Turret.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 790242191:
					{
						return new global::haxe.lang.Closure(this, "createShootProcessor", 790242191);
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Shoot processor for FlameGun: a delayed direct hit on the target plus an immediate burn on
	/// units near the target that ends after a fixed time.
	/// </summary>
	public class FlameGunShootProcessorBase : global::evtedor.battle.entities.objects.TurretShootProcessorBase
	{
		public FlameGunShootProcessorBase(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public FlameGunShootProcessorBase(global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.entities.objects.FlameGunShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_FlameGunShootProcessorBase(this, turret, afterHitProcessors);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_FlameGunShootProcessorBase(global::evtedor.battle.entities.objects.FlameGunShootProcessorBase __hx_this, global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors)
		{
			global::evtedor.battle.entities.objects.TurretShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_TurretShootProcessorBase(__hx_this, turret, afterHitProcessors);
		}
		
		
		/// <summary>
		/// Control path: compute the travel time, report the shot, schedule the direct damage,
		/// collect nearby units, burn them now and schedule the burn's removal.
		/// </summary>
		public override void doShoot(int damage)
		{
			global::evtedor.battle.entities.objects.FlameGunShootProcessorBase _gthis = this;
			global::evtedor.battle.entities.IBattleMember target = this.turret.target;
			global::evtedor.battle.MapObjectDef def = this.turret.def;
			global::evtedor.battle.MapObjectStats stats = this.turret.stats;
			int turretId = this.turret.id;
			global::evtedor.battle.entities.objects.Turret _this = this.turret;
			// Travel time uses the whole-number distance; with dx = 30, dy = 40 and
			// projectileSpeed 100, sqrt gives 50 and timeToHit = 50 * 1000 / 100 = 500.
			int g = _this.def.projectileSpeed;
			int dx = _this.posX - ((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) );
			int dy = _this.posY - ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) );
			int timeToHit = ((int) (global::System.Math.Sqrt(((double) (dx * dx + dy * dy) ))) ) * 1000 / g;
			// The event handler is optional and is checked before every notification.
			if (global::evtedor.battle.State.instance.eventHandler != default(object))
			{
				global::evtedor.battle.State.instance.eventHandler.ObjectShotOn(this.turret.id, ((int) (global::haxe.lang.Runtime.getField_f(target, "id", 23515, true)) ), timeToHit);
			}
			
			// The direct hit is only queued here; target, damage and this processor are captured
			// so takeDamage and shotDone run when the timeout fires.
			global::evtedor.battle.State.instance.scheduler.addTimeout(global::evtedor.battle.State.instance.time + timeToHit, new global::evtedor.battle.entities.objects.FlameGunShootProcessorBase_doShoot_18__Fun(target, damage, _gthis));
			// The area is centred on the target's position at firing time, not on where the target
			// stands when the direct hit lands.
			int range = def.damageRangeSq;
			global::haxe.root.Array units = new global::haxe.root.Array(new object[]{});
			// The query callback adds to the shared units array every unit strictly closer than
			// damageRangeSq to the target.
			global::evtedor.battle.State.instance.attackers.query(((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) ), range, new global::evtedor.battle.entities.objects.FlameGunShootProcessorBase_doShoot_25__Fun(units, target, range), default(global::haxe.lang.Function));
			if (units.length > 0)
			{
				// Burn strength is a share of the shot's damage, truncated: damage 50 with
				// dotPercent 20 gives (int)(50 * 0.2) = 10.
				int dot = ((int) (damage * (def.dotPercent / 100.0)) );
				{
					// Applies the same turret id and burn value to each collected unit; the
					// scheduled removal later undoes the burn using the same pair.
					int _g = 0;
					while (_g < units.length)
					{
						((global::evtedor.battle.entities.Unit) (units.__get(_g++)) ).applyBurn(turretId, dot);
					}
				}
				
				// The removal timeout keeps the same units array, so it undoes the burn on exactly
				// the units that got it, stats.duration after the shot.
				global::evtedor.battle.State.instance.scheduler.addTimeout(global::evtedor.battle.State.instance.time + stats.duration, new global::evtedor.battle.entities.objects.FlameGunShootProcessorBase_doShoot_35__Fun(units, turretId, dot));
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 794059348:
					{
						return new global::haxe.lang.Closure(this, "doShoot", 794059348);
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Timeout callback for a flame gun's direct hit; it applies the damage and reports how much
	/// landed back to the turret.
	/// </summary>
	public class FlameGunShootProcessorBase_doShoot_18__Fun : haxe.lang.Function
	{
		public FlameGunShootProcessorBase_doShoot_18__Fun(global::evtedor.battle.entities.IBattleMember target, int damage, global::evtedor.battle.entities.objects.FlameGunShootProcessorBase _gthis) : base(0, 0)
		{
			this.target = target;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public global::evtedor.battle.entities.IBattleMember target;
		
		public int damage;
		
		public global::evtedor.battle.entities.objects.FlameGunShootProcessorBase _gthis;
		
		public override object __hx_invoke0_o()
		{
			// takeDamage's result is what gets passed to shotDone, which may differ from the
			// requested damage.
			int applied = ((int) (this.target.takeDamage(this.damage, 0, this._gthis.turret)) );
			this._gthis.turret.shotDone(applied);
			return default(object);
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Query callback that keeps the units lying strictly inside a squared radius around the
	/// target's position.
	/// </summary>
	public class FlameGunShootProcessorBase_doShoot_25__Fun : haxe.lang.Function
	{
		public FlameGunShootProcessorBase_doShoot_25__Fun(global::haxe.root.Array units, global::evtedor.battle.entities.IBattleMember target, int effectRangeSq) : base(1, 1)
		{
			this.units = units;
			this.target = target;
			this.effectRangeSq = effectRangeSq;
		}
		
		
		public global::haxe.root.Array units;
		
		public global::evtedor.battle.entities.IBattleMember target;
		
		public int effectRangeSq;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// The runtime may pass the argument in either slot; if the dynamic slot is undefined,
			// the float slot is boxed and cast to Unit.
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((global::evtedor.battle.entities.Unit) (__fn_dyn1))) );
			int dx = unit.posX - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) );
			int dy = unit.posY - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) );
			// Squared distances are compared, so no square root is taken: a unit 3 and 4 away has
			// distSq 25, which counts only if effectRangeSq is above 25.
			int distSq = dx * dx + dy * dy;
			if (distSq < this.effectRangeSq)
			{
				this.units.push(unit);
			}
			
			// Every unit gets the same return value, the squared radius, whether it was added or
			// not.
			return ((double) (this.effectRangeSq) );
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Timeout callback that ends the burn a flame gun shot started.
	/// </summary>
	public class FlameGunShootProcessorBase_doShoot_35__Fun : haxe.lang.Function
	{
		public FlameGunShootProcessorBase_doShoot_35__Fun(global::haxe.root.Array units, int id, int dot) : base(0, 0)
		{
			this.units = units;
			this.id = id;
			this.dot = dot;
		}
		
		
		public global::haxe.root.Array units;
		
		public int id;
		
		public int dot;
		
		public override object __hx_invoke0_o()
		{
			{
				int _g = 0;
				while (_g < this.units.length)
				{
					global::evtedor.battle.entities.Unit unit1 = ((global::evtedor.battle.entities.Unit) (this.units.__get(_g)) );
					 ++ _g;
					// Units whose health is no longer positive are skipped and only the living
					// ones have unapplyBurn called.
					if (unit1.health > 0)
					{
						unit1.unapplyBurn(this.id, this.dot);
					}
					
				}
				
			}
			
			return default(object);
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Headquarters building; it registers itself as the State's single hq and tells the game mode
	/// when it is destroyed.
	/// </summary>
	public class HQ : global::evtedor.battle.entities.Building
	{
		public HQ(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public HQ(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) : base(haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.entities.objects.HQ.__hx_ctor_evtedor_battle_entities_objects_HQ(this, def, desc, id);
		}
		
		
		/// <summary>
		/// Building setup runs first; after that the State may hold only one HQ, and a second
		/// construction throws before it can replace the first.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_entities_objects_HQ(global::evtedor.battle.entities.objects.HQ __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id)
		{
			global::evtedor.battle.entities.Building.__hx_ctor_evtedor_battle_entities_Building(__hx_this, def, desc, id);
			global::evtedor.battle.State state = global::evtedor.battle.State.instance;
			if (state.hq != default(object))
			{
				throw haxe.lang.HaxeException.wrap("HQ is already set!");
			}
			
			state.hq = __hx_this;
		}
		
		
		/// <summary>
		/// Returning false keeps immortality from applying to the HQ.
		/// </summary>
		public override bool isAffectedByImmortality()
		{
			return false;
		}
		
		
		/// <summary>
		/// Returning false keeps resurrection from applying to the HQ.
		/// </summary>
		public override bool isAffectedByResurrection()
		{
			return false;
		}
		
		
		/// <summary>
		/// hqDestroyed fires only when health goes from positive to zero or below within this call,
		/// so later hits on an HQ already at zero do not fire it again.
		/// </summary>
		public override int doTakeDamage(int amount)
		{
			bool alive = this.health > 0;
			this.changeHealth(- amount, false);
			if (alive && this.health <= 0)
			{
				global::evtedor.battle.State.instance.mode.hqDestroyed();
			}
			
			// The whole requested amount is returned even when it exceeds the health that was
			// left.
			return amount;
		}
		
		
		/// <summary>
		/// Exposes the three overridden methods as closures for dynamic access.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 933626753:
					{
						return new global::haxe.lang.Closure(this, "doTakeDamage", 933626753);
					}
				
				
				case 1776290012:
					{
						return new global::haxe.lang.Closure(this, "isAffectedByResurrection", 1776290012);
					}
				
				
				case 2110077286:
					{
						return new global::haxe.lang.Closure(this, "isAffectedByImmortality", 2110077286);
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Turret whose shot is a beam of fixed length along the line to the target.
	/// </summary>
	public class LaserGun : global::evtedor.battle.entities.objects.Turret
	{
		public LaserGun(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public LaserGun(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.entities.objects.LaserGun.__hx_ctor_evtedor_battle_entities_objects_LaserGun(this, def, desc, id);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_LaserGun(global::evtedor.battle.entities.objects.LaserGun __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id)
		{
			global::evtedor.battle.entities.objects.Turret.__hx_ctor_evtedor_battle_entities_objects_Turret(__hx_this, def, desc, id);
		}
		
		
		/// <summary>
		/// As with FlameGun, after-hit processors are dropped and null is passed to the processor.
		/// </summary>
		protected override global::evtedor.battle.entities.objects.ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors)
		{
			return new global::evtedor.battle.entities.objects.LaserGunShootProcessorBase(this, default(global::haxe.root.Array));
		}
		
		
		/// <summary>
		/// A miss only draws the beam: it works out the beam's end point as doShoot does and
		/// reports it with no delay and no damage.
		/// </summary>
		public override void miss()
		{
			int sourcePosX = this.posX;
			int sourcePosY = this.posY;
			global::evtedor.battle.entities.IBattleMember target = this.target;
			global::evtedor.battle.MapObjectDef def = this.def;
			int dx = ((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) ) - sourcePosX;
			int dy = ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) ) - sourcePosY;
			// The direction is scaled to length damageDist with integer maths: dx = 30, dy = 40
			// gives dist 50; with damageDist 100 this becomes 30 * 100 / 50 = 60 and 40 * 100 / 50
			// = 80.
			int dist = ((int) (global::System.Math.Sqrt(((double) (dx * dx + dy * dy) ))) );
			int r = def.damageDist;
			dx *= r;
			dy *= r;
			dx /= dist;
			dy /= dist;
			if (global::evtedor.battle.State.instance.eventHandler != default(object))
			{
				// Positions in events are divided by 8.0 and sent as Vec2f.
				global::evtedor.battle.State.instance.eventHandler.ObjectShotAt(this.id, new global::evtedor.battle.Vec2f(((double) ((dx + sourcePosX) / 8.0) ), ((double) ((dy + sourcePosY) / 8.0) )), 0);
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1214010108:
					{
						return new global::haxe.lang.Closure(this, "miss", 1214010108);
					}
				
				
				case 790242191:
					{
						return new global::haxe.lang.Closure(this, "createShootProcessor", 790242191);
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Shoot processor for LaserGun; it damages every unit close enough to the beam segment, all
	/// within the call.
	/// </summary>
	public class LaserGunShootProcessorBase : global::evtedor.battle.entities.objects.TurretShootProcessorBase
	{
		public LaserGunShootProcessorBase(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public LaserGunShootProcessorBase(global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.entities.objects.LaserGunShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_LaserGunShootProcessorBase(this, turret, afterHitProcessors);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_LaserGunShootProcessorBase(global::evtedor.battle.entities.objects.LaserGunShootProcessorBase __hx_this, global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors)
		{
			global::evtedor.battle.entities.objects.TurretShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_TurretShootProcessorBase(__hx_this, turret, afterHitProcessors);
		}
		
		
		/// <summary>
		/// Unlike the projectile turrets, nothing is scheduled: damage is dealt during the raycast
		/// and shotDone is called right after it.
		/// </summary>
		public override void doShoot(int damage)
		{
			global::evtedor.battle.MapObjectDef def = this.turret.def;
			global::evtedor.battle.entities.objects.Turret _this = this.turret;
			global::evtedor.battle.entities.IBattleMember target = _this.target;
			global::evtedor.battle.MapObjectDef def1 = _this.def;
			int sourcePosX = _this.posX;
			int sourcePosY = _this.posY;
			int dx = ((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) ) - sourcePosX;
			int dy = ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) ) - sourcePosY;
			// The beam always runs damageDist from the turret toward the target, whether the
			// target is nearer or farther than that.
			int dist = ((int) (global::System.Math.Sqrt(((double) (dx * dx + dy * dy) ))) );
			int r = def1.damageDist;
			dx *= r;
			dy *= r;
			dx /= dist;
			dy /= dist;
			// The end point uses the same integer scaling as LaserGun.miss, so a miss and a hit
			// draw a beam of the same length.
			global::evtedor.battle.Vec2 hitPos = new global::evtedor.battle.Vec2(dx + sourcePosX, dy + sourcePosY);
			if (global::evtedor.battle.State.instance.eventHandler != default(object))
			{
				global::evtedor.battle.State.instance.eventHandler.ObjectShotAt(this.turret.id, new global::evtedor.battle.Vec2f(((double) (hitPos.x / 8.0) ), ((double) (hitPos.y / 8.0) )), 0);
			}
			
			int damageRangeSq = def.damageRangeSq;
			// A one-element array lets the raycast callback add to a total that this method reads
			// after raycast returns.
			int[] totalAppliedDamage = new int[]{0};
			// The raycast runs from the turret to the beam end with width def.damageRange, and the
			// callback tests each candidate unit precisely.
			global::evtedor.battle.State.instance.attackers.raycast(this.turret.posX, this.turret.posY, hitPos.x, hitPos.y, def.damageRange, new global::evtedor.battle.entities.objects.LaserGunShootProcessorBase_doShoot_18__Fun(totalAppliedDamage, hitPos, damageRangeSq, damage, this));
			this.turret.shotDone(totalAppliedDamage[0]);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 794059348:
					{
						return new global::haxe.lang.Closure(this, "doShoot", 794059348);
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Raycast callback that finds the point on the beam segment closest to a unit and damages the
	/// unit if that point is within range.
	/// </summary>
	public class LaserGunShootProcessorBase_doShoot_18__Fun : haxe.lang.Function
	{
		public LaserGunShootProcessorBase_doShoot_18__Fun(int[] totalAppliedDamage, global::evtedor.battle.Vec2 hitPos, int damageRangeSq, int damage, global::evtedor.battle.entities.objects.LaserGunShootProcessorBase _gthis) : base(1, 0)
		{
			this.totalAppliedDamage = totalAppliedDamage;
			this.hitPos = hitPos;
			this.damageRangeSq = damageRangeSq;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public int[] totalAppliedDamage;
		
		public global::evtedor.battle.Vec2 hitPos;
		
		public int damageRangeSq;
		
		public int damage;
		
		public global::evtedor.battle.entities.objects.LaserGunShootProcessorBase _gthis;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((global::evtedor.battle.entities.Unit) (__fn_dyn1))) );
			// The segment runs from hitPos to the turret's current position p2; u is the vector
			// from hitPos to p2.
			global::evtedor.battle.Vec2 p2 = new global::evtedor.battle.Vec2(this._gthis.turret.posX, this._gthis.turret.posY);
			int ux = p2.x - this.hitPos.x;
			int uy = p2.y - this.hitPos.y;
			// dot is the projection of the unit's offset from hitPos onto u; at or below zero the
			// unit lies beyond the beam's end, so hitPos is the closest point.
			int dot = ux * (unit.posX - this.hitPos.x) + uy * (unit.posY - this.hitPos.y);
			global::evtedor.battle.Vec2 closestPoint = default(global::evtedor.battle.Vec2);
			if (dot <= 0)
			{
				closestPoint = this.hitPos;
			}
			 else
			{
				// len is |u| squared; if dot >= len the turret end is closest, else the point is
				// hitPos + u * dot / len, worked out in integers: with u = (100, 0), len 10000 and
				// dot 2500, x = (hitPos.x * 7500 + p2.x * 2500) / 10000.
				int len = ux * ux + uy * uy;
				closestPoint = len <= dot ? p2 : new global::evtedor.battle.Vec2((this.hitPos.x * (len - dot) + p2.x * dot) / len, (this.hitPos.y * (len - dot) + p2.y * dot) / len);
			}
			
			int rx = closestPoint.x - unit.posX;
			int ry = closestPoint.y - unit.posY;
			// The test is inclusive: a unit exactly sqrt(damageRangeSq) from the beam is still
			// hit.
			if (rx * rx + ry * ry <= this.damageRangeSq)
			{
				this.totalAppliedDamage[0] += unit.takeDamage(this.damage, 0, this._gthis.turret);
			}
			
			// Always returns false, whether or not the unit was damaged.
			return false;
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Turret that fires single bullets scattered around the target; it is the only turret here
	/// that keeps its after-hit processors.
	/// </summary>
	public class MachineGun : global::evtedor.battle.entities.objects.Turret
	{
		public MachineGun(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public MachineGun(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.entities.objects.MachineGun.__hx_ctor_evtedor_battle_entities_objects_MachineGun(this, def, desc, id);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_MachineGun(global::evtedor.battle.entities.objects.MachineGun __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id)
		{
			global::evtedor.battle.entities.objects.Turret.__hx_ctor_evtedor_battle_entities_objects_Turret(__hx_this, def, desc, id);
		}
		
		
		protected override global::evtedor.battle.entities.objects.ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors)
		{
			// Unlike FlameGun and LaserGun, the afterHitProcessors array is passed through to the
			// processor.
			return new global::evtedor.battle.entities.objects.MachineGunShootProcessorBase(this, afterHitProcessors);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 790242191:
					{
						return new global::haxe.lang.Closure(this, "createShootProcessor", 790242191);
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Shoot processor for MachineGun: it picks a random landing point near the target, finds one
	/// unit there and schedules the hit, with after-hit processing.
	/// </summary>
	public class MachineGunShootProcessorBase : global::evtedor.battle.entities.objects.TurretShootProcessorBase
	{
		public MachineGunShootProcessorBase(haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public MachineGunShootProcessorBase(global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors) : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.battle.entities.objects.MachineGunShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_MachineGunShootProcessorBase(this, turret, afterHitProcessors);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_MachineGunShootProcessorBase(global::evtedor.battle.entities.objects.MachineGunShootProcessorBase __hx_this, global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors)
		{
			global::evtedor.battle.entities.objects.TurretShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_TurretShootProcessorBase(__hx_this, turret, afterHitProcessors);
		}
		
		
		/// <summary>
		/// Control path: scatter radius from distance, two random draws for offset and angle, a
		/// query for the unit at the landing point, then either a scheduled hit or a reported miss.
		/// </summary>
		public override void doShoot(int damage)
		{
			global::evtedor.battle.entities.objects.MachineGunShootProcessorBase _gthis = this;
			global::evtedor.battle.MapObjectDef def = this.turret.def;
			global::evtedor.battle.entities.IBattleMember target = this.turret.target;
			int dx = this.turret.posX - ((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) );
			int dy = this.turret.posY - ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) );
			int dist = ((int) (global::System.Math.Sqrt(((double) (dx * dx + dy * dy) ))) );
			// Scatter grows in step with distance: spread 40, dist 150 and rangeMax 300 give 40 *
			// 150 / 300 = 20.
			int spread = def.spread * dist / def.rangeMax;
			// Steps the shared State.instance.random with the multiply, add, mask and modulo
			// shown; the result always lies in 0..233279, and every shot advances it twice, so
			// outcomes depend on the order shots are taken.
			global::evtedor.battle.State.instance.random = (global::evtedor.battle.State.instance.random * 9301 + 49297 & 134217727) % 233280;
			// random * 4096 / 233280 lies in 0..4095, its square root in 0 to about 64, so
			// bulletDist lies from 0 up to about spread; with random 58320, sqrt(1024) = 32 gives
			// half of spread.
			int bulletDist = ((int) (global::System.Math.Sqrt(((double) (((global::evtedor.battle.State.instance.random * 4096 / 233280))) )) * spread / 64.0) );
			global::evtedor.battle.State.instance.random = (global::evtedor.battle.State.instance.random * 9301 + 49297 & 134217727) % 233280;
			// The second draw becomes a whole-degree angle in 0..359.
			int angle = (global::evtedor.battle.State.instance.random * 360 / 233280);
			int si = angle;
			// Folds the angle into 0..359; sinTable is read only for 0..180, and angles above 180
			// use 360 - angle with the sign flipped.
			si = (si % 360 + 360) % 360;
			int sa = 0;
			if (si > 180)
			{
				si = 360 - si;
				sa = - global::evtedor.battle.MathUtils.sinTable[si];
			}
			 else
			{
				sa = global::evtedor.battle.MathUtils.sinTable[si];
			}
			
			// The same lookup at angle + 90 gives the second component of the offset direction.
			int ni = angle + 90;
			ni = (ni % 360 + 360) % 360;
			int na = 0;
			if (ni > 180)
			{
				ni = 360 - ni;
				na = - global::evtedor.battle.MathUtils.sinTable[ni];
			}
			 else
			{
				na = global::evtedor.battle.MathUtils.sinTable[ni];
			}
			
			int hitPosY = 0;
			// The offset products are divided by 1048576 (2^20) to bring them back to map units
			// before they are added to the target's position.
			int hitPosX = ((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) ) + bulletDist * sa / 1048576;
			hitPosY = ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) ) + bulletDist * na / 1048576;
			int range = def.damageRangeSq;
			// One-element array through which the query callback hands back the unit it matched;
			// it stays null if none was.
			global::evtedor.battle.entities.Unit[] unitHit = new global::evtedor.battle.entities.Unit[]{default(global::evtedor.battle.entities.Unit)};
			global::evtedor.battle.State.instance.attackers.query(hitPosX, hitPosY, range, new global::evtedor.battle.entities.objects.MachineGunShootProcessorBase_doShoot_24__Fun(unitHit, hitPosY, hitPosX, range), default(global::haxe.lang.Function));
			global::evtedor.battle.entities.objects.Turret _this = this.turret;
			int g = _this.def.projectileSpeed;
			int dx1 = _this.posX - hitPosX;
			int dy1 = _this.posY - hitPosY;
			// Travel time is measured to the landing point, not to the target, using the same
			// distance * 1000 / projectileSpeed formula.
			int timeToHit = ((int) (global::System.Math.Sqrt(((double) (dx1 * dx1 + dy1 * dy1) ))) ) * 1000 / g;
			// A matched unit gets a scheduled hit; with no match only ObjectShotAt is reported,
			// with the landing point and delay, and this branch deals no damage and does not call
			// shotDone.
			if (unitHit[0] != default(object))
			{
				if (global::evtedor.battle.State.instance.eventHandler != default(object))
				{
					global::evtedor.battle.State.instance.eventHandler.ObjectShotOn(this.turret.id, unitHit[0].id, timeToHit);
				}
				
				global::evtedor.battle.State.instance.scheduler.addTimeout(global::evtedor.battle.State.instance.time + timeToHit, new global::evtedor.battle.entities.objects.MachineGunShootProcessorBase_doShoot_37__Fun(unitHit, target, damage, _gthis));
			}
			 else if (global::evtedor.battle.State.instance.eventHandler != default(object))
			{
				global::evtedor.battle.State.instance.eventHandler.ObjectShotAt(this.turret.id, new global::evtedor.battle.Vec2f(((double) (hitPosX / 8.0) ), ((double) (hitPosY / 8.0) )), timeToHit);
			}
			
		}
		
		
		/// <summary>
		/// Overridable step that deals the bullet's damage to the matched unit and returns what
		/// takeDamage reports as applied.
		/// </summary>
		public virtual int registerHit(global::evtedor.battle.entities.objects.Turret turret, global::evtedor.battle.entities.Unit unit, int damage)
		{
			return ((int) (unit.takeDamage(damage, 0, turret)) );
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 399718320:
					{
						return new global::haxe.lang.Closure(this, "registerHit", 399718320);
					}
				
				
				case 794059348:
					{
						return new global::haxe.lang.Closure(this, "doShoot", 794059348);
					}
				
				
				default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				
			}
		}
		
		
		/// <summary>
		/// registerHit is invoked directly with its three arguments converted; doShoot goes through
		/// Runtime.slowCallField.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 399718320:
					{
						return this.registerHit(((global::evtedor.battle.entities.objects.Turret) (dynargs[0]) ), ((global::evtedor.battle.entities.Unit) (dynargs[1]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
					}
				
				
				case 794059348:
					{
						return ((object) (global::haxe.lang.Runtime.slowCallField(this, field, dynargs)) );
					}
				
				
				default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
				
			}
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Query callback that records a unit whose squared distance from the landing point is at most
	/// damageRangeSq.
	/// </summary>
	public class MachineGunShootProcessorBase_doShoot_24__Fun : haxe.lang.Function
	{
		public MachineGunShootProcessorBase_doShoot_24__Fun(global::evtedor.battle.entities.Unit[] unitHit, int hitPos_y, int hitPos_x, int damageRangeSq) : base(1, 1)
		{
			this.unitHit = unitHit;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damageRangeSq = damageRangeSq;
		}
		
		
		public global::evtedor.battle.entities.Unit[] unitHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((global::evtedor.battle.entities.Unit) (__fn_dyn1))) );
			int dx = this.hitPos_x - unit.posX;
			int dy = this.hitPos_y - unit.posY;
			// On a match the unit is stored and -1.0 is returned; otherwise damageRangeSq is
			// returned, so query can tell the two apart by the value.
			if (dx * dx + dy * dy <= this.damageRangeSq)
			{
				this.unitHit[0] = unit;
				return - 1.0;
			}
			
			return ((double) (this.damageRangeSq) );
		}
		
	}
}
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// Timeout callback that lands a machine gun bullet, runs the after-hit processors and reports
	/// the total to the turret.
	/// </summary>
	public class MachineGunShootProcessorBase_doShoot_37__Fun : haxe.lang.Function
	{
		public MachineGunShootProcessorBase_doShoot_37__Fun(global::evtedor.battle.entities.Unit[] unitHit, global::evtedor.battle.entities.IBattleMember target, int damage, global::evtedor.battle.entities.objects.MachineGunShootProcessorBase _gthis) : base(0, 0)
		{
			this.unitHit = unitHit;
			this.target = target;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public global::evtedor.battle.entities.Unit[] unitHit;
		
		public global::evtedor.battle.entities.IBattleMember target;
		
		public int damage;
		
		public global::evtedor.battle.entities.objects.MachineGunShootProcessorBase _gthis;
		
		public override object __hx_invoke0_o()
		{
			// Damage goes to the unit matched at firing time, which may not be the turret's
			// target.
			int applied = ((int) (this._gthis.registerHit(this._gthis.turret, this.unitHit[0], this.damage)) );
			// afterHitDamaged is replaced with a new array holding only the unit just hit, so what
			// the processors see starts fresh for every bullet.
			this._gthis.afterHitDamaged = new global::haxe.root.Array<object>(new object[]{});
			this._gthis.afterHitDamaged.push(this.unitHit[0]);
			// Each processor gets the turret, the base damage, the original target and the damaged
			// list; its return value is added to applied.
			if (this._gthis.afterHitProcessors != default(global::haxe.root.Array))
			{
				{
					int _g = 0;
					int _g1 = this._gthis.afterHitProcessors.length;
					while (_g < _g1)
					{
						applied += ((global::evtedor.battle.entities.objects.afterHitProcessors.AfterHitProcessor) (this._gthis.afterHitProcessors.__get(_g++)) ).processHit(this._gthis.turret, this.damage, this.target, this._gthis.afterHitDamaged);
					}
					
				}
				
			}
			
			// shotDone receives the direct damage plus what every after-hit processor reported.
			this._gthis.turret.shotDone(applied);
			return default(object);
		}
		
	}
}
