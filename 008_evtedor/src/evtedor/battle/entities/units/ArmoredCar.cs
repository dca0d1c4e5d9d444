/*
 * Defines a unit that drops waves of extra units on a timer, can heal units of its own side, and
 * fires shots whose effects land later through scheduled callbacks. The spawn cycle runs
 * spawnedUnitsDeployed, then prepareSpawnUnits (polling until ready), enterSpawn, spawnExtraUnits
 * with its self-rescheduling drop routine, and finally exitSpawn; the drop routine re-arms
 * prepareSpawnUnits while waves remain. All timing goes through the State.instance clock and
 * scheduler, and spawnedUnitsDeathsCounter gates each wave on deaths of earlier spawned units.
 * Targeting and shooting choose between a heal shot at a damaged ally and an area-damage shot with
 * random spread.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
	
	public class ArmoredCar : Unit {
		
		/// <summary>
		/// Passes EmptyObject.EMPTY to the base and does nothing else, so every field keeps its
		/// default value.
		/// </summary>
		public ArmoredCar(EmptyObject empty):base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Builds the unit by passing EMPTY to the base constructor and then running the static
		/// initialiser, which forwards every argument to the Unit initialiser.
		/// </summary>
		public ArmoredCar(evtedor.battle.UnitDef def, int posX, int posY, evtedor.battle.Squad squad, int id, evtedor.battle.UnitStats stats, int savedHealth, evtedor.battle.entities.Unit ownerUnit):base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.units.ArmoredCar.__hx_ctor_evtedor_battle_entities_units_ArmoredCar(this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		/// <summary>
		/// Adds no setup of its own, so nextSpawnTime and spawnedUnitsDeathsCounter stay 0 until
		/// spawnedUnitsDeployed runs.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_entities_units_ArmoredCar(global::evtedor.battle.entities.units.ArmoredCar __hx_this, evtedor.battle.UnitDef def, int posX, int posY, evtedor.battle.Squad squad, int id, evtedor.battle.UnitStats stats, int savedHealth, evtedor.battle.entities.Unit ownerUnit) {
			global::evtedor.battle.entities.Unit.__hx_ctor_evtedor_battle_entities_Unit(__hx_this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		
		/// <summary>
		/// Battle time at which the next prepareSpawnUnits call is scheduled; set in
		/// spawnedUnitsDeployed and again when a wave finishes with waves left.
		/// </summary>
		public int nextSpawnTime;
		
		/// <summary>
		/// Deaths of spawned units still needed before another wave may start; readySpawnUnits
		/// requires it to be at or below 0. Example: with spawnDeathsCount 3 it is 3 after
		/// deployment, so three extra-unit deaths open the first wave, and that wave raises it back
		/// to 3.
		/// </summary>
		public int spawnedUnitsDeathsCounter;
		
		/// <summary>
		/// Starts the spawn cycle: after the base hook it resets the death gate and schedules the
		/// first prepareSpawnUnits call stats.spawnCountDown after now. Example: time 5000 and
		/// spawnCountDown 8000 give nextSpawnTime 13000.
		/// </summary>
		public override void spawnedUnitsDeployed() {
			base.spawnedUnitsDeployed();
			this.spawnedUnitsDeathsCounter = this.stats.spawnDeathsCount;
			this.nextSpawnTime = global::evtedor.battle.State.instance.time + this.stats.spawnCountDown;
			global::evtedor.battle.State.instance.scheduler.addTimeout(this.nextSpawnTime, new haxe.lang.Closure(this, "prepareSpawnUnits", 1440229787));
		}
		
		
		/// <summary>
		/// Clears the current state, target, sub-goal and target position before switching to
		/// SPAWN_UNITS; orderTargetPos then ignores move orders until the unit retreats or leaves
		/// this state.
		/// </summary>
		public virtual void enterSpawn() {
			this.exitState();
			this.cancelTarget();
			this.cancelSubGoal();
			this.cancelTargetPos();
			this.state = global::evtedor.battle.entities.UnitState.SPAWN_UNITS;
			// The event handler is optional; the state change happens with or without it.
			if (( global::evtedor.battle.State.instance.eventHandler != null )) {
				global::evtedor.battle.State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.SpawnUnits);
			}
			
		}
		
		
		/// <summary>
		/// Ends a spawn phase. A retreating unit keeps its state; any other unit goes IDLE. The
		/// armor penalty is removed in every case, which balances the addPenalty at the start of
		/// spawnExtraUnits.
		/// </summary>
		public virtual void exitSpawn() {
			if (( ! (this.retreating) )) {
				this.state = global::evtedor.battle.entities.UnitState.IDLE;
				// The unit is handed to the squad's flare only if that flare's fxId differs from
				// reachedFlareId, so a unit that already reached the current flare is not added
				// again.
				if ((( this.squad.flare != null ) && ( this.squad.flare.fxId != this.reachedFlareId ) )) {
					this.squad.flare.addUnit(this);
				}
				
			}
			
			this.armor.removePenalty(this.stats.def.unitsSpawnStats.armorReduction);
			if (( global::evtedor.battle.State.instance.eventHandler != null )) {
				global::evtedor.battle.State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.SpawnUnits);
			}
			
		}
		
		
		/// <summary>
		/// Spawning is allowed only while alive, not retreating and under the wave limit;
		/// spawnCount counts started waves, so with spawnTotalCount 2 a third wave is refused.
		/// </summary>
		public virtual bool canSpawnUnits() {
			if (((this.health > 0) && ( ! (this.retreating) ))) {
				return (this.spawnCount < this.stats.spawnTotalCount);
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Readiness is separate from permission: the stun must have ended by the current time and
		/// the death gate must be at or below 0.
		/// </summary>
		public virtual bool readySpawnUnits() {
			return ((this.stun.endTime <= global::evtedor.battle.State.instance.time) && (this.spawnedUnitsDeathsCounter <= 0));
		}
		
		
		/// <summary>
		/// Scheduled entry point for each wave. A refused unit stops the cycle and nothing is
		/// rescheduled; an allowed but unready unit polls again 100 time units later; a ready unit
		/// enters SPAWN_UNITS and calls spawnExtraUnits after unitsSpawnStats.preapreTime.
		/// </summary>
		public virtual void prepareSpawnUnits() {
			if (( ! (this.canSpawnUnits()) )) {
				return;
			}
			
			if (( ! (this.readySpawnUnits()) )) {
				global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + 100 ), new haxe.lang.Closure(this, "prepareSpawnUnits", 1440229787));
				return;
			}
			
			this.enterSpawn();
			global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + this.stats.def.unitsSpawnStats.preapreTime ), new haxe.lang.Closure(this, "spawnExtraUnits", 498323162));
		}
		
		
		/// <summary>
		/// Starts a wave. The armor penalty is applied before the permission check, so the early
		/// exitSpawn path still has a penalty to remove. The routine then counts the wave and
		/// starts dropping units from index 0 of the spawned-unit id list.
		/// </summary>
		public virtual void spawnExtraUnits() {
			global::evtedor.battle.entities.units.ArmoredCar _gthis = this;
			this.armor.addPenalty(this.stats.def.unitsSpawnStats.armorReduction);
			if (( ! (this.canSpawnUnits()) )) {
				this.exitSpawn();
				return;
			}
			
			global::haxe.root.Array spawnUnits = this.getSpawnedUnitsId();
			// The drop routine is stored in a one-element array that the routine itself captures,
			// so its delayed continuations can call it again with a later index.
			global::haxe.lang.Function[] spawn = new global::haxe.lang.Function[1];
			spawn[0] = ((global::haxe.lang.Function) (new global::evtedor.battle.entities.units.ArmoredCar_spawnExtraUnits_78__Fun(spawnUnits, spawn, _gthis)) );
			global::haxe.lang.Function spawn1 = spawn[0];
			// The death gate and spawnCount are raised and the squad is notified before any unit
			// is dropped, so a stun or death during the wave does not undo them.
			this.spawnedUnitsDeathsCounter += this.stats.spawnDeathsCount;
			this.spawnCount++;
			this.squad.extraUnitsSpawned();
			// Index 0 is passed as a double, with Runtime.undefined as the dynamic argument, and
			// the routine reads it as a plain number.
			spawn1.__hx_invoke1_o(((double) (0) ), global::haxe.lang.Runtime.undefined);
		}
		
		
		/// <summary>
		/// Turns an offset given relative to the unit's heading into world coordinates. The x
		/// component runs along moveDirection and the y component along the perpendicular (dirY,
		/// -dirX); the sum is added to posX/posY and truncated to int. Example: position (100, 50),
		/// moveDirection (1, 0) and offset (10, 5) give (110, 45). The result is an absolute
		/// position, not an offset.
		/// </summary>
		public virtual evtedor.battle.Vec2 calcLocalPositionOffset(evtedor.battle.Vec2 localOffset) {
			evtedor.battle.Vec2f moveDir = this.moveDirection;
			double dirX = global::haxe.lang.Runtime.toDouble(moveDir.x);
			double dirY = global::haxe.lang.Runtime.toDouble(moveDir.y);
			double perpendX = dirY;
			double perpendY = ( - (dirX) );
			int t = localOffset.x;
			dirX *= t;
			dirY *= t;
			int t1 = localOffset.y;
			perpendX *= t1;
			perpendY *= t1;
			return new global::evtedor.battle.Vec2(((int) ((((( this.posX + dirX )) + perpendX )) )), ((int) ((((( this.posY + dirY )) + perpendY )) )));
		}
		
		
		/// <summary>
		/// Drops one extra unit of the given id at the heading-relative spot. Its stats come from
		/// the squad's spawnedUnits map and its definition from those stats, and the coordinates
		/// handed to dropExtraUnit are already absolute.
		/// </summary>
		public virtual evtedor.battle.entities.Unit spawnExtraUnit(string spawnUnitId, evtedor.battle.Vec2 spawnCoordsOffset) {
			global::evtedor.battle.UnitStats unitStats = ((global::evtedor.battle.UnitStats) (((global::haxe.ds.StringMap) (((object) (this.squad.squadStats.spawnedUnits) )) ).@get(spawnUnitId)) );
			global::evtedor.battle.Vec2 localPositionOffset = this.calcLocalPositionOffset(spawnCoordsOffset);
			return this.squad.dropExtraUnit(this, localPositionOffset.x, localPositionOffset.y, unitStats.def, unitStats);
		}
		
		
		/// <summary>
		/// While the unit is in SPAWN_UNITS, move orders are dropped unless it is retreating.
		/// </summary>
		public override void orderTargetPos(int x, int y, int range) {
			if ((this.retreating || ( this.state != global::evtedor.battle.entities.UnitState.SPAWN_UNITS ))) {
				base.orderTargetPos(x, y, range);
			}
			
		}
		
		
		/// <summary>
		/// forceTarget is cleared after the base runs, so entering an attack always ends a
		/// forced-target order.
		/// </summary>
		public override void enterAttack() {
			base.enterAttack();
			this.forceTarget = false;
		}
		
		
		/// <summary>
		/// Looks for a heal target in the attackers collection within aggroRangeSq, using the
		/// best-match rule in the callback. A non-healer finds nothing there and falls back to the
		/// base target choice.
		/// </summary>
		public override IBattleMember refreshTarget() {
			global::evtedor.battle.entities.units.ArmoredCar _gthis = this;
			global::evtedor.battle.UnitDef def = this.def;
			int x = this.posX;
			int y = this.posY;
			// One-element arrays carry the best match, the health bar and the shrinking radius
			// into the callback, and let this method read the callback's updates after the query.
			global::evtedor.battle.entities.Unit[] bestMatch = new global::evtedor.battle.entities.Unit[1];
			int[] searchHealth = new int[]{ -1 };
			int[] searchRangeSq = new int[]{ def.aggroRangeSq };
			int attackRangeSq = def.rangeMaxSq;
			global::evtedor.battle.State.instance.attackers.query(x, y, searchRangeSq[0], ((global::haxe.lang.Function) (new global::evtedor.battle.entities.units.ArmoredCar_refreshTarget_147__Fun(searchRangeSq, searchHealth, y, x, _gthis, bestMatch, attackRangeSq)) ), null);
			global::evtedor.battle.entities.Unit entity = bestMatch[0];
			if ((entity != null)) {
				return entity;
			}
			
			return base.refreshTarget();
		}
		
		
		/// <summary>
		/// Runs the same heal-target search as refreshTarget, but first pushes nextScan forward by
		/// def.targetUpdatePeriod, and falls back to base.selectAttackerTarget when no damaged ally
		/// qualifies.
		/// </summary>
		public override IBattleMember selectAttackerTarget() {
			global::evtedor.battle.entities.units.ArmoredCar _gthis = this;
			this.nextScan = ( global::evtedor.battle.State.instance.time + this.def.targetUpdatePeriod );
			global::evtedor.battle.UnitDef def = this.def;
			int x = this.posX;
			int y = this.posY;
			global::evtedor.battle.entities.Unit[] bestMatch = new global::evtedor.battle.entities.Unit[1];
			int[] searchHealth = new int[]{ -1 };
			int[] searchRangeSq = new int[]{ def.aggroRangeSq };
			int attackRangeSq = def.rangeMaxSq;
			global::evtedor.battle.State.instance.attackers.query(x, y, searchRangeSq[0], ((global::haxe.lang.Function) (new global::evtedor.battle.entities.units.ArmoredCar_selectAttackerTarget_153__Fun(searchRangeSq, searchHealth, y, x, _gthis, bestMatch, attackRangeSq)) ), null);
			global::evtedor.battle.entities.Unit entity = bestMatch[0];
			if ((entity != null)) {
				return entity;
			}
			
			return base.selectAttackerTarget();
		}
		
		
		/// <summary>
		/// Each death of a spawned unit lowers the death gate by one. Extra deaths push it below 0,
		/// and the next wave adds spawnDeathsCount on top, so surplus deaths count toward later
		/// waves. Example: gate 3 and five deaths give -2 (ready); the next wave raises it to 1.
		/// </summary>
		public override void onExtraUnitDeath() {
			this.spawnedUnitsDeathsCounter--;
		}
		
		
		/// <summary>
		/// After the base death handling, drops every unit listed in the level's
		/// ondeathSpawnedUnitsDef for the squad's current unitsLevel, el.unitCount copies of each,
		/// all at the car's own position. Definitions come from the global defs.units map and stats
		/// from the squad's spawnedUnits map, both keyed by unitId.
		/// </summary>
		public override void onDeath() {
			base.onDeath();
			int _g = 0;
			global::haxe.root.Array _g1 = ((global::evtedor.battle.UnitLevelDef) (((global::haxe.ds.IntMap) (((object) (this.squad.unitsDef.levels) )) ).@get(this.squad.unitsLevel)) ).spawnedUnitsDef.ondeathSpawnedUnitsDef;
			while ((_g < _g1.length)) {
				global::evtedor.battle.SpawnedUnitDef el = ((global::evtedor.battle.SpawnedUnitDef) (_g1.__get(_g)) );
				_g++;
				global::evtedor.battle.UnitDef spawnedUnitDef = ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.units) )) ).@get(el.unitId)) );
				global::evtedor.battle.UnitStats spawnedUnitStats = ((global::evtedor.battle.UnitStats) (((global::haxe.ds.StringMap) (((object) (this.squad.squadStats.spawnedUnits) )) ).@get(el.unitId)) );
				int i = 0;
				int _g2 = el.unitCount;
				while ((i < _g2)) {
					i++;
					this.squad.dropExtraUnit(this, this.posX, this.posY, spawnedUnitDef, spawnedUnitStats);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// A target on the car's own side is a healing candidate. Only a healer may target it, and
		/// only if the target is active, not retreating, not the car itself and below full health,
		/// the car's squad extId is not negative, and the target is under its healConditions
		/// threshold. Null and enemy targets go to the base rule.
		/// </summary>
		public override bool canAttackUnit(evtedor.battle.entities.Unit target) {
			if ((target != null)) {
				if ((target.get_defender() == this.get_defender())) {
					if ( ! (this.isHealer()) ) {
						return false;
					}
					
					if ((( ( target.state == global::evtedor.battle.entities.UnitState.INACTIVE ) || ( target.state == global::evtedor.battle.entities.UnitState.RETREATED ) ) || target.retreating)) {
						return false;
					}
					
					if ((((( target == this ) || ( target.health >= target.stats.health ) )) || ( this.squad.extId < 0 ))) {
						return false;
					}
					
					global::haxe.ds.StringMap _this = this.def.healConditions;
					string key = target.def.defId;
					// A defId with no entry gets threshold 1. Example: with threshold 0.5, a
					// target whose getRelativeHealth is 0.6 is refused and one at 0.4 is accepted.
					object targetConditionHealth = ( (_this.exists(key)) ? (_this.get(key)) : (( (object) (1) )) );
					if ((target.getRelativeHealth() >= global::haxe.lang.Runtime.toDouble(targetConditionHealth))) {
						return false;
					}
					
					return true;
				}
				
			}
			
			return base.canAttackUnit(target);
		}
		
		
		/// <summary>
		/// A target on the car's own side gets a heal shot aimed exactly at its position; any other
		/// target gets a damage shot that lands at a random point within def.spread of it. Both
		/// kinds compute a flight time, report the shot to the optional event handler and schedule
		/// their effect for the impact time.
		/// </summary>
		public override void shoot() {
			if ((( this.target != null ) && ( this.target.get_defender() == this.get_defender() ))) {
				global::evtedor.battle.entities.Unit emmitUnit = this;
				object shotTarget = this.target;
				int hitPos_x = ((int) (global::haxe.lang.Runtime.getField_f(shotTarget, "posX", 1247577156, true)) );
				int hitPos_y = ((int) (global::haxe.lang.Runtime.getField_f(shotTarget, "posY", 1247577157, true)) );
				int projectileSpeed = emmitUnit.def.projectileSpeed;
				int dx = ( emmitUnit.posX - hitPos_x );
				int dy = ( emmitUnit.posY - hitPos_y );
				// Flight time is the truncated distance times 1000, divided by projectileSpeed.
				// Example: dx 30, dy 40 and speed 250 give 50 * 1000 / 250 = 200.
				int flightTime = ( ( ((int) (global::System.Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) ) * 1000 ) / projectileSpeed );
				if (( global::evtedor.battle.State.instance.eventHandler != null )) {
					global::evtedor.battle.State.instance.eventHandler.UnitShotAt(emmitUnit.id, new global::evtedor.battle.Vec2f(((object) (( hitPos_x / 8.0 )) ), ((object) (( hitPos_y / 8.0 )) )), flightTime);
				}
				
				int heal = emmitUnit.stats.heal;
				// Each shot gets a fresh list of healed units, so the later heal removal touches
				// only the units this shot healed.
				global::haxe.root.Array affected = new global::haxe.root.Array(new object[0]);
				global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + flightTime ), new global::evtedor.battle.entities.units.ArmoredCar_shoot_186__Fun(hitPos_y, hitPos_x, heal, emmitUnit, affected));
			}
			else {
				global::evtedor.battle.entities.Unit emmitUnit1 = this;
				object shotTarget1 = this.target;
				global::evtedor.battle.UnitDef def = emmitUnit1.def;
				int spread = def.spread;
				// Advances the shared random state with a multiply, an add, a 27-bit mask and a
				// modulo, keeping it in 0..233279; the mask keeps the value non-negative even if
				// the multiply wraps. Every damage shot advances it twice, so the order of shots
				// changes later random results.
				global::evtedor.battle.State.instance.random = ( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 );
				// The spread distance is sqrt(random * 4096 / 233280) * spread / 64. The
				// square-root term lies in 0..63.99, so the distance stays below spread, and
				// taking the root spreads hits over the disc area instead of crowding the centre.
				// Example: random 116640 and spread 128 give sqrt(2048) ≈ 45.25, times 2, giving
				// 90.
				int spreadDist = ((int) (( ( global::System.Math.Sqrt(((double) (( ( global::evtedor.battle.State.instance.random * 4096 ) / 233280 )) )) * spread ) / 64.0 )) );
				global::evtedor.battle.State.instance.random = ( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 );
				// The angle is a whole degree in 0..359.
				int angle = ( ( global::evtedor.battle.State.instance.random * 360 ) / 233280 );
				// The sine table is read only for 0..180 degrees; an angle above 180 uses sin(360
				// - a), negated. The cosine is the sine of angle + 90. Example: angle 270 reads
				// index 90 and negates it, and its cosine reads index 0.
				int sinAngle = angle;
				sinAngle = ( ( ( sinAngle % 360 ) + 360 ) % 360 );
				int offsetSin = 0;
				if (( sinAngle > 180 )) {
					sinAngle = ( 360 - sinAngle );
					offsetSin = ( - (MathUtils.sinTable[sinAngle]) );
				}
				else {
					offsetSin = MathUtils.sinTable[sinAngle];
				}
				
				int cosAngle = ( angle + 90 );
				cosAngle = ( ( ( cosAngle % 360 ) + 360 ) % 360 );
				int offsetCos = 0;
				if (( cosAngle > 180 )) {
					cosAngle = ( 360 - cosAngle );
					offsetCos = ( - (MathUtils.sinTable[cosAngle]) );
				}
				else {
					offsetCos = MathUtils.sinTable[cosAngle];
				}
				
				// The x offset uses the sine and the y offset the cosine; each product with
				// spreadDist is divided by 1048576 before it is added to the target's position.
				int hitPos_x1 = ( ((int) (global::haxe.lang.Runtime.getField_f(shotTarget1, "posX", 1247577156, true)) ) + ( ( spreadDist * offsetSin ) / 1048576 ) );
				int hitPos_y1 = ( ((int) (global::haxe.lang.Runtime.getField_f(shotTarget1, "posY", 1247577157, true)) ) + ( ( spreadDist * offsetCos ) / 1048576 ) );
				int projectileSpeed1 = emmitUnit1.def.projectileSpeed;
				int dx1 = ( emmitUnit1.posX - hitPos_x1 );
				int dy1 = ( emmitUnit1.posY - hitPos_y1 );
				int flightTime1 = ( ( ((int) (global::System.Math.Sqrt(((double) (( ( dx1 * dx1 ) + ( dy1 * dy1 ) )) ))) ) * 1000 ) / projectileSpeed1 );
				if (( global::evtedor.battle.State.instance.eventHandler != null )) {
					global::evtedor.battle.State.instance.eventHandler.UnitShotAt(emmitUnit1.id, new global::evtedor.battle.Vec2f(((object) (( hitPos_x1 / 8.0 )) ), ((object) (( hitPos_y1 / 8.0 )) )), flightTime1);
				}
				
				// Damage is fixed when the shot is fired, not when it lands.
				int damage = emmitUnit1.getDamageInstance();
				global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + flightTime1 ), new global::evtedor.battle.entities.units.ArmoredCar_shoot_188__Fun(hitPos_y1, hitPos_x1, emmitUnit1, def, damage));
			}
			
		}
		
		
		/// <summary>
		/// Reflective setter for floats. Only the two spawn fields are handled here, matched by
		/// name hash, with the value truncated to int; every other field goes to the base.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
			switch (hash) {
				case 933406984:
				{
					this.spawnedUnitsDeathsCounter = ((int) (@value) );
					return @value;
				}
				
				
				case 1100444789:
				{
					this.nextSpawnTime = ((int) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Same as the float setter, but for boxed values, converting them with Runtime.toInt.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			switch (hash) {
				case 933406984:
				{
					this.spawnedUnitsDeathsCounter = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				case 1100444789:
				{
					this.nextSpawnTime = global::haxe.lang.Runtime.toInt(@value);
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reflective getter. A method name returns a new Closure bound to this car, the two spawn
		/// fields return their values, and anything else is resolved by the base.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 2082963935:
				{
					return new global::haxe.lang.Closure(this, "shoot", 2082963935);
				}
				
				
				case 1091347100:
				{
					return new global::haxe.lang.Closure(this, "canAttackUnit", 1091347100);
				}
				
				
				case 1834757525:
				{
					return new global::haxe.lang.Closure(this, "onDeath", 1834757525);
				}
				
				
				case 247994079:
				{
					return new global::haxe.lang.Closure(this, "onExtraUnitDeath", 247994079);
				}
				
				
				case 1950860162:
				{
					return new global::haxe.lang.Closure(this, "selectAttackerTarget", 1950860162);
				}
				
				
				case 86480780:
				{
					return new global::haxe.lang.Closure(this, "refreshTarget", 86480780);
				}
				
				
				case 926793472:
				{
					return new global::haxe.lang.Closure(this, "enterAttack", 926793472);
				}
				
				
				case 731297877:
				{
					return new global::haxe.lang.Closure(this, "orderTargetPos", 731297877);
				}
				
				
				case 310393721:
				{
					return new global::haxe.lang.Closure(this, "spawnExtraUnit", 310393721);
				}
				
				
				case 1391993938:
				{
					return new global::haxe.lang.Closure(this, "calcLocalPositionOffset", 1391993938);
				}
				
				
				case 498323162:
				{
					return new global::haxe.lang.Closure(this, "spawnExtraUnits", 498323162);
				}
				
				
				case 1440229787:
				{
					return new global::haxe.lang.Closure(this, "prepareSpawnUnits", 1440229787);
				}
				
				
				case 66511735:
				{
					return new global::haxe.lang.Closure(this, "readySpawnUnits", 66511735);
				}
				
				
				case 440136036:
				{
					return new global::haxe.lang.Closure(this, "canSpawnUnits", 440136036);
				}
				
				
				case 220957245:
				{
					return new global::haxe.lang.Closure(this, "exitSpawn", 220957245);
				}
				
				
				case 2100505091:
				{
					return new global::haxe.lang.Closure(this, "enterSpawn", 2100505091);
				}
				
				
				case 2025621275:
				{
					return new global::haxe.lang.Closure(this, "spawnedUnitsDeployed", 2025621275);
				}
				
				
				case 933406984:
				{
					return this.spawnedUnitsDeathsCounter;
				}
				
				
				case 1100444789:
				{
					return this.nextSpawnTime;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 933406984:
				{
					return ((double) (this.spawnedUnitsDeathsCounter) );
				}
				
				
				case 1100444789:
				{
					return ((double) (this.nextSpawnTime) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call dispatch. Spawn-cycle methods are called directly with arguments cast from
		/// dynargs, overrides of base methods go through Runtime.slowCallField, and void methods
		/// fall through to return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 1834757525:
				case 926793472:
				case 2025621275:
				case 1950860162:
				case 86480780:
				case 731297877:
				case 2082963935:
				case 1091347100:
				case 247994079:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 310393721:
				{
					return this.spawnExtraUnit(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::evtedor.battle.Vec2) (dynargs[1]) ));
				}
				
				
				case 1391993938:
				{
					return this.calcLocalPositionOffset(((global::evtedor.battle.Vec2) (dynargs[0]) ));
				}
				
				
				case 498323162:
				{
					this.spawnExtraUnits();
					break;
				}
				
				
				case 1440229787:
				{
					this.prepareSpawnUnits();
					break;
				}
				
				
				case 66511735:
				{
					return this.readySpawnUnits();
				}
				
				
				case 440136036:
				{
					return this.canSpawnUnits();
				}
				
				
				case 220957245:
				{
					this.exitSpawn();
					break;
				}
				
				
				case 2100505091:
				{
					this.enterSpawn();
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
		/// Adds the two own field names before the base adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("spawnedUnitsDeathsCounter");
			baseArr.push("nextSpawnTime");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
