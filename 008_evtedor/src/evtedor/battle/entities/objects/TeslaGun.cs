/*
 * Gives the tesla turret its own shoot processor, which hits the current target and then every
 * living attacker within damageRange of it in the same moment. The turret only overrides
 * createShootProcessor. TeslaGunShootProcessorBase.doShoot reads the target's position, hits it,
 * asks State.instance.attackers for nearby units through a callback object, and reports the summed
 * damage to the turret with shotDone. Each hit may also add a temporary effect lasting
 * stats.duration. The callback shares a one-element array with doShoot, so the damage from every
 * jump adds up to one total.
 */
namespace evtedor.battle.entities.objects {
	/// <summary>
	/// A turret whose discharge strikes its target at once and jumps to every attacker within
	/// damageRange of it, shocking each for the level's duration.
	/// </summary>
	public class TeslaGun : global::evtedor.battle.entities.objects.Turret {
		public TeslaGun(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TeslaGun(global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.objects.TeslaGun.__hx_ctor_evtedor_battle_entities_objects_TeslaGun(this, def, desc, id);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_TeslaGun(global::evtedor.battle.entities.objects.TeslaGun __hx_this, global::evtedor.battle.MapObjectDef def, global::evtedor.battle.ObjectState desc, int id) {
			global::evtedor.battle.entities.objects.Turret.__hx_ctor_evtedor_battle_entities_objects_Turret(__hx_this, def, desc, id);
		}
		
		
		/// <summary>
		/// Receives the same after-hit processors the base turret would use and passes them on
		/// unchanged.
		/// </summary>
		protected override global::evtedor.battle.entities.objects.ShootProcessor createShootProcessor(global::haxe.root.Array afterHitProcessors) {
			return new global::evtedor.battle.entities.objects.TeslaGunShootProcessorBase(this, afterHitProcessors);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 790242191:
						return new global::haxe.lang.Closure(this, "createShootProcessor", 790242191);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 790242191:
						return this.createShootProcessor(((global::haxe.root.Array) (dynargs[0])));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
	
	/// <summary>
	/// Replaces the single-target hit of TurretShootProcessorBase with a hit on the target plus a
	/// chain to nearby attackers.
	/// </summary>
	public class TeslaGunShootProcessorBase : global::evtedor.battle.entities.objects.TurretShootProcessorBase {
		public TeslaGunShootProcessorBase(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public TeslaGunShootProcessorBase(global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.objects.TeslaGunShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_TeslaGunShootProcessorBase(this, turret, afterHitProcessors);
		}
		
		
		protected static void __hx_ctor_evtedor_battle_entities_objects_TeslaGunShootProcessorBase(global::evtedor.battle.entities.objects.TeslaGunShootProcessorBase __hx_this, global::evtedor.battle.entities.objects.Turret turret, global::haxe.root.Array afterHitProcessors) {
			global::evtedor.battle.entities.objects.TurretShootProcessorBase.__hx_ctor_evtedor_battle_entities_objects_TurretShootProcessorBase(__hx_this, turret, afterHitProcessors);
		}
		
		
		/// <summary>
		/// The target takes the hit first, then the attackers around it in the order the query
		/// finds them.
		/// </summary>
		public override void doShoot(int damage) {
			global::evtedor.battle.entities.IBattleMember target = this.turret.target;
			int targetX = ((int) (global::haxe.lang.Runtime.getField_f(target, "posX", 1247577156, true)) );
			int targetY = ((int) (global::haxe.lang.Runtime.getField_f(target, "posY", 1247577157, true)) );
			if (( global::evtedor.battle.State.instance.eventHandler != null )) {
				// Reported with delay 0, as every hit below lands within this same call.
				global::evtedor.battle.State.instance.eventHandler.ObjectShotOn(this.turret.id, ((int) (global::haxe.lang.Runtime.getField_f(target, "id", 23515, true)) ), 0);
			}
			
			// Held in a one-element array so the callback can add to it. Example: if hit returns
			// 50 for the target and 30 and 50 for two neighbours, shotDone receives 130.
			int[] totalAppliedDamage = new int[]{this.hit(target, damage)};
			// The query gets the target's position and damageRangeSq; the callback still checks
			// each unit's exact distance itself.
			global::evtedor.battle.State.instance.attackers.query(targetX, targetY, this.turret.def.damageRangeSq, new global::evtedor.battle.entities.objects.TeslaGunShootProcessorBase_doShoot_27__Fun(target, targetX, targetY, damage, totalAppliedDamage, this), null);
			this.turret.shotDone(totalAppliedDamage[0]);
		}
		
		
		public virtual int hit(global::evtedor.battle.entities.IBattleMember member, int damage) {
			// Returns what takeDamage reports as applied, and that amount goes into the shot's
			// total.
			int applied = member.takeDamage(damage, 0, this.turret);
			// A duration of 0 or less deals damage without the effect.
			if (( this.turret.stats.duration > 0 )) {
				member.applyEffect(global::evtedor.battle.effects.Effect.Temporary(3, this.turret.stats.duration));
			}
			
			return applied;
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 794059348:
						return new global::haxe.lang.Closure(this, "doShoot", 794059348);
					case 5195347:
						return new global::haxe.lang.Closure(this, "hit", 5195347);
					default:
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
		}


		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 794059348:
						this.doShoot(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					case 5195347:
						return this.hit(((global::evtedor.battle.entities.IBattleMember) (dynargs[0])), global::haxe.lang.Runtime.toInt(dynargs[1]));
					default:
						return base.__hx_invokeField(field, hash, dynargs);
				}
				return null;
			}
		}
	}
	
	/// <summary>
	/// Passes the discharge on to each attacker near the target.
	/// </summary>
	public class TeslaGunShootProcessorBase_doShoot_27__Fun : global::haxe.lang.Function {
		public TeslaGunShootProcessorBase_doShoot_27__Fun(global::evtedor.battle.entities.IBattleMember target, int targetX, int targetY, int damage, int[] totalAppliedDamage, global::evtedor.battle.entities.objects.TeslaGunShootProcessorBase _gthis) : base(1, 1) {
			this.target = target;
			this.targetX = targetX;
			this.targetY = targetY;
			this.damage = damage;
			this.totalAppliedDamage = totalAppliedDamage;
			this._gthis = _gthis;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The unit is taken from whichever of the two argument slots is filled.
			global::evtedor.battle.entities.Unit unit = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
			int rangeSq = this._gthis.turret.def.damageRangeSq;
			// The target was already hit in doShoot, so it is skipped here; units at zero health
			// or below are skipped too.
			if (( ( ((object) (unit) ) != ((object) (this.target) ) ) && ( unit.health > 0 ) )) {
				int dx = ( unit.posX - this.targetX );
				int dy = ( unit.posY - this.targetY );
				// Squared distance from the target's position at the start of the shot, so no
				// square root is needed. Example: dx 3 and dy 4 give 25, which passes with
				// damageRangeSq 25.
				if (( ( ( dx * dx ) + ( dy * dy ) ) <= rangeSq )) {
					this.totalAppliedDamage[0] += this._gthis.hit(unit, this.damage);
				}
				
			}
			
			// Returns damageRangeSq for every unit, whether it was hit or not.
			return ((double) (rangeSq) );
		}
		
		
		public global::evtedor.battle.entities.IBattleMember target;
		
		public int targetX;
		
		public int targetY;
		
		public int damage;
		
		/// <summary>
		/// Shared with doShoot; slot 0 collects the applied damage of all hits.
		/// </summary>
		public int[] totalAppliedDamage;
		
		public global::evtedor.battle.entities.objects.TeslaGunShootProcessorBase _gthis;
		
	}
}
