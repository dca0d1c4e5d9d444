/*
 * Models one battle unit, attacker or defender, as a state machine that update advances each tick.
 * The unit picks a target and plans straight movement segments around map obstacles, reserving its
 * destination spot in State.instance.occupancy, then fires through its Shooter, whose hits land
 * later as scheduled timeouts. Incoming damage goes through takeDamage (armor, evasion, reflect,
 * berserk) into changeHealth, which drives militia spawns, resurrection, death explosions and
 * deactivation. Status effects are either reference counts (smoke, enrage, burn, heal) or lazily
 * created stacked trackers, and their changes are folded into shot speed, move speed, miss chance
 * and effect-state events. Shared state sits in the State.instance singleton, including battle
 * time and one linear congruential random seed that every chance roll advances, so the number and
 * order of rolls decide every later result.
 */
using System;
using evtedor.battle.components;

namespace evtedor.battle.entities{
	/// <summary>
	/// Implements the callback interfaces for Armor, Stun, Shooter and the effect system, so those
	/// components can be handed this unit (as the constructor does for Shooter and Stun) and call
	/// back into it.
	/// </summary>
	public class Unit : evtedor.battle.entities.Entity, global::haxe.lang.IHxObject, ArmorEffectHandler, evtedor.battle.components.ISmokable, evtedor.battle.components.Stunnable, evtedor.battle.effects.EffectReceiver, evtedor.battle.effects.EffectFactory, IBattleMember, IEntity, IUnique, IPlace, IStatOwner, ShotResultHandler, ShotHandler, Target{
		/// <summary>
		/// Dynamic metadata object, filled once by the static constructor.
		/// </summary>
		public static object __meta__;
		
		/// <summary>
		/// Builds __meta__ as nested haxe DynamicObject instances, one key each, whose innermost
		/// entry holds a single null value.
		/// </summary>
		static Unit(){
			object onDeathMeta = new global::haxe.lang.DynamicObject(new int[]{344600366}, new object[1], new int[0], new double[0]);
			object fieldsMeta = new global::haxe.lang.DynamicObject(new int[]{1834757525}, new object[]{onDeathMeta}, new int[0], new double[0]);
			global::evtedor.battle.entities.Unit.__meta__ = new global::haxe.lang.DynamicObject(new int[]{9342585}, new object[]{fieldsMeta}, new int[0], new double[0]);
		}
		
		/// <summary>
		/// Runs only the base EmptyObject path and sets none of this class's fields, so everything
		/// stays at its C# default until __hx_ctor_evtedor_battle_entities_Unit or dynamic setField
		/// fills it.
		/// </summary>
		public Unit(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		/// <summary>
		/// Delegates to the protected static initializer so a subclass can run the same setup from
		/// its own initializer.
		/// </summary>
		public Unit(evtedor.battle.UnitDef def, int posX, int posY, evtedor.battle.Squad squad, int id, evtedor.battle.UnitStats stats, int savedHealth, evtedor.battle.entities.Unit ownerUnit) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.entities.Unit.__hx_ctor_evtedor_battle_entities_Unit(this, def, posX, posY, squad, id, stats, savedHealth, ownerUnit);
		}
		
		/// <summary>
		/// Initializes a unit at a spawn point: defaults first, then the Entity base with the id,
		/// then def/squad/stats-driven components, health, ability copies, occupancy for defenders
		/// and finally the creation events; the events come last so the handler sees final health
		/// and position.
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_entities_Unit(evtedor.battle.entities.Unit __hx_this, evtedor.battle.UnitDef def, int posX, int posY, evtedor.battle.Squad squad, int id, evtedor.battle.UnitStats stats, int savedHealth, evtedor.battle.entities.Unit ownerUnit){
			{
				// Every per-unit field gets its starting value before the Entity base initializer
				// runs with the id.
				__hx_this.burnDotMap = new global::haxe.ds.IntMap();
				__hx_this.burnDot = 0;
				__hx_this.burnCount = 0;
				__hx_this.enrageCount = 0;
				__hx_this.smokeCount = 0;
				__hx_this.healCount = 0;
				// -1 marks that no target position has been recorded yet; updateTargetPos
				// overwrites both before updateApproachUnit compares against them.
				__hx_this.orgTargetY = -1;
				__hx_this.orgTargetX = -1;
				__hx_this.nextScan = 0;
				__hx_this.nextIdleTick = 0;
				__hx_this.deployed = false;
				__hx_this.defenderPos = null;
				__hx_this.freezeAppliers = new global::haxe.root.Array();
				__hx_this.stunable = true;
				__hx_this.attackFreezed = false;
				__hx_this.attackSlowed = false;
				__hx_this.attackIncreaseCount = 0;
				__hx_this.medkitArmorUpdateTime = 0;
				__hx_this.timeLimitedBoostsState = new global::haxe.ds.ObjectMap();
				__hx_this.hasCrit = false;
				__hx_this.forceTarget = false;
				__hx_this.targetFlare = null;
				__hx_this.target = null;
				__hx_this.reachedFlareId = -1;
				// Zero direction until moveToSubgoal sets the first non-empty segment.
				__hx_this.moveDirection = new global::evtedor.battle.Vec2f((object) 0, (object) 0);
				__hx_this.spawnCount = 0;
				// Armor is created here, before stats are read, so the baseArmor addition further
				// down adds to a fresh object.
				__hx_this.armor = new global::evtedor.battle.Armor();
				evtedor.battle.entities.Entity.__hx_ctor_evtedor_battle_entities_Entity(__hx_this, id);
				__hx_this.def = def;
				__hx_this.squad = squad;
				__hx_this.posX = posX;
				__hx_this.posY = posY;
				__hx_this.stats = stats;
				__hx_this.ownerUnit = ownerUnit;
				// A unit with no squad is a defender and starts IDLE, so updateIdle begins looking
				// for targets; attackers start INACTIVE and do nothing in update until their state
				// is changed.
				__hx_this.state = ( (__hx_this.get_defender()) ? (global::evtedor.battle.entities.UnitState.IDLE) : (global::evtedor.battle.entities.UnitState.INACTIVE) );
				// armorBonusGained and the other armor callbacks call the event handler without a
				// null check, so this unit is registered as armor.handler only when an event
				// handler exists.
				if (State.instance.eventHandler != null) {
					__hx_this.armor.handler = __hx_this;
				}
				// Move speed in percent; 100 is normal speed and 0 stops updateMovement and
				// moveTo.
				__hx_this.moveSpeedup = 100;
				// The Shooter gets shot delay, period and burst reload from the level stats but
				// burst length from the definition, and is handed this unit as its callback
				// target.
				__hx_this.shooter = new global::evtedor.battle.entities.objects.Shooter(new global::evtedor.battle.entities.objects.ShooterStats(stats.shotDelay, stats.period, def.burstLength, stats.burstReload), __hx_this);
				__hx_this.stun = new global::evtedor.battle.components.Stun(__hx_this);
				// Adds rather than assigns, so any armor already on the fresh Armor object is
				// kept.
				__hx_this.armor.baseArmor += stats.baseArmor;
				// -1 means no saved health, so the unit starts full; a saved value such as 350
				// restores a wounded unit.
				__hx_this.health = ( (savedHealth != - 1) ? (savedHealth) : (stats.health) );
				// Only attackers report health to their squad, since defenders have no squad.
				if ( ! (__hx_this.get_defender()) ) {
					squad.updateUnit(__hx_this, __hx_this.health);
				}
				// No target yet and no reservation; the target position starts at the spawn point
				// so the first plan measures from here.
				__hx_this.target = null;
				__hx_this.targetPosOccupied = false;
				__hx_this.targetPosX = posX;
				__hx_this.targetPosY = posY;
				__hx_this.subGoalObj = null;
				__hx_this.subGoalStartAt = 0;
				__hx_this.subGoalStartX = 0;
				__hx_this.subGoalStartY = 0;
				__hx_this.subGoalEndAt = 0;
				// The segment end equals the spawn point, so the unit does not move until a
				// sub-goal is planned.
				__hx_this.subGoalEndX = posX;
				__hx_this.subGoalEndY = posY;
				__hx_this.retreating = false;
				// Each unit wraps the shared BerserkStats in its own BerserkInstance, so stack
				// counts and expiry times are per unit rather than shared through stats.
				if ((stats.berserk != null)) {
					global::haxe.root.Array tmp = new global::haxe.root.Array(new object[0]);
					int _g = 0;
					global::haxe.root.Array _g1 = stats.berserk;
					while ((_g < _g1.length)) {
						global::evtedor.battle.BerserkStats ability = ((global::evtedor.battle.BerserkStats) (_g1.__get(_g)) );
						_g++;
						tmp.push(new global::evtedor.battle.entities.BerserkInstance(ability));
					}
					__hx_this.berserk = tmp;
				}
				// Militia and resurrection lists are copied because checkMilitia and resurrect
				// consume entries, and consuming the shared stats arrays would affect every unit
				// built from them.
				if ((stats.militia != null)) {
					__hx_this.militia = stats.militia.copy();
				}
				if ((stats.resurrections != null)) {
					__hx_this.resurrections = stats.resurrections.copy();
				}
				// Chance effects come from stats and are rolled by damageTarget and
				// damageMultipleTargets on each hit.
				__hx_this.damageChanceEffects = stats.createDamageChanceEffects();
				// Defenders remember their spawn point as a home to return to and keep its cell
				// reserved from the start.
				if (__hx_this.get_defender()) {
					__hx_this.defenderPos = new global::evtedor.battle.Vec2(posX, posY);
					State.instance.occupancy.occupyPoint(posX, posY, def.cellSize);
					__hx_this.targetPosOccupied = true;
				}
				// Units created already dead are not announced. Positions are reported divided by
				// 8, so posX 40 becomes 5.0; defenders send squad id -1, and the last argument is
				// true only for attackers.
				if (( State.instance.eventHandler != null ) && ( __hx_this.health > 0 )) {
					State.instance.eventHandler.UnitCreate(def.defId, id, new global::evtedor.battle.Vec2f((((double) (posX) )) / 8, (((double) (posY) )) / 8), ( (__hx_this.get_defender()) ? (- 1) : (squad.extId) ), ! (__hx_this.get_defender()));
					// A unit holding resurrection charges is shown in the ResurrectActive state
					// from creation.
					if ((( __hx_this.resurrections != null ) && ( __hx_this.resurrections.length > 0 ))) {
						State.instance.eventHandler.UnitEnterEffectState(id, global::evtedor.battle.EffectState.ResurrectActive);
					}
					// A restored unit's below-full health is reported right away, since it did not
					// start at full.
					if ((savedHealth != - 1)) {
						State.instance.eventHandler.UnitHealthChange(id, __hx_this.getRelativeHealth());
					}
				}
			}
		}
		
		
		/// <summary>
		/// Owning squad; null for defenders, which is exactly what get_defender tests.
		/// </summary>
		public global::evtedor.battle.Squad squad;
		
		/// <summary>
		/// Current behaviour state; update and exitState dispatch on its _hx_index.
		/// </summary>
		public global::evtedor.battle.entities.UnitState state;
		
		/// <summary>
		/// Current hit points, kept in 0..stats.health by changeHealth; doResurrect assigns it
		/// directly.
		/// </summary>
		public int health;
		
		/// <summary>
		/// Armor values read by takeDamage; ArmorBoostApplier and ArmorPenaltyApplier instances
		/// also receive this object, so effects change it in place.
		/// </summary>
		public global::evtedor.battle.Armor armor;
		
		/// <summary>
		/// Unit that spawned this one; onDeath notifies it through onExtraUnitDeath.
		/// </summary>
		public global::evtedor.battle.entities.Unit ownerUnit;
		
		public int spawnCount;
		
		/// <summary>
		/// Unit-length direction of the latest non-empty movement segment.
		/// </summary>
		public global::evtedor.battle.Vec2f moveDirection;
		
		public int moveSpeedup;
		
		/// <summary>
		/// Level-specific numbers such as health, damage, speed and ability lists; def holds the
		/// per-type settings.
		/// </summary>
		public global::evtedor.battle.UnitStats stats;
		
		public global::evtedor.battle.UnitDef def;
		
		/// <summary>
		/// fxId of the last flare reached, or -1 before any flare.
		/// </summary>
		public int reachedFlareId;
		
		/// <summary>
		/// What the unit is approaching or attacking: a Building in the APPROACH and ATTACK states
		/// and a Unit in the *_UNIT states, which the casts in the update handlers rely on.
		/// </summary>
		public global::evtedor.battle.entities.IBattleMember target;
		
		public global::evtedor.battle.Flare targetFlare;
		
		/// <summary>
		/// When true, _refreshTarget will not switch to a closer enemy; set by orders and cleared
		/// by cancelTarget.
		/// </summary>
		public bool forceTarget;
		
		/// <summary>
		/// True while this unit holds an occupancy reservation at targetPosX/targetPosY; every
		/// occupyPoint and releasePoint is paired through this flag.
		/// </summary>
		public bool targetPosOccupied;
		
		public int targetPosX;
		
		public int targetPosY;
		
		/// <summary>
		/// Obstacle being walked around in the current segment; null when the segment ends at the
		/// real target position.
		/// </summary>
		public global::evtedor.battle.entities.MapObject subGoalObj;
		
		/// <summary>
		/// Current straight segment: start time and point, end time and point; updateMovement
		/// interpolates between them.
		/// </summary>
		public int subGoalStartAt;
		
		public int subGoalStartX;
		
		public int subGoalStartY;
		
		public int subGoalEndAt;
		
		public int subGoalEndX;
		
		public int subGoalEndY;
		
		/// <summary>
		/// Set by getDamageInstance when any crit rolls, reported with the shot, and cleared by
		/// afterShot.
		/// </summary>
		public bool hasCrit;
		
		/// <summary>
		/// Per-unit berserk instances, or null when the stats have no berserk ability.
		/// </summary>
		public global::haxe.root.Array berserk;
		
		/// <summary>
		/// Remaining militia triggers; each entry fires once and is then removed.
		/// </summary>
		public global::haxe.root.Array militia;
		
		/// <summary>
		/// Remaining resurrection charges, consumed front first by resurrect.
		/// </summary>
		public global::haxe.root.Array resurrections;
		
		/// <summary>
		/// Stacked effect trackers created on first application; a null field means that effect
		/// never touched this unit.
		/// </summary>
		public global::evtedor.battle.effects.stacked.DamageAttackSlow damageAttackSlow;
		
		public global::evtedor.battle.effects.stacked.DamageMissChance damageMissChance;
		
		public global::evtedor.battle.effects.stacked.DamageBoost damageBoost;
		
		public global::evtedor.battle.effects.stacked.ArmorBoostStacked armorBoostStacked;
		
		public global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked moveSpeedBoostStacked;
		
		public global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked moveSpeedPenaltyStacked;
		
		public global::evtedor.battle.effects.stacked.ArmorBoostStacked armorPenaltyStacked;
		
		/// <summary>
		/// Maps each boost tracker to whether it was applied at the last check, so
		/// recalculateTimeLimitedBoost emits events only on changes.
		/// </summary>
		public global::haxe.ds.ObjectMap timeLimitedBoostsState;
		
		public int medkitArmorUpdateTime;
		
		/// <summary>
		/// Set by orderRetreat; halves segment travel time, blocks resurrection and target
		/// refreshing, and makes targetReached finish the retreat.
		/// </summary>
		public bool retreating;
		
		/// <summary>
		/// Number of active attack-increase sources (enrage, any berserk stack), 0 to 2; only its
		/// crossing of zero produces events.
		/// </summary>
		public int attackIncreaseCount;
		
		/// <summary>
		/// Slow and freeze flags as last reported to the event handler.
		/// </summary>
		public bool attackSlowed;
		
		public bool attackFreezed;
		
		public global::evtedor.battle.entities.objects.Shooter shooter;
		
		public global::evtedor.battle.components.Stun stun;
		
		/// <summary>
		/// Answer given by canStun; makeUnstunable clears it.
		/// </summary>
		public bool stunable;
		
		public global::haxe.root.Array damageChanceEffects;
		
		/// <summary>
		/// Armor penalties scheduled by freeze effects, kept so removeEffect can cancel them all at
		/// once.
		/// </summary>
		public global::haxe.root.Array freezeAppliers;
		
		/// <summary>
		/// Home point of a defender; null for attackers.
		/// </summary>
		public global::evtedor.battle.Vec2 defenderPos;
		
		/// <summary>
		/// Temporary effect container, created the first time a temporary effect is applied or
		/// removed.
		/// </summary>
		public global::evtedor.battle.effects.TemporaryEffects effects;
		
		/// <summary>
		/// Set once deployAt has placed the unit; orderRetreat checks it.
		/// </summary>
		public bool deployed;
		
		/// <summary>
		/// Earliest time an IDLE unit looks for a target again.
		/// </summary>
		public int nextIdleTick;
		
		/// <summary>
		/// Earliest time _refreshTarget may scan again; also advanced by both select methods.
		/// </summary>
		public int nextScan;
		
		/// <summary>
		/// Target position recorded when the path was last planned; updateApproachUnit re-plans
		/// when the target drifts from it.
		/// </summary>
		public int orgTargetX;
		
		public int orgTargetY;
		
		/// <summary>
		/// Reference counts of overlapping heal, smoke, enrage and burn sources; events fire only
		/// on the 0-to-1 and 1-to-0 transitions.
		/// </summary>
		public int healCount;
		
		public int smokeCount;
		
		public int enrageCount;
		
		public int burnCount;
		
		/// <summary>
		/// Burn damage taken on every update, the sum of the values of all distinct burn ids.
		/// </summary>
		public int burnDot;
		
		/// <summary>
		/// Burn id to number of active applications of that id.
		/// </summary>
		public global::haxe.IMap burnDotMap;
		
		/// <summary>
		/// Queries the collection for units within damageRangeSq of the point and hands each to a
		/// callback built with the same point, range and damage; it is static so explode can aim it
		/// at either side.
		/// </summary>
		public static void explodeDamageUnits(global::evtedor.battle.UnitCollection units, int posX, int posY, int damageRangeSq, int damage){
			units.query(posX, posY, damageRangeSq, new global::evtedor.battle.entities.Unit_explodeDamageUnits_523__Fun(posY, posX, damageRangeSq, damage), null);
		}
		
		
		/// <summary>
		/// Fraction of full health, e.g. 250 of 1000 gives 0.25; the event handler receives this
		/// ratio rather than raw hit points.
		/// </summary>
		public virtual double getRelativeHealth(){
			return ((double) (this.health) ) / ((double) (this.stats.health) );
		}
		
		
		/// <summary>
		/// A unit counts as a defender exactly when it has no squad.
		/// </summary>
		public virtual bool get_defender(){
			return ( this.squad == default(global::evtedor.battle.Squad) );
		}
		
		
		public virtual int get_priority(){
			return this.def.priority;
		}
		
		
		/// <summary>
		/// Builds the temporary effect instance for an integer type: 0 plain stun, 1 freeze visual
		/// plus stun, 2 armor boost of 100, 3 shock visual plus stun, 4 unstunable, 5 extra enrage;
		/// these are the same numbers applyEffect passes to addEffect.
		/// </summary>
		public virtual global::evtedor.battle.effects.TemporaryEffectInstance createEffect(int type){
			switch (type) {
				case 0:
				{
					return new global::evtedor.battle.effects.StunEffectInstance(this.stun);
				}
				
				
				case 1:
				{
					// The container pairs a visual effect state with the stun, so both belong to
					// one effect instance.
					return new global::evtedor.battle.effects.TemporaryEffectContainerInstance(new global::haxe.root.Array(new object[]{new global::evtedor.battle.effects.UnitFxTemporaryEffectInstance(this.id, global::evtedor.battle.EffectState.Freeze, State.instance.eventHandler), new global::evtedor.battle.effects.StunEffectInstance(this.stun)}));
				}
				
				
				case 2:
				{
					return new global::evtedor.battle.effects.TemporaryEffectApplier(new ArmorBoostApplier(100, this.armor, true));
				}
				
				
				case 3:
				{
					return new global::evtedor.battle.effects.TemporaryEffectContainerInstance(new global::haxe.root.Array(new object[]{new global::evtedor.battle.effects.UnitFxTemporaryEffectInstance(this.id, global::evtedor.battle.EffectState.Shock, State.instance.eventHandler), new global::evtedor.battle.effects.StunEffectInstance(this.stun)}));
				}
				
				
				case 4:
				{
					return new global::evtedor.battle.effects.UnstunableEffectInstance(this);
				}
				
				
				case 5:
				{
					return new global::evtedor.battle.effects.EnrageExtraEffectInstance(this);
				}
				
				
				default:
				{
					// Any type outside 0..5 throws a HaxeException.
					throw global::haxe.lang.HaxeException.wrap("Not implemented");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Places the unit directly at pos and marks it deployed; no occupancy or movement state is
		/// touched.
		/// </summary>
		public virtual void deployAt(global::evtedor.battle.Vec2 pos){
			this.deployed = true;
			this.posX = pos.x;
			this.posY = pos.y;
		}
		
		
		/// <summary>
		/// Applies armor, then evasion, then health loss, then reflection and berserk triggers if
		/// the unit survives, and returns the damage left after armor and evasion; that figure can
		/// exceed the health actually lost.
		/// </summary>
		public virtual int takeDamage(int damage, int sourceId, global::evtedor.battle.entities.Target sourceEntity){
			global::evtedor.battle.Armor armor = this.armor;
			int attackerModifier = 0;
			// A per-source armor modifier keyed by sourceId; a missing map or missing key counts
			// as 0.
			if ((armor.damageSourceModifiers == null)) {
				attackerModifier = 0;
			} else {
				object modifier = armor.damageSourceModifiers.get(sourceId);
				attackerModifier = ( (modifier == null) ? (0) : (global::haxe.lang.Runtime.toInt(modifier)) );
			}
			// Total armor is modifier + base + bonus - penalty, capped at 100 but with no lower
			// bound, so negative armor increases damage.
			int armor0 = ( ( attackerModifier + armor.baseArmor ) + armor.armorBonus ) - armor.armorPenalty;
			if (( armor0 > 100 )) {
				armor0 = 100;
			}
			// Truncated percentage cut: 200 damage with 25 armor loses (int)50 and leaves 150;
			// with -20 armor it loses (int)-40 and becomes 240; at armor 100 nothing remains.
			damage -= ((int) (( damage * ( ( ((double) (armor0) ) / 100.0 ) )) ) );
			// Each evasion ability rolls on its own; several may succeed on one hit.
			if ((( damage > 0 ) && ( this.stats.evasion != null ))) {
				int old = damage;
				bool anyEvasion = false;
				int _g1 = 0;
				global::haxe.root.Array _g = this.stats.evasion;
				while ((_g1 < _g.length)) {
					global::evtedor.battle.EvasionStats ability = ((global::evtedor.battle.EvasionStats) (_g.__get(_g1)) );
					_g1++;
					// Advances the shared seed; masking to the low 27 bits keeps it non-negative
					// even if the multiply wraps, and the modulo keeps it in 0..233279.
					State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
					// random * 100 / 233280 is an integer roll from 0 to 99, so a chance of 30
					// succeeds for 30 of the 100 roll values.
					if (( ( ( ( State.instance.random * 100 ) ) / 233280 ) < ability.chance )) {
						// Every success subtracts a share of the post-armor damage, not of what
						// remains, so two 60 percent evasions on 100 subtract 120 and the clamp
						// below ends at 0.
						damage -= ((int) (( old * ( ( ((double) (System.Convert.ToDouble(ability.percent)) ) / 100.0 ) )) ) );
						anyEvasion = true;
					}
				}
				if ((anyEvasion && ( State.instance.eventHandler != null ))) {
					State.instance.eventHandler.UnitEvade(this.id);
				}
			}
			// Evasion can push damage below zero; it is clamped before health or the return value
			// see it.
			if (( damage < 0 )) {
				damage = 0;
			}
			if (( damage > 0 )) {
				this.changeHealth(- damage);
			}
			// Reflection and berserk only apply while the unit is still alive after the hit.
			if ((this.health > 0)) {
				// Reflection needs real damage taken and a known source entity to send damage back
				// to.
				if ((( ( damage > 0 ) && ( sourceEntity != null ) ) && ( this.stats.reflectDamage != null ))) {
					bool anyReflect = false;
					int _g1 = 0;
					global::haxe.root.Array _g = this.stats.reflectDamage;
					while ((_g1 < _g.length)) {
						global::evtedor.battle.ReflectDamageStats ability = ((global::evtedor.battle.ReflectDamageStats) (_g.__get(_g1)) );
						_g1++;
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						if (( ( ( ( State.instance.random * 100 ) ) / 233280 ) < ability.chance )) {
							anyReflect = true;
							// Reflected damage carries this unit's damage source but a null source
							// entity, so when it hits a Unit that unit's own reflect step is
							// skipped and damage does not bounce back and forth.
							sourceEntity.takeDamage(((int) (( damage * ( ( ((double) (System.Convert.ToDouble(ability.percent)) ) / 100.0 ) )) ) ), this.def.damageSource, default(global::evtedor.battle.entities.Target));
						}
					}
					if ((anyReflect && ( State.instance.eventHandler != null ))) {
						State.instance.eventHandler.UnitReflectDamage(this.id);
					}
				}
				// Each berserk ability rolls once per surviving hit.
				if ((this.berserk != null)) {
					bool anyBerserk = false;
					{
						int _g = 0;
						global::haxe.root.Array _g1 = this.berserk;
						while ((_g < _g1.length)) {
							global::evtedor.battle.entities.BerserkInstance ability1 = ((global::evtedor.battle.entities.BerserkInstance) (_g1.__get(_g)) );
							_g++;
							State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
							bool triggered = false;
							if (( ( ( ( State.instance.random * 100 ) ) / 233280 ) < ability1.stats.chance )) {
								// A successful roll always refreshes the expiry, even at maxStack,
								// but only a stack increase counts as a trigger.
								ability1.expireTime = ( State.instance.time + ability1.stats.duration );
								if ((ability1.count < ability1.stats.maxStack)) {
									ability1.count++;
									triggered = true;
								}
							}
							if (triggered) {
								anyBerserk = true;
							}
						}
					}
					// Stack changes affect shot speed and the attack-increase effect state, so
					// both are recomputed.
					if (anyBerserk) {
						this.recalculateShotSpeedup();
						this.recalculateAttackIncrease();
					}
				}
			}
			return damage;
		}
		
		
		/// <summary>
		/// Adds change to health, ignoring units already dead or retreated; losses check militia,
		/// reaching zero tries resurrection before the death steps, and the squad and event handler
		/// are told the final value in every case.
		/// </summary>
		public virtual void changeHealth(int change){
			if ((( this.health <= 0 ) || (((object) (this.state) == ((object) (global::evtedor.battle.entities.UnitState.RETREATED) ))))) {
				return;
			}
			this.health += change;
			if ((change < 0)) {
				// Militia is checked on every loss, before the death check, so thresholds still
				// fire on a killing blow.
				this.checkMilitia();
			}
			if ((this.health <= 0)) {
				this.health = 0;
				// A successful resurrection skips every death step below; resurrect returns true
				// only when health is positive again.
				if ( ! (this.resurrect()) ) {
					if ((this.stats.deathExplosionDamage > 0)) {
						this.explode();
					}
					if (this.get_defender()) {
						// A defender's death adds 300 energy to the battle state.
						State.instance.changeEnergy(300);
					}
					this.abortFlares();
					// onDeath runs before UnitDestroy and deactivate, while the unit still has its
					// target and flare.
					this.onDeath();
					if ((State.instance.eventHandler != null)) {
						State.instance.eventHandler.UnitDestroy(this.id);
					}
					if ((this.targetFlare != default(global::evtedor.battle.Flare))) {
						this.targetFlare.removeUnit(this);
					}
					// Deactivation cancels the target, releases the reserved spot and sets
					// INACTIVE.
					this.deactivate();
				}
			} else {
				// Healing is capped at full health.
				if ((this.health > this.stats.health)) {
					this.health = this.stats.health;
				}
			}
			if ( ! (this.get_defender()) ) {
				this.squad.updateUnit(this, this.health);
			}
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitHealthChange(this.id, this.getRelativeHealth());
			}
		}
		
		
		public virtual void onExtraUnitDeath(){
		}
		
		
		/// <summary>
		/// Informs the owning unit that this spawned unit died; units with no owner do nothing.
		/// </summary>
		public virtual void onDeath(){
			if ((this.ownerUnit == default(global::evtedor.battle.entities.Unit))) {
				return;
			}
			this.ownerUnit.onExtraUnitDeath();
		}
		
		
		/// <summary>
		/// Spawns militia for each trigger whose health threshold has been reached and removes
		/// those triggers, so each fires at most once.
		/// </summary>
		public virtual void checkMilitia(){
			if ((this.militia == null)) {
				return;
			}
			// Health percent truncated, e.g. 290 of 1000 is 29, so a threshold of 30 fires and one
			// of 25 waits.
			int percent = ((int) (( ( ( ((double) (this.health) ) / ((double) (this.stats.health) ) ) ) * 100 )) );
			bool militiaChanged = false;
			{
				int _g11 = 0;
				int _g2 = this.militia.length;
				while ((_g11 < _g2)) {
					int i = _g11++;
					global::evtedor.battle.MilitiaStats ability = ((global::evtedor.battle.MilitiaStats) (this.militia.__get(i)) );
					if ((percent <= ability.healthTreshold)) {
						this.spawnMilitia(ability.unitId, ability.unitLevel, ability.unitCount);
						militiaChanged = true;
						// Fired entries are nulled rather than removed so the indexes of the
						// running loop stay valid.
						this.militia.__set(i, null);
					}
				}
			}
			// Compacts the list by dropping the nulled entries after the loop.
			if (militiaChanged) {
				global::haxe.root.Array tmp = new global::haxe.root.Array(new object[0]);
				int _g = 0;
				global::haxe.root.Array _g1 = this.militia;
				while ((_g < _g1.length)) {
					global::evtedor.battle.MilitiaStats militiaStats = ((global::evtedor.battle.MilitiaStats) (_g1.__get(_g)) );
					_g++;
					if ((militiaStats != default(global::evtedor.battle.MilitiaStats))) {
						tmp.push(militiaStats);
					}
				}
				this.militia = tmp;
			}
		}
		
		
		/// <summary>
		/// Creates count militia units of defId at level, either as individual defenders scattered
		/// around this unit or as one new attacking squad dropped at this unit's position.
		/// </summary>
		public virtual void spawnMilitia(string defId, int level, int count){
			// Definition looked up by id in State.instance.defs.units; stats are built fresh and
			// leveled, so the militia do not share this unit's stats.
			global::evtedor.battle.UnitDef mDef = ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) (object) (State.instance.defs.units) ).get(defId)) );
			global::evtedor.battle.UnitStats mStats = new global::evtedor.battle.UnitStats(defId, mDef);
			mStats.initUnit(level);
			if (this.get_defender()) {
				{
					int _g1 = 0;
					int _g = count;
					while ((_g1 < _g)) {
						_g1++;
						// Each spawned defender gets its own random offset from this unit's
						// position.
						int startX = this.posX;
						int startY = this.posY;
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						// random*4096/233280 lies in 0..4095; its square root times 24/64 gives a
						// distance of about 0..23, e.g. 1024 gives sqrt 32 and distance 12. The
						// square root keeps points evenly spread over the disc instead of bunching
						// at the centre.
						int dist = ((int) (( ( System.Math.Sqrt(((double) (( ( State.instance.random * 4096 ) / 233280 )) )) * 24.0 ) / 64.0 )) );
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						// Random whole-degree angle 0..359.
						int angle = ( ( ( ( State.instance.random * 360 ) ) / 233280 ) );
						int angle1 = angle;
						// The table is read only at 0..180, so angles past 180 are mirrored and
						// the entry negated; angle 270 reads entry 90 negated.
						angle1 = ( ( angle % 360 + 360 ) % 360 );
						int dirX = 0;
						if ((angle1 > 180)) {
							angle1 = ( 360 - angle1 );
							dirX = - MathUtils.sinTable[angle1];
						} else {
							dirX = MathUtils.sinTable[angle1];
						}
						// The Y component reads the same table at angle + 90, wrapped into 0..359.
						int angle2 = ( angle + 90 );
						angle2 = ( ( angle2 % 360 + 360 ) % 360 );
						int dirY = 0;
						if ((angle2 > 180)) {
							angle2 = ( 360 - angle2 );
							dirY = - MathUtils.sinTable[angle2];
						} else {
							dirY = MathUtils.sinTable[angle2];
						}
						// Offset is distance times the table entry divided by 1048576, added to
						// this unit's position.
						global::evtedor.battle.Vec2 target = new global::evtedor.battle.Vec2(( startX + ( ( ( dist * dirX ) / 1048576 ) ) ), ( startY + ( ( ( dist * dirY ) / 1048576 ) ) ));
						// The random point is replaced by a free spot found by occupancy near it.
						target = State.instance.occupancy.findSpaceAt(this.posX, this.posY, - 24, target.x, target.y);
						global::haxe.lang.Function unitCtor = mDef.ctor;
						// Arguments follow the Unit constructor's order: def, x, y, squad, id,
						// stats, savedHealth, ownerUnit. Slot 3 (squad) stays null, making the
						// spawn a defender, slot 7 (ownerUnit) also stays null, and -1 gives full
						// health.
						object[] ctorArgs = new object[8];
						ctorArgs[0] = mDef;
						ctorArgs[1] = target.x;
						ctorArgs[2] = target.y;
						// Each spawn takes a fresh id from the shared counter.
						ctorArgs[4] = State.instance.nextUnitId++;
						ctorArgs[5] = mStats;
						ctorArgs[6] = - 1;
						global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (unitCtor.__hx_invokeDynamic(ctorArgs)) );
						State.instance.defenders.add(unit);
					}
				}
			} else {
				// Attacker militia become a new squad whose state records definition, count and
				// level.
				global::evtedor.battle.SquadStats squadStats = new global::evtedor.battle.SquadStats();
				squadStats.unit = mStats;
				global::evtedor.battle.SquadState squadState = new global::evtedor.battle.SquadState(- 1);
				squadState.def = defId;
				squadState.count = count;
				squadState.level = level;
				// The new squad's index is the length of the squad list before the push.
				global::evtedor.battle.Squad squad = new global::evtedor.battle.Squad(State.instance.squads.length, squadState, squadStats);
				State.instance.squads.push(squad);
				// Drops the whole squad at this unit's position; the meaning of the remaining
				// arguments lies with Squad.drop.
				squad.drop(this.posX, this.posY, 24, 0, 0, 0);
			}
		}
		
		
		/// <summary>
		/// Consumes the next resurrection charge and applies it; retreating units, units without
		/// charges and an empty list (shift returns null) all return false.
		/// </summary>
		public virtual bool resurrect(){
			if ((( this.resurrections != null ) && ( ! (this.retreating) ))) {
				object next = this.resurrections.shift();
				global::evtedor.battle.ResurrectionStats stats = ((global::evtedor.battle.ResurrectionStats) (next) );
				if ((stats != default(global::evtedor.battle.ResurrectionStats))) {
					this.doResurrect(stats.selfHealPercent, stats.range, stats.otherHealPercent);
					// Succeeds only if the charge left positive health; a selfHealPercent that
					// rounds to 0 health still counts as death.
					return ( this.health > 0 );
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Restores this unit to selfHealPercent of full health and lets nearby allies be healed by
		/// healthPercent through query callbacks, then reports which ids were involved.
		/// </summary>
		public virtual void doResurrect(int selfHealPercent, int range, int healthPercent){
			global::evtedor.battle.entities.Unit me = this;
			// targets starts with this unit's own id; it and the empty objects list are given to
			// the callbacks and then to UnitResurrect.
			global::haxe.root.Array targets = new global::haxe.root.Array(new object[]{this.id});
			global::haxe.root.Array objects = new global::haxe.root.Array(new object[0]);
			// Health is set, not added: 40 percent of 1000 gives 400 whatever the unit had before.
			this.health = ((int) (( this.stats.health * ( ( ((double) (System.Convert.ToDouble(selfHealPercent)) ) / 100.0 ) )) ) );
			double healthMult = ( ((double) (System.Convert.ToDouble(healthPercent)) ) / 100.0 );
			int rangeSq = ( range * range );
			// The query radius is padded by 8 over the heal range, and the callbacks also get the
			// exact rangeSq.
			int querySize = ( range + 8 );
			int queryRangeSq = ( querySize * querySize );
			// Defenders revive fellow defenders and map objects; attackers only query attackers.
			if (this.get_defender()) {
				State.instance.defenders.query(me.posX, me.posY, queryRangeSq, new global::evtedor.battle.entities.Unit_doResurrect_497__Fun(queryRangeSq, targets, rangeSq, healthMult, me), null);
				State.instance.objects.query(this.posX, this.posY, queryRangeSq, new global::evtedor.battle.entities.Unit_doResurrect_499__Fun(queryRangeSq, objects, rangeSq, healthMult, me), null);
			} else {
				State.instance.attackers.query(me.posX, me.posY, queryRangeSq, new global::evtedor.battle.entities.Unit_doResurrect_512__Fun(queryRangeSq, targets, rangeSq, healthMult, me), null);
			}
			if ((State.instance.eventHandler != null)) {
				if ((this.health > 0)) {
					State.instance.eventHandler.UnitResurrect(this.id, targets, objects);
				}
				// Leaves the resurrect effect state once the last charge is gone.
				if ((this.resurrections.length == 0)) {
					State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.ResurrectActive);
				}
			}
		}
		
		
		/// <summary>
		/// Deals the death explosion within deathExplosionRange: defenders hit attackers, attackers
		/// hit map objects and defenders, and friendly fire also hits the unit's own side.
		/// </summary>
		public virtual void explode(){
			global::evtedor.battle.entities.Unit me = this;
			// Map objects are queried with the range padded by 8, while units use the exact damage
			// radius.
			int queryRange = ( this.stats.deathExplosionRange + 8 );
			int queryRangeSq = ( queryRange * queryRange );
			int damageRangeSq = ( this.stats.deathExplosionRange * this.stats.deathExplosionRange );
			int damage = this.stats.deathExplosionDamage;
			if (this.get_defender()) {
				global::evtedor.battle.entities.Unit.explodeDamageUnits(State.instance.attackers, me.posX, me.posY, damageRangeSq, damage);
				if (this.stats.deathExplosionFriendyFire) {
					// On friendly fire this dying unit may be in the queried collection too; it
					// already has 0 health, so changeHealth ignores any damage to it.
					global::evtedor.battle.entities.Unit.explodeDamageUnits(State.instance.defenders, me.posX, me.posY, damageRangeSq, damage);
				}
			} else {
				State.instance.objects.query(this.posX, this.posY, queryRangeSq, new global::evtedor.battle.entities.Unit_explode_548__Fun(queryRangeSq, damageRangeSq, damage, me), null);
				global::evtedor.battle.entities.Unit.explodeDamageUnits(State.instance.defenders, me.posX, me.posY, damageRangeSq, damage);
				if (this.stats.deathExplosionFriendyFire) {
					global::evtedor.battle.entities.Unit.explodeDamageUnits(State.instance.attackers, me.posX, me.posY, damageRangeSq, damage);
				}
			}
		}
		
		
		/// <summary>
		/// Sets a new destination; when the unit can move it swaps the occupancy reservation from
		/// the old destination to the new one and re-plans the path.
		/// </summary>
		public virtual void moveTo(int x, int y){
			int oldX = this.targetPosX;
			int oldY = this.targetPosY;
			this.targetPosX = x;
			this.targetPosY = y;
			// While stunned or at zero speed only the destination is stored; leaveStun and
			// recalculateMoveSpeedup call moveTo or updateSubGoal again later.
			if ((( this.stun.endTime <= State.instance.time ) && ( this.moveSpeedup != 0 ) )) {
				if (this.targetPosOccupied) {
					// Releases the previous reservation first, so a unit never holds two spots.
					State.instance.occupancy.releasePoint(oldX, oldY, this.def.cellSize);
				}
				State.instance.occupancy.occupyPoint(this.targetPosX, this.targetPosY, this.def.cellSize);
				this.targetPosOccupied = true;
				this.updateSubGoal();
			}
		}
		
		
		/// <summary>
		/// Advances the unit along the current segment by linear interpolation over time, or
		/// finishes the segment once its end time has passed.
		/// </summary>
		public virtual void updateMovement(){
			if ((( this.stun.endTime > State.instance.time ) || ( this.moveSpeedup == 0 ) )) {
				return;
			}
			if ((State.instance.time >= this.subGoalEndAt)) {
				this.subGoalReached();
			} else {
				// Weighted average of start and end: from 0 to 100 over times 1000..2000, at time
				// 1250 gives (0*750 + 100*250) / 1000 = 25. The branch runs only while time is
				// before subGoalEndAt.
				this.posY = ( ( ( ( ( this.subGoalStartY * ( this.subGoalEndAt - State.instance.time ) ) ) + ( this.subGoalEndY * ( State.instance.time - this.subGoalStartAt ) ) )) / ( this.subGoalEndAt - this.subGoalStartAt ) );
				this.posX = ( ( ( ( ( this.subGoalStartX * ( this.subGoalEndAt - State.instance.time ) ) ) + ( this.subGoalEndX * ( State.instance.time - this.subGoalStartAt ) ) )) / ( this.subGoalEndAt - this.subGoalStartAt ) );
			}
		}
		
		
		/// <summary>
		/// Snaps to the segment end; if the segment went round an obstacle a new one is planned,
		/// otherwise the final destination is reached.
		/// </summary>
		public virtual void subGoalReached(){
			this.posX = this.subGoalEndX;
			this.posY = this.subGoalEndY;
			if ((this.subGoalObj != null)) {
				this.updateSubGoal();
			} else {
				this.targetReached();
			}
		}
		
		
		/// <summary>
		/// Plans the next straight segment toward targetPos, bending it to a corner of the first
		/// obstacle the ray hits, and starts moving with a travel time derived from distance, speed
		/// and speedups.
		/// </summary>
		public virtual void updateSubGoal(){
			global::evtedor.battle.entities.Unit me = this;
			this.cancelSubGoal();
			// One-element arrays let the raycast callback read and overwrite the current aim point
			// and best hit.
			int[] targX = new int[]{this.targetPosX};
			int[] targY = new int[]{this.targetPosY};
			global::evtedor.battle.entities.MapObject lastObstacle = null;
			// Re-casts toward each new corner until the way is clear or the same obstacle is hit
			// twice in a row, which stops endless alternation between corners.
			while (true) {
				global::evtedor.battle.entities.MapObject[] nearest = new global::evtedor.battle.entities.MapObject[]{default(global::evtedor.battle.entities.MapObject)};
				global::evtedor.battle.entities.HitResult[] result = new global::evtedor.battle.entities.HitResult[]{ new global::evtedor.battle.entities.HitResult(800, 1, (object) false) };
				State.instance.objects.raycast(this.posX, this.posY, targX[0], targY[0], new global::evtedor.battle.entities.Unit_updateSubGoal_615__Fun(targY, targX, result, nearest, me));
				if ((nearest[0] == default(global::evtedor.battle.entities.MapObject))) {
					break;
				}
				// Sign of the cross product of direction-to-target and direction-to-obstacle,
				// which tells on which side of the line to the target the obstacle's position
				// lies; the two branches go round the box in opposite directions.
				if ((( ( ( this.targetPosX - this.posX ) * ( nearest[0].posY - this.posY ) ) ) < ( ( ( this.targetPosY - this.posY ) * ( nearest[0].posX - this.posX ) ) ))) {
					// Each case picks the box corner next along that direction of travel, based on
					// which side of the box the unit is on.
					if ((( this.posX > nearest[0].minX ) && ( this.posY <= nearest[0].minY ) )) {
						targX[0] = nearest[0].minX;
						targY[0] = nearest[0].minY;
					} else {
						if ((( this.posX <= nearest[0].minX ) && ( this.posY < nearest[0].maxY ) )) {
							targX[0] = nearest[0].minX;
							targY[0] = nearest[0].maxY;
						} else {
							if ((( this.posX < nearest[0].maxX ) && ( this.posY >= nearest[0].maxY ) )) {
								targX[0] = nearest[0].maxX;
								targY[0] = nearest[0].maxY;
							} else {
								if ((( this.posX >= nearest[0].maxX ) && ( this.posY > nearest[0].minY ) )) {
									targX[0] = nearest[0].maxX;
									targY[0] = nearest[0].minY;
								} else {
									// Fallback when none of the side cases match: aim at the
									// nearer X edge and nearer Y edge, then keep only the shorter
									// of the two moves so the unit slides along one axis.
									if ((( ( this.posX - nearest[0].minX ) ) < ( ( nearest[0].maxX - this.posX ) ))) {
										targX[0] = nearest[0].minX;
									} else {
										targX[0] = nearest[0].maxX;
									}
									if ((( ( this.posY - nearest[0].minY ) ) < ( ( nearest[0].maxY - this.posY ) ))) {
										targY[0] = nearest[0].minY;
									} else {
										targY[0] = nearest[0].maxY;
									}
									if ((( System.Math.Abs(( ( targX[0] - this.posX ) )) ) < ( System.Math.Abs(( ( targY[0] - this.posY ) )) ))) {
										targY[0] = this.posY;
									} else {
										targX[0] = this.posX;
									}
								}
							}
						}
					}
				} else {
					// Mirror of the cases above for going round the other way.
					if ((( this.posX < nearest[0].maxX ) && ( this.posY <= nearest[0].minY ) )) {
						targX[0] = nearest[0].maxX;
						targY[0] = nearest[0].minY;
					} else {
						if ((( this.posX <= nearest[0].minX ) && ( this.posY > nearest[0].minY ) )) {
							targX[0] = nearest[0].minX;
							targY[0] = nearest[0].minY;
						} else {
							if ((( this.posX > nearest[0].minX ) && ( this.posY >= nearest[0].maxY ) )) {
								targX[0] = nearest[0].minX;
								targY[0] = nearest[0].maxY;
							} else {
								if ((( this.posX >= nearest[0].maxX ) && ( this.posY < nearest[0].maxY ) )) {
									targX[0] = nearest[0].maxX;
									targY[0] = nearest[0].maxY;
								} else {
									if ((( ( this.posX - nearest[0].minX ) ) < ( ( nearest[0].maxX - this.posX ) ))) {
										targX[0] = nearest[0].minX;
									} else {
										targX[0] = nearest[0].maxX;
									}
									if ((( ( this.posY - nearest[0].minY ) ) < ( ( nearest[0].maxY - this.posY ) ))) {
										targY[0] = nearest[0].minY;
									} else {
										targY[0] = nearest[0].maxY;
									}
									if ((( System.Math.Abs(( ( targX[0] - this.posX ) )) ) < ( System.Math.Abs(( ( targY[0] - this.posY ) )) ))) {
										targY[0] = this.posY;
									} else {
										targX[0] = this.posX;
									}
								}
							}
						}
					}
				}
				if ((lastObstacle == nearest[0])) {
					break;
				}
				lastObstacle = nearest[0];
			}
			int dx = ( targX[0] - this.posX );
			int dy = ( targY[0] - this.posY );
			// Travel time = floor(distance) * 1000 * 100 / speed / moveSpeedup, halved when
			// retreating; distance 50 at speed 100 and speedup 100 gives 500, or 250 while
			// retreating.
			this.moveToSubgoal(targX[0], targY[0], ((int) (( ( ( ( ( ( ( ((double) (((int) (System.Math.Sqrt(( ( ( ( dx * dx ) ) + ( ( dy * dy ) ) )) ))) )) * 1000 ) * 100 ) ) / ((double) (this.stats.speed) ) ) / this.moveSpeedup ) ) / ( (this.retreating) ? (2) : (1) ) )) ), lastObstacle);
		}
		
		
		/// <summary>
		/// Starts a segment from the current position to the given point over subGoalTime,
		/// normalizes the move direction and reports the move.
		/// </summary>
		public virtual void moveToSubgoal(int subGoalX, int subGoalY, int subGoalTime, global::evtedor.battle.entities.MapObject subGoalObj){
			this.subGoalStartAt = State.instance.time;
			this.subGoalStartX = this.posX;
			this.subGoalStartY = this.posY;
			this.subGoalEndAt = ( this.subGoalStartAt + subGoalTime );
			this.subGoalEndX = subGoalX;
			this.subGoalEndY = subGoalY;
			this.subGoalObj = subGoalObj;
			// A zero-length segment keeps the previous direction, which also avoids dividing by a
			// zero length.
			if ( ! ((( this.subGoalEndX - this.subGoalStartX ) == 0) && (( this.subGoalEndY - this.subGoalStartY ) == 0)) ) {
				this.moveDirection = new global::evtedor.battle.Vec2f((this.subGoalEndX - this.subGoalStartX), (this.subGoalEndY - this.subGoalStartY));
				global::evtedor.battle.Vec2f dir = this.moveDirection;
				{
					double len = System.Math.Sqrt(( ( ( dir.x * dir.x ) ) + ( ( dir.y * dir.y ) ) ));
					dir.x /= len;
					dir.y /= len;
				}
			}
			if ((State.instance.eventHandler != null)) {
				// Start and end points are sent divided by 8, with start and end times, so the
				// client can animate the whole segment.
				State.instance.eventHandler.UnitMove(this.id, new global::evtedor.battle.Vec2f((((double) (this.subGoalStartX) )) / 8, (((double) (this.subGoalStartY) )) / 8), this.subGoalStartAt, new global::evtedor.battle.Vec2f((((double) (this.subGoalEndX) )) / 8, (((double) (this.subGoalEndY) )) / 8), this.subGoalEndAt);
			}
		}
		
		
		/// <summary>
		/// Makes the current position the segment end and forgets the obstacle, so subGoalReached
		/// will treat it as the final stop.
		/// </summary>
		public virtual void cancelSubGoal(){
			this.subGoalObj = null;
			this.subGoalEndX = this.posX;
			this.subGoalEndY = this.posY;
		}
		
		/// <summary>
		/// Per-tick step: burn damage, stun expiry, expiry of berserk stacks and stacked effects
		/// with the recalculations they need, then the handler for the current state. Dead units
		/// skip all of it.
		/// </summary>
		public override void update(){
			global::evtedor.battle.entities.Unit me = this;
			if ((this.health <= 0)) {
				return;
			}
			// Burn deals its summed damage every tick with source id 0 and no source entity, so it
			// cannot be reflected; the unit may die here and stops at once.
			if ((this.burnDot != 0)) {
				this.takeDamage(this.burnDot, 0, default(global::evtedor.battle.entities.Target));
				if ((this.health <= 0)) {
					return;
				}
			}
			global::evtedor.battle.components.Stun stun = this.stun;
			// Stun expiry is found by polling: once endTime has passed and is not yet cleared, it
			// is reset to 0 and the stun target leaves stun exactly once.
			if ((( stun.endTime > State.instance.time ) || ( stun.target == null ))) {
			} else {
				if ((stun.endTime != 0)) {
					stun.endTime = 0;
					stun.target.leaveStun();
				}
			}
			bool berserkExpired = false;
			if ((this.berserk != null)) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.berserk;
					while ((_g < _g1.length)) {
						global::evtedor.battle.entities.BerserkInstance ability = ((global::evtedor.battle.entities.BerserkInstance) (_g1.__get(_g)) );
						_g++;
						// An expired berserk ability loses its whole stack at once, not one stack
						// at a time.
						if ((( ability.count > 0 ) && ( ability.expireTime < State.instance.time ) )) {
							ability.count = 0;
							berserkExpired = true;
						}
					}
				}
				if (berserkExpired) {
					this.recalculateAttackIncrease();
				}
			}
			// The berserkExpired flag is reused for attack-slow changes, so one shot-speed
			// recalculation below covers both.
			if ((damageAttackSlow != default(global::evtedor.battle.effects.stacked.DamageAttackSlow))) {
				if (damageAttackSlow.update(State.instance.time)) {
					berserkExpired = true;
					this.recalculateAttackSlow();
				}
			}
			if (berserkExpired) {
				this.recalculateShotSpeedup();
			}
			if ((damageMissChance != default(global::evtedor.battle.effects.stacked.DamageMissChance))) {
				// Each tracker's update reports whether its value changed; only then is the
				// matching recalculation run.
				if ((damageMissChance.update(State.instance.time) && ( ( ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateMissChance", 641525571)) ) ) != default(global::haxe.lang.Function) ))) {
					((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateMissChance", 641525571)) ).__hx_invoke0_o();
				}
			}
			if ((armorPenaltyStacked != default(global::evtedor.battle.effects.stacked.ArmorBoostStacked))) {
				// The armor penalty tracker is updated but its result triggers nothing here.
				armorPenaltyStacked.update(State.instance.time);
			}
			if ((damageBoost != default(global::evtedor.battle.effects.stacked.DamageBoost))) {
				if ((damageBoost.update(State.instance.time) && ( ( ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateTimeLimitedBoost", 348889481)) ) ) != default(global::haxe.lang.Function) ))) {
					((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateTimeLimitedBoost", 348889481)) ).__hx_invoke0_o();
				}
			}
			if ((armorBoostStacked != default(global::evtedor.battle.effects.stacked.ArmorBoostStacked))) {
				if ((armorBoostStacked.update(State.instance.time) && ( ( ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateTimeLimitedBoost", 348889481)) ) ) != default(global::haxe.lang.Function) ))) {
					((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateTimeLimitedBoost", 348889481)) ).__hx_invoke0_o();
				}
			}
			if ((moveSpeedBoostStacked != default(global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked))) {
				if ((moveSpeedBoostStacked.update(State.instance.time) && ( ( ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateTimeLimitedBoost", 348889481)) ) ) != default(global::haxe.lang.Function) ))) {
					((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateTimeLimitedBoost", 348889481)) ).__hx_invoke0_o();
				}
			}
			if ((moveSpeedPenaltyStacked != default(global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked))) {
				if ((moveSpeedPenaltyStacked.update(State.instance.time) && ( ( ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateMoveSpeedup", 1018742270)) ) ) != default(global::haxe.lang.Function) ))) {
					((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recalculateMoveSpeedup", 1018742270)) ).__hx_invoke0_o();
				}
			}
			// Dispatch by state index; indexes 0, 8 and 9 have no per-tick work.
			switch (this.state._hx_index) {
				case 0:
				{
					break;
				}
				
				
				case 1:
				{
					this.updateIdle();
					break;
				}
				
				
				case 2:
				{
					this.updateApproach();
					break;
				}
				
				
				case 3:
				{
					this.updateApproachUnit();
					break;
				}
				
				
				case 4:
				{
					this.updateAttackWait();
					break;
				}
				
				
				case 5:
				{
					this.updateAttackUnitWait();
					break;
				}
				
				
				case 6:
				{
					this.updateAttack();
					break;
				}
				
				
				case 7:
				{
					this.updateAttackUnit();
					break;
				}
				
				
				case 8:
				{
					break;
				}
				
				
				case 9:
				{
					break;
				}
				
				
			}
		}
		
		
		/// <summary>
		/// Cleanup for the state being left: attack states end the HitHeal visual and index 9 ends
		/// the SpawnUnits visual. Callers run this before assigning a new state.
		/// </summary>
		public virtual void exitState(){
			switch (this.state._hx_index) {
				case 6:
				case 7:
				{
					this.exitAttack();
					break;
				}
				
				
				case 9:
				{
					if ((State.instance.eventHandler != null)) {
						State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.SpawnUnits);
					}
					break;
				}
				
				
				default:
				{
					break;
				}
				
			}
		}
		
		
		/// <summary>
		/// Called when movement ends: detaches from a flare, then attacks if there is a target,
		/// finishes a retreat, or looks for a new target.
		/// </summary>
		public virtual void targetReached(){
			if ((this.targetFlare != default(global::evtedor.battle.Flare))) {
				// The flare's fxId is recorded before the unit is removed from it.
				this.reachedFlareId = this.targetFlare.fxId;
				this.targetFlare.removeUnit(this);
			}
			if ((this.target != default(global::evtedor.battle.entities.IBattleMember))) {
				this.enterAttack();
			} else {
				if (this.retreating) {
					// deactivate sets INACTIVE and returns early if already INACTIVE, so it runs
					// before the state is overwritten with RETREATED.
					this.deactivate();
					this.state = global::evtedor.battle.entities.UnitState.RETREATED;
					this.squad.unitRetreated(this);
				} else {
					// With no target, a fresh search may deactivate the unit or send it home; the
					// state is refined only if the search left it APPROACH.
					this.updateTarget(default(global::evtedor.battle.entities.IBattleMember));
					if ((this.state == global::evtedor.battle.entities.UnitState.APPROACH)) {
						this.state = ( (( this.target is global::evtedor.battle.entities.Unit )) ? (global::evtedor.battle.entities.UnitState.APPROACH_UNIT) : (global::evtedor.battle.entities.UnitState.APPROACH) );
					}
				}
			}
		}
		
		
		/// <summary>
		/// An idle unit retries target search at most once every 1000 time units.
		/// </summary>
		public virtual void updateIdle(){
			if ((State.instance.time >= this.nextIdleTick)) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				this.nextIdleTick = ( State.instance.time + 1000 );
			}
		}
		
		
		/// <summary>
		/// Leaves the current state, enters APPROACH and picks a target (newTarget or an automatic
		/// search); APPROACH_UNIT is chosen only for Unit targets and only if the search did not
		/// switch to INACTIVE or IDLE.
		/// </summary>
		public virtual void enterApproach(global::evtedor.battle.entities.IBattleMember newTarget){
			this.exitState();
			this.state = global::evtedor.battle.entities.UnitState.APPROACH;
			this.updateTarget(newTarget);
			if ((( this.target != default(global::evtedor.battle.entities.IBattleMember) ) && ( this.state == global::evtedor.battle.entities.UnitState.APPROACH ))) {
				this.state = ( (( this.target is global::evtedor.battle.entities.Unit )) ? (global::evtedor.battle.entities.UnitState.APPROACH_UNIT) : (global::evtedor.battle.entities.UnitState.APPROACH) );
			}
		}
		
		
		/// <summary>
		/// Building approach: a destroyed building triggers a new search, a closer enemy may take
		/// over, otherwise the unit keeps moving. The target may be null after orderTargetPos, and
		/// then the unit just moves.
		/// </summary>
		public virtual void updateApproach(){
			global::evtedor.battle.entities.Building b = ((global::evtedor.battle.entities.Building) (this.target) );
			if ((( b != default(global::evtedor.battle.entities.Building) ) && ( b.health <= 0 ))) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			if (this._refreshTarget()) {
				return;
			}
			this.updateMovement();
		}
		
		
		/// <summary>
		/// Unit approach: drops targets that are dead, inactive, retreated or spawning units,
		/// leashes defenders to their home, and re-plans when the target has moved.
		/// </summary>
		public virtual void updateApproachUnit(){
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (this.target) );
			if ((((( ( unit == default(global::evtedor.battle.entities.Unit) ) || ( unit.health <= 0 ) ) || ((((object) (unit.state) == ((object) (global::evtedor.battle.entities.UnitState.INACTIVE) ))))) || ((((object) (unit.state) == ((object) (global::evtedor.battle.entities.UnitState.RETREATED) ))))) || ((((object) (unit.state) == ((object) (global::evtedor.battle.entities.UnitState.SPAWN_UNITS) ))))) ) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			if (this._refreshTarget()) {
				return;
			}
			// A defender gives up a chase once the target is farther from the defender's home than
			// aggroRangeSq, measured from home rather than from the defender.
			if (this.get_defender()) {
				int distDXt = ( this.defenderPos.x - unit.posX );
				int distDYt = ( this.defenderPos.y - unit.posY );
				if ((( ( distDXt * distDXt ) + ( distDYt * distDYt ) ) > this.def.aggroRangeSq)) {
					this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
					return;
				}
			}
			int distDX = ( this.orgTargetX - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) ) );
			int distDY = ( this.orgTargetY - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) ) );
			// Re-plans only when the target has moved more than 16 (16² = 256) from the recorded
			// position, which avoids re-pathing every tick.
			if ((( ( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) ) > 256)) {
				this.updateTargetPos();
				// Backdates the new segment start by 100 so interpolation puts the unit partway
				// along it right away: with a 400-long segment it is 100/500 of the way now.
				this.subGoalStartAt -= 100;
			}
			this.updateMovement();
		}
		
		
		/// <summary>
		/// Recomputes shot speed in percent from enrage, berserk stacks and attack slow, floored at
		/// the configured minimum, and pushes it to the Shooter.
		/// </summary>
		public virtual void recalculateShotSpeedup(){
			int speedup = 100;
			if ((this.enrageCount > 0)) {
				speedup += ((global::evtedor.battle.ActionDef) (((global::haxe.ds.StringMap) (object) (State.instance.defs.actions) ).get("enrage")) ).shotSpeedup;
			}
			if ((this.berserk != null)) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.berserk;
					while ((_g < _g1.length)) {
						global::evtedor.battle.entities.BerserkInstance ability = ((global::evtedor.battle.entities.BerserkInstance) (_g1.__get(_g)) );
						_g++;
						// Berserk adds attackSpeedAdd per stack: base 100, enrage +50 and two
						// stacks of +10 give 170; a 30 slow penalty then gives 140.
						speedup += ( (( ability.count == 0 )) ? (0) : (( ability.stats.attackSpeedAdd * ability.count )) );
					}
				}
			}
			if (this.damageAttackSlow != null) {
				speedup -= this.damageAttackSlow.get_shotSpeedupPenalty();
			}
			if ((speedup < State.instance.defs.minUnitShootSpeedup)) {
				speedup = State.instance.defs.minUnitShootSpeedup;
			}
			// An event is sent only when the Shooter reports the speedup actually changed.
			if ((this.shooter.changeShotSpeedup(speedup, State.instance.time) && ( State.instance.eventHandler != null ))) {
				State.instance.eventHandler.UnitAttackSpeedup(this.id, ((((double) (speedup) )) / 100));
			}
		}
		
		
		/// <summary>
		/// Re-checks every registered boost tracker and sends TimeLimitedBoost enter or leave only
		/// when some tracker flipped since the last check: enter if any is applied, leave if none
		/// is.
		/// </summary>
		public virtual void recalculateTimeLimitedBoost(){
			bool recalculated = false;
			bool foundBoost = false;
			object keysIterator = this.timeLimitedBoostsState.keys();
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(keysIterator, "hasNext", 407283053, null))) {
				object key = ((object) (global::haxe.lang.Runtime.callField(keysIterator, "next", 1224901875, null)) );
				bool isApplied = ((global::evtedor.battle.effects.stacked.EffectApplyChecker) (key) ).isApplied();
				if (isApplied) {
					foundBoost = true;
				}
				// Cached state is compared with the live value; the first check after registration
				// always differs from the stored false when the boost is on.
				if ( ! (global::haxe.lang.Runtime.eq(((object) (isApplied) ), this.timeLimitedBoostsState.get(key))) ) {
					recalculated = true;
					this.timeLimitedBoostsState.set(key, isApplied);
				}
			}
			if ((recalculated && ( State.instance.eventHandler != null ))) {
				if (foundBoost) {
					State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.TimeLimitedBoost);
				} else {
					State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.TimeLimitedBoost);
				}
			}
		}
		
		
		/// <summary>
		/// Recomputes move speed in percent from enrage and the stacked boost and penalty, floored
		/// at minUnitMoveSpeedup, then stops or re-plans movement to match.
		/// </summary>
		public virtual void recalculateMoveSpeedup(){
			int speedup = 100;
			if ((this.enrageCount > 0)) {
				speedup += ((global::evtedor.battle.ActionDef) (((global::haxe.ds.StringMap) (object) (State.instance.defs.actions) ).get("enrage")) ).moveSpeedup;
			}
			if ((this.moveSpeedBoostStacked != null)) {
				speedup += this.moveSpeedBoostStacked.moveSpeedBoostPercent;
			}
			if ((this.moveSpeedPenaltyStacked != null)) {
				speedup -= this.moveSpeedPenaltyStacked.moveSpeedBoostPercent;
			}
			if ((speedup < State.instance.defs.minUnitMoveSpeedup)) {
				speedup = State.instance.defs.minUnitMoveSpeedup;
			}
			this.moveSpeedup = speedup;
			// A speedup of 0, possible only when the configured minimum allows it, halts an
			// approaching unit in place and gives up its reserved spot.
			if ((this.moveSpeedup == 0)) {
				if ((((this.state._hx_index == 2) || (this.state._hx_index == 3)))) {
					if (this.targetPosOccupied) {
						State.instance.occupancy.releasePoint(this.targetPosX, this.targetPosY, this.def.cellSize);
						this.targetPosOccupied = false;
					}
					if ((State.instance.eventHandler != null)) {
						State.instance.eventHandler.UnitStop(this.id, new global::evtedor.battle.Vec2f((((double) (this.posX) )) / 8, (((double) (this.posY) )) / 8));
					}
				}
			} else {
				// Any other speed re-plans the current segment at once so its travel time uses the
				// new speed, unless the unit is stunned.
				if ((this.stun.endTime <= State.instance.time)) {
					this.updateSubGoal();
				}
			}
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitMoveSpeedup(this.id, ((((double) (this.moveSpeedup) )) / 100));
			}
		}
		
		
		/// <summary>
		/// Enters the attack state matching the target type, or the matching wait state when this
		/// unit is stunned or smoked or a Unit target is smoked; only a real attack starts the
		/// Shooter and sends attack events.
		/// </summary>
		public virtual void enterAttack(){
			this.exitState();
			global::evtedor.battle.entities.IBattleMember target = this.target;
			global::evtedor.battle.entities.Unit unit = ( (( target is global::evtedor.battle.entities.Unit )) ? (((global::evtedor.battle.entities.Unit) (target) )) : (default(global::evtedor.battle.entities.Unit)) );
			if ((( this.stun.endTime > State.instance.time ) || ( this.smokeCount > 0 ) || ( ( ( unit != default(global::evtedor.battle.entities.Unit) ) && ( unit.smokeCount > 0 ) ) ) )) {
				this.state = ( (( unit != default(global::evtedor.battle.entities.Unit) )) ? (global::evtedor.battle.entities.UnitState.ATTACK_UNIT_WAIT) : (global::evtedor.battle.entities.UnitState.ATTACK_WAIT) );
				return;
			}
			this.state = ( (( unit != default(global::evtedor.battle.entities.Unit) )) ? (global::evtedor.battle.entities.UnitState.ATTACK_UNIT) : (global::evtedor.battle.entities.UnitState.ATTACK) );
			this.shooter.startAttacking(State.instance.time);
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitAttack(this.id);
				if ((this.stats.hitHeal > 0)) {
					State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.HitHeal);
				}
			}
		}
		
		
		/// <summary>
		/// Waits with a building target until smoke and stun are gone; a missing or destroyed
		/// building sends the unit back to approach.
		/// </summary>
		public virtual void updateAttackWait(){
			global::evtedor.battle.entities.Building b = ((global::evtedor.battle.entities.Building) (this.target) );
			if ((( b == default(global::evtedor.battle.entities.Building) ) || ( b.health <= 0 ))) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			if ((( this.smokeCount <= 0 ) && ( this.stun.endTime <= State.instance.time ) )) {
				this.enterAttack();
				return;
			}
		}
		
		
		/// <summary>
		/// Waits with a unit target: invalid targets or targets beyond rangeMaxSq restart the
		/// approach, and the attack resumes once neither side is smoked and this unit is not
		/// stunned.
		/// </summary>
		public virtual void updateAttackUnitWait(){
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (this.target) );
			if ((((( ( unit == default(global::evtedor.battle.entities.Unit) ) || ( unit.health <= 0 ) ) || ((((object) (unit.state) == ((object) (global::evtedor.battle.entities.UnitState.INACTIVE) ))))) || ((((object) (unit.state) == ((object) (global::evtedor.battle.entities.UnitState.RETREATED) ))))) || ((((object) (unit.state) == ((object) (global::evtedor.battle.entities.UnitState.SPAWN_UNITS) ))))) ) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			int distDX = ( this.posX - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) ) );
			int distDY = ( this.posY - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) ) );
			if ((( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) > this.def.rangeMaxSq)) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			if ((( ( ( ( this.smokeCount <= 0 ) && ( unit.smokeCount <= 0 ) ) ) && ( this.stun.endTime <= State.instance.time ) ) )) {
				this.enterAttack();
				return;
			}
		}
		
		
		/// <summary>
		/// Attacking a building: retarget when it is gone or a closer enemy appears, fall back to
		/// waiting on smoke or stun, otherwise let the Shooter advance by time.
		/// </summary>
		public virtual void updateAttack(){
			global::evtedor.battle.entities.Building b = ((global::evtedor.battle.entities.Building) (this.target) );
			if ((( b == default(global::evtedor.battle.entities.Building) ) || ( b.health <= 0 ))) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			if (this._refreshTarget()) {
				return;
			}
			// enterAttack re-checks the conditions and moves the unit into ATTACK_WAIT.
			if ((( this.smokeCount > 0 ) || ( this.stun.endTime > State.instance.time ) )) {
				this.enterAttack();
				return;
			}
			this.shooter.update(State.instance.time);
		}
		
		
		/// <summary>
		/// A unit can be attacked while alive and not INACTIVE or RETREATED; unlike the approach
		/// checks, a target in SPAWN_UNITS passes.
		/// </summary>
		public virtual bool canAttackUnit(global::evtedor.battle.entities.Unit target){
			if (( ( ( ( target != default(global::evtedor.battle.entities.Unit) ) && ( target.health > 0 ) ) && ((((object) (target.state) != ((object) (global::evtedor.battle.entities.UnitState.INACTIVE) ))))) && ((((object) (target.state) != ((object) (global::evtedor.battle.entities.UnitState.RETREATED) ))))) ) {
				return true;
			} else {
				return false;
			}
		}
		
		
		/// <summary>
		/// Attacking a unit: like updateAttack, plus a range check against rangeMaxSq and the
		/// target's own smoke.
		/// </summary>
		public virtual void updateAttackUnit(){
			global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (this.target) );
			if ( ! (this.canAttackUnit(unit)) ) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			if (this._refreshTarget()) {
				return;
			}
			int distDX = ( this.posX - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) ) );
			int distDY = ( this.posY - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) ) );
			if ((( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) > this.def.rangeMaxSq)) {
				this.enterApproach(default(global::evtedor.battle.entities.IBattleMember));
				return;
			}
			if ((( this.smokeCount > 0 ) || ( unit.smokeCount > 0 ) || ( this.stun.endTime > State.instance.time ) )) {
				this.enterAttack();
				return;
			}
			this.shooter.update(State.instance.time);
		}
		
		
		public virtual void burstStarted(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitFireStart(this.id);
			}
		}
		
		
		public virtual void burstEnded(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitFireEnd(this.id);
			}
		}
		
		
		/// <summary>
		/// Fires at the current target according to state index: 6 shoots a building, 7 a unit, any
		/// other state does nothing.
		/// </summary>
		public virtual void shoot(){
			switch (this.state._hx_index) {
				case 6:
				{
					this.makeShot(((global::evtedor.battle.entities.Building) (this.target) ));
					break;
				}
				
				
				case 7:
				{
					this.makeShotAtUnit(((global::evtedor.battle.entities.Unit) (this.target) ));
					break;
				}
				
				
				default:
				{
					break;
				}
				
			}
		}
		
		
		/// <summary>
		/// Shows a missed shot: projectile time is distance * 1000 / projectileSpeed (distance 40
		/// at speed 200 gives 200), and a timeout is scheduled for when it would land.
		/// </summary>
		public virtual void miss(){
			global::evtedor.battle.entities.Unit me = this;
			int projSpeed = this.def.projectileSpeed;
			int distDX = ( this.posX - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) ) );
			int distDY = ( this.posY - ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) ) );
			int projTime = ( ( ( ( ( ( ((int) (System.Math.Sqrt(( ( ( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) )) ))) )) * 1000 ) / projSpeed )) );
			int projHitTime = ( State.instance.time + projTime );
			// With an event handler the timeout callback carries the target point for the shot
			// visuals; without one a single shared callback instance is created lazily and reused.
			if ((State.instance.eventHandler != null)) {
				global::evtedor.battle.Vec2f targPos = new global::evtedor.battle.Vec2f((((double) (((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) )) )) / 8, (((double) (((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) )) )) / 8);
				State.instance.eventHandler.UnitShotAt(this.id, targPos, projTime);
				State.instance.scheduler.addTimeout(projHitTime, new global::evtedor.battle.entities.Unit_miss_1103__Fun(targPos, me));
			} else {
				if ((global::evtedor.battle.entities.Unit_miss_1107__Fun.__hx_current == null)) {
					global::evtedor.battle.entities.Unit_miss_1107__Fun.__hx_current = new global::evtedor.battle.entities.Unit_miss_1107__Fun();
				}
				State.instance.scheduler.addTimeout(projHitTime, global::evtedor.battle.entities.Unit_miss_1107__Fun.__hx_current);
			}
		}
		
		
		/// <summary>
		/// Clears the crit flag set while computing the damage of the last shot.
		/// </summary>
		public virtual void afterShot(){
			this.hasCrit = false;
		}
		
		
		/// <summary>
		/// Attack states show HitHeal while attacking, so leaving them ends that visual.
		/// </summary>
		public virtual void exitAttack(){
			if ((( this.stats.hitHeal > 0 ) && ( State.instance.eventHandler != null ))) {
				State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.HitHeal);
			}
		}
		
		
		/// <summary>
		/// Damage for one shot: base plus damage boost, plus berserk bonuses on that boosted base,
		/// plus crits that each add a share of the pre-crit amount.
		/// </summary>
		public virtual int getDamageInstance(){
			int baseDamage = this.stats.damage;
			if (this.damageBoost != null) {
				baseDamage += this.damageBoost.getAdditionalDamage(baseDamage);
			}
			int damageInstance = baseDamage;
			if ((this.berserk != null)) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.berserk;
					while ((_g < _g1.length)) {
						global::evtedor.battle.entities.BerserkInstance ability = ((global::evtedor.battle.entities.BerserkInstance) (_g1.__get(_g)) );
						_g++;
						// Each berserk ability adds base * damageAdd * count / 100; base 120 with
						// damageAdd 10 and 3 stacks adds 36.
						damageInstance += ( (( ability.count == 0 )) ? (0) : (((int) (( baseDamage * ( ( ((double) (( ability.stats.damageAdd * ability.count )) ) / 100 ) )) ) )) );
					}
				}
			}
			if ((this.stats.crit != null)) {
				// Crits are measured from the pre-crit damage, so they add up but do not compound:
				// 156 with a 50 multiplier adds 78 for 234, and a second such crit adds another
				// 78.
				int critDamage = damageInstance;
				int _g1 = 0;
				global::haxe.root.Array _g = this.stats.crit;
				while ((_g1 < _g.length)) {
					global::evtedor.battle.CritStats ability = ((global::evtedor.battle.CritStats) (_g.__get(_g1)) );
					_g1++;
					State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
					if (( ( ( ( State.instance.random * 100 ) ) / 233280 ) < ability.chance )) {
						damageInstance += ((int) (( critDamage * ( ( ((double) (System.Convert.ToDouble(ability.multiplier)) ) / 100.0 ) )) ) );
						this.hasCrit = true;
					}
				}
			}
			return damageInstance;
		}
		
		
		/// <summary>
		/// Fires at a building: flight time from distance and projectile speed, damage fixed now,
		/// and a timeout that applies it on arrival; later buffs do not change a shot already in
		/// flight.
		/// </summary>
		public virtual void makeShot(global::evtedor.battle.entities.Building target){
			global::evtedor.battle.entities.Unit me = this;
			int projSpeed = this.def.projectileSpeed;
			int distDX = ( this.posX - target.posX );
			int distDY = ( this.posY - target.posY );
			int projTime = ( ( ( ( ( ( ((int) (System.Math.Sqrt(( ( ( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) )) ))) )) * 1000 ) / projSpeed )) );
			int damageInstance = this.getDamageInstance();
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitShotOn(this.id, target.id, projTime, this.hasCrit);
			}
			State.instance.scheduler.addTimeout(( State.instance.time + projTime ), new global::evtedor.battle.entities.Unit_makeShot_1168__Fun(target, damageInstance, me));
		}
		
		
		/// <summary>
		/// Same as makeShot but aimed at a unit; the target's position at firing time sets the
		/// flight time.
		/// </summary>
		public virtual void makeShotAtUnit(global::evtedor.battle.entities.Unit target){
			global::evtedor.battle.entities.Unit me = this;
			int projSpeed = this.def.projectileSpeed;
			int distDX = ( this.posX - target.posX );
			int distDY = ( this.posY - target.posY );
			int projTime = ( ( ( ( ( ( ((int) (System.Math.Sqrt(( ( ( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) )) ))) )) * 1000 ) / projSpeed )) );
			int damageInstance = this.getDamageInstance();
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitShotOn(this.id, target.id, projTime, this.hasCrit);
			}
			State.instance.scheduler.addTimeout(( State.instance.time + projTime ), new global::evtedor.battle.entities.Unit_makeShotAtUnit_1178__Fun(target, damageInstance, me));
		}
		
		
		/// <summary>
		/// Applies an effect to a living unit: stackable effects go to their lazily created
		/// trackers, temporary ones to the TemporaryEffects container by type number.
		/// </summary>
		public virtual void applyEffect(global::evtedor.battle.effects.Effect effect){
			if ((this.health <= 0)) {
				return;
			}
			switch (effect._hx_index) {
				case 0:
				{
					switch (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect._hx_index) {
						case 0:
						{
							this.applyDamageMissChance(((global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ((global::evtedor.battle.effects.StackableEffect_MissChance) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).chance, ((global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
							break;
						}
						
						
						case 1:
						{
							this.applyDamageAttackSlow(((global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ((global::evtedor.battle.effects.StackableEffect_AttackSlow) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).percent, ((global::evtedor.battle.effects.StackableEffect_AttackSlow) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).freeze, ((global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
							break;
						}
						
						
						case 2:
						{
							this.applyDamageBoost(((global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ((global::evtedor.battle.effects.StackableEffect_DamageBoost) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).percent, ((global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
							break;
						}
						
						
						case 3:
						{
							this.applyArmorBoostStackable(((global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ((global::evtedor.battle.effects.StackableEffect_ArmorBoostStackable) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).percent, ((global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
							break;
						}
						
						
						case 4:
						{
							this.applyArmorPenaltyStackable(((global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ((global::evtedor.battle.effects.StackableEffect_ArmorPenaltyStackable) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).percent, ((global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
							break;
						}
						
						
						case 5:
						{
							this.applyMoveSpeedBosstStackable(((global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ((global::evtedor.battle.effects.StackableEffect_MoveSpeedBoost) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).percent, ((global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
							break;
						}
						
						
						case 6:
						{
							this.applyMoveSpeedPenaltyStackable(((global::evtedor.battle.effects.Effect_Stackable) (effect) ).id, ((global::evtedor.battle.effects.StackableEffect_MoveSpeedPenalty) (((global::evtedor.battle.effects.Effect_Stackable) (effect) ).effect) ).percent, ((global::evtedor.battle.effects.Effect_Stackable) (effect) ).duration);
							break;
						}
						
						
					}
					
					break;
				}
				
				
				case 1:
				{
					switch (((global::evtedor.battle.effects.Effect_Temporary) (effect) ).effect) {
						case 0:
						{
							if ((this.effects == default(global::evtedor.battle.effects.TemporaryEffects))) {
								this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, (Scheduler) State.instance.scheduler);
							}
							this.effects.addEffect(0, ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
							break;
						}
						
						
						case 1:
						{
							// A freeze also schedules an armor penalty of
							// State.instance.freezeArmorReduction for the same duration and
							// records it so removeEffect can cancel it early.
							int duration = ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration;
							if ((this.effects == default(global::evtedor.battle.effects.TemporaryEffects))) {
								this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, (Scheduler) State.instance.scheduler);
							}
							this.effects.addEffect(1, duration);
							ArmorPenaltyApplier armorPenaltyApplier = new ArmorPenaltyApplier(State.instance.freezeArmorReduction, this.armor);
							State.instance.scheduler.applyEffect(armorPenaltyApplier, duration);
							this.freezeAppliers.push(armorPenaltyApplier);
							break;
						}
						
						
						case 2:
						{
							if ((this.effects == default(global::evtedor.battle.effects.TemporaryEffects))) {
								this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, (Scheduler) State.instance.scheduler);
							}
							this.effects.addEffect(2, ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
							break;
						}
						
						
						case 3:
						{
							if ((this.effects == default(global::evtedor.battle.effects.TemporaryEffects))) {
								this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, (Scheduler) State.instance.scheduler);
							}
							this.effects.addEffect(3, ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
							break;
						}
						
						
						case 4:
						{
							if ((this.effects == default(global::evtedor.battle.effects.TemporaryEffects))) {
								this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, (Scheduler) State.instance.scheduler);
							}
							this.effects.addEffect(4, ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
							break;
						}
						
						
						case 5:
						{
							if ((this.effects == default(global::evtedor.battle.effects.TemporaryEffects))) {
								this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, (Scheduler) State.instance.scheduler);
							}
							this.effects.addEffect(5, ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).duration);
							break;
						}
						
						
					}
					
					break;
				}
				
				
			}
		}
		
		
		/// <summary>
		/// Only the temporary freeze can be removed early: it is taken out of the container, all
		/// recorded freeze armor penalties are cancelled and the stun ends; any other effect is
		/// only logged.
		/// </summary>
		public virtual void removeEffect(global::evtedor.battle.effects.Effect effect){
			if ((this.health <= 0)) {
				return;
			}
			switch (effect._hx_index) {
				case 1:
				{
					if ((( ((global::evtedor.battle.effects.Effect_Temporary) (effect) ).effect == 1 ))) {
						if ((this.effects == default(global::evtedor.battle.effects.TemporaryEffects))) {
							this.effects = new global::evtedor.battle.effects.TemporaryEffects(this, (Scheduler) State.instance.scheduler);
						}
						this.effects.removeEffect(1);
						{
							int _g = 0;
							int _g1 = this.freezeAppliers.length;
							while ((_g < _g1)) {
								int i = _g++;
								State.instance.scheduler.removeEffect(((global::evtedor.battle.effects.EffectApplier) (this.freezeAppliers.__get(i)) ));
							}
						}
						// The list is replaced after cancelling so stale appliers are not
						// cancelled twice.
						this.freezeAppliers = new global::haxe.root.Array(new object[0]);
						this.cancelStun();
					} else {
						global::haxe.Log.trace.__hx_invoke2_o(0, global::haxe.lang.Runtime.concat("removeEffect can't be done for unit. effect: ", global::haxe.root.Std.@string(effect)), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"removeEffect", "evtedor.battle.entities.Unit", "Unit.hx"}, new int[]{1981972957}, new double[]{1231}));
					}
					break;
				}
				
				
				default:
				{
					global::haxe.Log.trace.__hx_invoke2_o(0, global::haxe.lang.Runtime.concat("removeEffect can't be done for unit. effect: ", global::haxe.root.Std.@string(effect)), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"removeEffect", "evtedor.battle.entities.Unit", "Unit.hx"}, new int[]{1981972957}, new double[]{1231}));
					break;
				}
				
			}
		}
		
		
		/// <summary>
		/// The first application registers the tracker in timeLimitedBoostsState as not applied, so
		/// the following recalculation sees the change and emits the enter event.
		/// </summary>
		public virtual void applyDamageBoost(int id, int percent, int duration){
			if ((this.damageBoost == default(global::evtedor.battle.effects.stacked.DamageBoost))) {
				this.damageBoost = new global::evtedor.battle.effects.stacked.DamageBoost();
				this.timeLimitedBoostsState.set(this.damageBoost, false);
			}
			if (this.damageBoost.apply(State.instance.time, id, percent, duration)) {
				this.recalculateTimeLimitedBoost();
			}
		}
		
		
		/// <summary>
		/// Penalties are not registered as time-limited boosts, so they never drive the
		/// TimeLimitedBoost effect state; the tracker's return value is ignored here.
		/// </summary>
		public virtual void applyArmorPenaltyStackable(int id, int percent, int duration){
			if ((this.armorPenaltyStacked == default(global::evtedor.battle.effects.stacked.ArmorBoostStacked))) {
				this.armorPenaltyStacked = new global::evtedor.battle.effects.stacked.ArmorBoostStacked();
			}
			this.armorPenaltyStacked.apply(State.instance.time, id, new ArmorPenaltyApplier(percent, this.armor), duration);
		}
		
		
		public virtual void applyArmorBoostStackable(int id, int percent, int duration){
			if ((this.armorBoostStacked == default(global::evtedor.battle.effects.stacked.ArmorBoostStacked))) {
				this.armorBoostStacked = new global::evtedor.battle.effects.stacked.ArmorBoostStacked();
				this.timeLimitedBoostsState.set(this.armorBoostStacked, false);
			}
			if (this.armorBoostStacked.apply(State.instance.time, id, new ArmorBoostApplier(percent, this.armor, false), duration)) {
				this.recalculateTimeLimitedBoost();
			}
		}
		
		
		/// <summary>
		/// A changed move-speed penalty takes effect through recalculateMoveSpeedup right away.
		/// </summary>
		public virtual void applyMoveSpeedPenaltyStackable(int id, int percent, int duration){
			if ((this.moveSpeedPenaltyStacked == default(global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked))) {
				this.moveSpeedPenaltyStacked = new global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked();
			}
			if (this.moveSpeedPenaltyStacked.apply(State.instance.time, id, percent, duration)) {
				this.recalculateMoveSpeedup();
			}
		}
		
		
		/// <summary>
		/// A move-speed boost is both a time-limited boost and a speed change, so both
		/// recalculations run.
		/// </summary>
		public virtual void applyMoveSpeedBosstStackable(int id, int percent, int duration){
			if ((this.moveSpeedBoostStacked == default(global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked))) {
				this.moveSpeedBoostStacked = new global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked();
				this.timeLimitedBoostsState.set(this.moveSpeedBoostStacked, false);
			}
			if (this.moveSpeedBoostStacked.apply(State.instance.time, id, percent, duration)) {
				this.recalculateTimeLimitedBoost();
				this.recalculateMoveSpeedup();
			}
		}
		
		
		/// <summary>
		/// A changed attack slow affects shot speed and the slow and freeze visuals.
		/// </summary>
		public virtual void applyDamageAttackSlow(int id, int percent, bool freeze, int duration){
			if ((this.damageAttackSlow == default(global::evtedor.battle.effects.stacked.DamageAttackSlow))) {
				this.damageAttackSlow = new global::evtedor.battle.effects.stacked.DamageAttackSlow();
			}
			if (this.damageAttackSlow.apply(State.instance.time, id, percent, freeze, duration)) {
				this.recalculateShotSpeedup();
				this.recalculateAttackSlow();
			}
		}
		
		
		public virtual void applyDamageMissChance(int id, int percent, int duration){
			if ((this.damageMissChance == default(global::evtedor.battle.effects.stacked.DamageMissChance))) {
				this.damageMissChance = new global::evtedor.battle.effects.stacked.DamageMissChance();
			}
			if (this.damageMissChance.apply(State.instance.time, id, percent, duration)) {
				this.recalculateMissChance();
			}
		}
		
		
		/// <summary>
		/// Copies the tracker's miss chance into the Shooter, 0 when no tracker exists, and reports
		/// the effect state only when crossing between zero and positive.
		/// </summary>
		public virtual void recalculateMissChance(){
			int missChance = 0;
			if ((this.damageMissChance != default(global::evtedor.battle.effects.stacked.DamageMissChance))) {
				missChance = this.damageMissChance.missChance;
			}
			int prevMissChance = this.shooter.missChance;
			this.shooter.missChance = missChance;
			if ((State.instance.eventHandler != null)) {
				if ((( prevMissChance <= 0 ) && ( missChance > 0 ))) {
					State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.MissChance);
				} else {
					if ((( prevMissChance > 0 ) && ( missChance <= 0 ))) {
						State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.MissChance);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Damages one target with this unit's damage source and itself as source entity, which
		/// lets the target reflect, then rolls each chance effect separately and applies those that
		/// succeed.
		/// </summary>
		public virtual int damageTarget(global::evtedor.battle.entities.Target target, int damage){
			int appliedDamage = target.takeDamage(damage, this.def.damageSource, ((global::evtedor.battle.entities.Target) (this) ));
			if ((this.damageChanceEffects != null)) {
				global::haxe.root.Array _g = this.damageChanceEffects;
				{
					int _g1 = 0;
					while ((_g1 < _g.length)) {
						global::evtedor.battle.effects.ChanceEffect effect = ((global::evtedor.battle.effects.ChanceEffect) (_g.__get(_g1)) );
						_g1++;
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						if (( ( ( ( State.instance.random * 100 ) ) / 233280 ) < effect.getChance() )) {
							target.applyEffect(effect.effect);
						}
					}
				}
			}
			return appliedDamage;
		}
		
		
		/// <summary>
		/// Damages every target with the same amount and sums what they took; each chance effect
		/// rolls once and then applies to all targets or none.
		/// </summary>
		public virtual int damageMultipleTargets(global::haxe.root.Array targets, int damage){
			int appliedDamage = 0;
			{
				int _g1 = 0;
				int _g = targets.length;
				while ((_g1 < _g)) {
					int i = _g1++;
					appliedDamage += ((global::evtedor.battle.entities.Target) (targets.__get(i)) ).takeDamage(damage, this.def.damageSource, ((global::evtedor.battle.entities.Target) (this) ));
				}
			}
			if ((this.damageChanceEffects != null)) {
				global::haxe.root.Array _g2 = this.damageChanceEffects;
				{
					int _g3 = 0;
					while ((_g3 < _g2.length)) {
						global::evtedor.battle.effects.ChanceEffect effect = ((global::evtedor.battle.effects.ChanceEffect) (_g2.__get(_g3)) );
						_g3++;
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						if (( ( ( ( State.instance.random * 100 ) ) / 233280 ) < effect.getChance() )) {
							{
								int _g4 = 0;
								int _g5 = targets.length;
								while ((_g4 < _g5)) {
									int i1 = _g4++;
									((global::evtedor.battle.entities.Target) (targets.__get(i1)) ).applyEffect(effect.effect);
								}
							}
						}
					}
				}
			}
			return appliedDamage;
		}
		
		
		/// <summary>
		/// After a shot lands: each splash ability rolls and may splash around the impact point,
		/// then hit-heal restores a share of the damage dealt when below full health.
		/// </summary>
		public virtual void shotDone(int outgoingDamageInstance, int totalAppliedDamage, int posX, int posY, int radiusSq){
			if ((this.stats.splash != null)) {
				bool anySplash = false;
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.stats.splash;
					while ((_g < _g1.length)) {
						global::evtedor.battle.SplashStats ability = ((global::evtedor.battle.SplashStats) (_g1.__get(_g)) );
						_g++;
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						if (( ( ( ( State.instance.random * 100 ) ) / 233280 ) < ability.chance )) {
							anySplash = true;
							this.makeSplashDamage(outgoingDamageInstance, posX, posY, radiusSq, ability);
						}
					}
				}
				if ((anySplash && ( State.instance.eventHandler != null ))) {
					State.instance.eventHandler.UnitSplash(this.id);
				}
			}
			if ((( this.health < this.stats.health ) && ( this.stats.hitHeal > 0 ) )) {
				// Hit-heal is a percent of damage applied: 200 dealt with hitHeal 10 heals 20.
				this.changeHealth(((int) (( totalAppliedDamage * ( ( ((double) (System.Convert.ToDouble(this.stats.hitHeal)) ) / 100.0 ) )) ) ));
			}
		}
		
		
		/// <summary>
		/// Sums damage dealt by a query callback that writes into a shared one-element array, since
		/// the callback cannot return a value through query.
		/// </summary>
		public virtual int splashDamageUnits(global::evtedor.battle.UnitCollection units, int posX, int posY, int damage, int minRangeSq, int maxRangeSq, int queryRangeSq){
			global::evtedor.battle.entities.Unit me = this;
			int[] totalAppliedDamage = new int[]{0};
			units.query(posX, posY, queryRangeSq, new global::evtedor.battle.entities.Unit_splashDamageUnits_1360__Fun(queryRangeSq, posY, posX, minRangeSq, maxRangeSq, damage, totalAppliedDamage, me), null);
			return totalAppliedDamage[0];
		}
		
		
		/// <summary>
		/// Splash damage is damageInstance * damageMultiplier / 100 over the ring between the
		/// direct-hit radius and the splash radius; nothing happens when the splash radius is not
		/// larger.
		/// </summary>
		public virtual void makeSplashDamage(int damageInstance, int posX, int posY, int radiusSq, global::evtedor.battle.SplashStats splash){
			global::evtedor.battle.entities.Unit me = this;
			int splashDamage = ((int) (( damageInstance * ( ( ((double) (System.Convert.ToDouble(splash.damageMultiplier)) ) / 100.0 ) )) ) );
			int rangeSq = ( splash.radius * splash.radius );
			int querySize = ( splash.radius + 8 );
			int queryRangeSq = ( querySize * querySize );
			// Defenders splash attackers only; hit-heal on splash applies only when the ring was
			// processed.
			if (this.get_defender()) {
				if ((rangeSq > radiusSq)) {
					int totalAppliedDamage = this.splashDamageUnits(State.instance.attackers, posX, posY, splashDamage, radiusSq, rangeSq, queryRangeSq);
					if ((( this.health < this.stats.health ) && ( this.stats.hitHeal > 0 ) )) {
						this.changeHealth(((int) (( totalAppliedDamage * ( ( ((double) (System.Convert.ToDouble(this.stats.hitHeal)) ) / 100.0 ) )) ) ));
					}
				}
			} else {
				// Attackers splash defenders and map objects, adding both totals into one shared
				// counter for hit-heal.
				int[] attackersTotalAppliedDamage = new int[]{0};
				if ((rangeSq > radiusSq)) {
					attackersTotalAppliedDamage[0] += this.splashDamageUnits(State.instance.defenders, posX, posY, splashDamage, radiusSq, rangeSq, queryRangeSq);
					State.instance.objects.query(posX, posY, queryRangeSq, new global::evtedor.battle.entities.Unit_makeSplashDamage_1388__Fun(rangeSq, queryRangeSq, radiusSq, posY, posX, splashDamage, attackersTotalAppliedDamage, me), null);
				}
				if ((( this.health < this.stats.health ) && ( this.stats.hitHeal > 0 ) )) {
					this.changeHealth(((int) (( attackersTotalAppliedDamage[0] * ( ( ((double) (System.Convert.ToDouble(this.stats.hitHeal)) ) / 100.0 ) )) ) ));
				}
			}
		}
		
		
		/// <summary>
		/// Picks an attacker's target from the squad's candidate list: keeps the two nearest, drops
		/// the second unless it is within the nearest distance plus 16, then chooses one of those
		/// left at random.
		/// </summary>
		public virtual global::evtedor.battle.entities.IBattleMember selectAttackerTarget(){
			this.nextScan = ( State.instance.time + this.def.targetUpdatePeriod );
			int numClosest = 0;
			global::evtedor.battle.entities.IBattleMember[] closest = new global::evtedor.battle.entities.IBattleMember[]{default(global::evtedor.battle.entities.IBattleMember), default(global::evtedor.battle.entities.IBattleMember)};
			int[] closeDistsSq = new int[]{0, 0};
			global::evtedor.battle.entities.IBattleMember[] members = this.squad.getTargets();
			if (( ( members == null ) || ( members.Length <= 0 ) )) {
				return default(global::evtedor.battle.entities.IBattleMember);
			}
			for (int _g = 0; _g < members.Length; _g++) {
				global::evtedor.battle.entities.IBattleMember member = members[_g];
				int distDX = ( this.posX - ((int) (global::haxe.lang.Runtime.getField_f(member, "posX", 1247577156, true)) ) );
				int distDY = ( this.posY - ((int) (global::haxe.lang.Runtime.getField_f(member, "posY", 1247577157, true)) ) );
				int distSq = ( ( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) );
				// Insertion sort into two slots ordered by distance; while filling, each new entry
				// takes the next free slot before sorting, and once both are full farther
				// candidates are skipped.
				if ((numClosest < 2)) {
					closest[numClosest] = default(global::evtedor.battle.entities.IBattleMember);
					closeDistsSq[numClosest] = 0;
					numClosest++;
				} else {
					if ((distSq >= closeDistsSq[(numClosest - 1)])) {
						continue;
					}
				}
				int pos = ( numClosest - 1 );
				while ((( pos != 0 ) && ( distSq < closeDistsSq[(pos - 1)] ) )) {
					closeDistsSq[pos] = closeDistsSq[(pos - 1)];
					closest[pos] = closest[(pos - 1)];
					pos--;
				}
				closeDistsSq[pos] = distSq;
				closest[pos] = member;
			}
			// Tolerance band around the nearest: nearest 10 away gives range 26, so a second at 30
			// (900 > 676) is dropped while one at about 22 (500) stays and the pick becomes 50/50.
			int range = ( ((int) (System.Math.Sqrt(( ((double) (System.Convert.ToDouble(closeDistsSq[0])) ) ))) ) + 16 );
			int rangeSq = ( range * range );
			// The nearest always stays inside the band, so at least one candidate remains for the
			// roll.
			while ((closeDistsSq[(numClosest - 1)] > rangeSq)) {
				numClosest--;
			}
			State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
			// random * count / 233280 maps the seed to an index from 0 to count-1.
			int targIndex = ( ( ( ( State.instance.random * numClosest ) ) / 233280 ) );
			return closest[targIndex];
		}
		
		
		/// <summary>
		/// Picks a defender's target among attackers within aggroRangeSq, using four candidate
		/// slots whose best distances start at the aggro radius, and chooses one of the collected
		/// ones at random; none found returns null.
		/// </summary>
		public virtual global::evtedor.battle.entities.IBattleMember selectDefenderTarget(){
			global::evtedor.battle.entities.Unit me = this;
			this.nextScan = ( State.instance.time + this.def.targetUpdatePeriod );
			int[] numClosest = new int[]{0};
			int[] closeDistsSq = new int[]{this.def.aggroRangeSq};
			global::evtedor.battle.entities.Unit[] closest = new global::evtedor.battle.entities.Unit[]{default(global::evtedor.battle.entities.Unit), default(global::evtedor.battle.entities.Unit), default(global::evtedor.battle.entities.Unit), default(global::evtedor.battle.entities.Unit)};
			int[] bestDistsSq = new int[]{0, 0, 0, 0};
			{
				int _g = 0;
				while ((_g < 4)) {
					int i = _g++;
					bestDistsSq[i] = closeDistsSq[0];
				}
			}
			State.instance.attackers.query(this.posX, this.posY, closeDistsSq[0], new global::evtedor.battle.entities.Unit_selectDefenderTarget_1458__Fun(closeDistsSq, numClosest, bestDistsSq, closest, me), null);
			// The callback may count more than four; only four slots exist, so the count is capped
			// before indexing.
			if ((4 < numClosest[0])) {
				numClosest[0] = 4;
			}
			if ((numClosest[0] <= 0)) {
				return default(global::evtedor.battle.entities.IBattleMember);
			}
			State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
			int targIndex = ( ( ( ( State.instance.random * numClosest[0] ) ) / 233280 ) );
			return closest[targIndex];
		}
		
		
		public virtual bool isTargetingObj(global::evtedor.battle.entities.IBattleMember obj){
			return ( this.target == obj );
		}
		
		
		/// <summary>
		/// Healers are recognised by these battleType strings.
		/// </summary>
		public virtual bool isHealer(){
			return ( ( ( this.def.battleType == "Medic" ) || ( this.def.battleType == "ArmoredCar" ) ) );
		}
		
		
		/// <summary>
		/// Replaces the target with newTarget or an automatic choice. With none found, attackers
		/// deactivate and defenders return home; otherwise the new target is announced and, if the
		/// unit can move, a position near it is planned.
		/// </summary>
		public virtual void updateTarget(global::evtedor.battle.entities.IBattleMember newTarget){
			this.cancelTarget();
			if ((newTarget != null)) {
				this.target = newTarget;
			} else {
				if (this.get_defender()) {
					this.target = this.selectDefenderTarget();
				} else {
					this.target = this.selectAttackerTarget();
				}
				if ((this.target == default(global::evtedor.battle.entities.IBattleMember))) {
					if ( ! (this.get_defender()) ) {
						this.deactivate();
					} else {
						// Within 8 (8² = 64) of home a defender becomes IDLE; farther away it is
						// ordered home with range 8.
						int distDX = ( this.defenderPos.x - this.posX );
						int distDY = ( this.defenderPos.y - this.posY );
						if ((( ( distDX * distDX ) + ( distDY * distDY ) ) <= 64)) {
							this.state = global::evtedor.battle.entities.UnitState.IDLE;
							if ((State.instance.eventHandler != null)) {
								State.instance.eventHandler.UnitStop(this.id, new global::evtedor.battle.Vec2f((((double) (this.posX) )) / 8, (((double) (this.posY) )) / 8));
							}
						} else {
							this.orderTargetPos(this.defenderPos.x, this.defenderPos.y, 8);
						}
					}
					return;
				}
			}
			if ((State.instance.eventHandler != null)) {
				if ((this.target is global::evtedor.battle.entities.Unit)) {
					State.instance.eventHandler.UnitTargetUnit(this.id, ((global::evtedor.battle.entities.Unit) (this.target) ).id);
				} else {
					// A non-Unit target is reported as a building.
					State.instance.eventHandler.UnitTargetObject(this.id, ((global::evtedor.battle.entities.Building) (this.target) ).id);
				}
			}
			// While stunned or at zero speed no position is planned; leaveStun or a speed change
			// plans it later.
			if ((( this.stun.endTime <= State.instance.time ) && ( this.moveSpeedup != 0 ) )) {
				this.updateTargetPos();
			}
		}
		
		
		/// <summary>
		/// Rate-limited check for a closer enemy; returns true when it switched target, so the
		/// caller skips the rest of this tick.
		/// </summary>
		public virtual bool _refreshTarget(){
			// Forced targets, units without a scan period and units whose next scan is still ahead
			// are not refreshed.
			if ((((this.forceTarget || ( this.def.targetUpdatePeriod <= 0 )) || ( this.nextScan > State.instance.time )))) {
				return false;
			}
			// The next scan is scheduled before the retreat check, so a retreating unit also waits
			// a full period.
			this.nextScan = ( State.instance.time + this.def.targetUpdatePeriod );
			if (this.retreating) {
				return false;
			}
			global::evtedor.battle.entities.IBattleMember newTarget = this.refreshTarget();
			if ((( newTarget != null ) && ( this.target != newTarget ) )) {
				this.enterApproach(newTarget);
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// For an attacker with a target, queries defenders strictly within the current target's
		/// distance and returns whatever the callback stores; defenders and units without a target
		/// get null.
		/// </summary>
		public virtual global::evtedor.battle.entities.IBattleMember refreshTarget(){
			global::evtedor.battle.entities.Unit me = this;
			if ((( this.get_defender() ) || ( this.target == default(global::evtedor.battle.entities.IBattleMember) ))) {
				return default(global::evtedor.battle.entities.IBattleMember);
			}
			int closeDistSq = 0;
			int x2 = ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) );
			int y2 = ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) );
			int x1 = this.posX;
			int y1 = this.posY;
			int cathetusSum = 0;
			int cathetus_1 = 0;
			int cathetus_2 = ( x1 - x2 );
			cathetus_1 = ( cathetus_2 * cathetus_2 );
			int cathetus_21 = 0;
			int cathetus_22 = ( y1 - y2 );
			cathetus_21 = ( cathetus_22 * cathetus_22 );
			cathetusSum = ( cathetus_1 + cathetus_21 );
			// Squared distance to the current target, e.g. 30 away gives 900, which becomes the
			// query radius.
			closeDistSq = cathetusSum;
			int[] maxDistSq = new int[]{closeDistSq};
			global::evtedor.battle.entities.Unit[] result = new global::evtedor.battle.entities.Unit[]{default(global::evtedor.battle.entities.Unit)};
			State.instance.defenders.query(this.posX, this.posY, maxDistSq[0], new global::evtedor.battle.entities.Unit_refreshTarget_1565__Fun(result, maxDistSq, me), null);
			return result[0];
		}
		
		
		/// <summary>
		/// Clears the target and the forced flag; UnitCancelTarget is sent only if there was a
		/// target and this unit is alive.
		/// </summary>
		public virtual void cancelTarget(){
			if ((( this.target != default(global::evtedor.battle.entities.IBattleMember) ) && ( this.health > 0 ) && ( State.instance.eventHandler != null ) )) {
				State.instance.eventHandler.UnitCancelTarget(this.id);
			}
			this.target = default(global::evtedor.battle.entities.IBattleMember);
			this.forceTarget = false;
		}
		
		
		/// <summary>
		/// Chooses where to stand to hit the target: stays put when already within rangeMax (both
		/// ranges widened by half a building's size), otherwise moves to free space at about
		/// rangeMin from the target.
		/// </summary>
		public virtual void updateTargetPos(){
			this.orgTargetX = ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) );
			this.orgTargetY = ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) );
			int distDX = ( ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) ) - this.posX );
			int distDY = ( ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) ) - this.posY );
			int rangeMin = this.def.rangeMin;
			int rangeMax = this.def.rangeMax;
			global::evtedor.battle.entities.Building b = ( ((object) (this.target) ) as global::evtedor.battle.entities.Building );
			if ((b != default(global::evtedor.battle.entities.Building))) {
				rangeMax += ( b.size / 2 );
				rangeMin += ( b.size / 2 );
			}
			if ((( ( ( distDX * distDX ) ) + ( ( distDY * distDY ) ) ) <= ( rangeMax * rangeMax ))) {
				// Standing on its own reserved spot, the unit is already where it needs to be, so
				// the attack begins.
				if ((this.targetPosOccupied && ( this.targetPosX == this.posX ) && ( this.targetPosY == this.posY ))) {
					this.targetReached();
				} else {
					global::evtedor.battle.Vec2 targetPos = new global::evtedor.battle.Vec2(this.posX, this.posY);
					if ( ! (State.instance.occupancy.checkCell(this.posX, this.posY)) ) {
						// An occupied cell means another unit stands here; the nearest free space
						// is used instead.
						targetPos = State.instance.occupancy.findSpaceAt(this.posX, this.posY, - 16, this.posX, this.posY);
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						// Jitter of random*4/233280 - 2, i.e. -2 to 1, so units aiming at the same
						// point do not line up exactly.
						targetPos.x += ( -2 + ( ( ( ( State.instance.random * 4 ) ) / 233280 ) ) );
						State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
						targetPos.y += ( -2 + ( ( ( ( State.instance.random * 4 ) ) / 233280 ) ) );
					}
					this.moveTo(targetPos.x, targetPos.y);
				}
			} else {
				global::evtedor.battle.Vec2 targetPos1 = State.instance.occupancy.findSpaceAt(this.posX, this.posY, rangeMin, ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posX", 1247577156, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(this.target, "posY", 1247577157, true)) ));
				State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
				targetPos1.x += ( -2 + ( ( ( ( State.instance.random * 4 ) ) / 233280 ) ) );
				State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
				targetPos1.y += ( -2 + ( ( ( ( State.instance.random * 4 ) ) / 233280 ) ) );
				this.moveTo(targetPos1.x, targetPos1.y);
			}
		}
		
		
		/// <summary>
		/// Gives up the reserved destination and stops in place.
		/// </summary>
		public virtual void cancelTargetPos(){
			if (this.targetPosOccupied) {
				State.instance.occupancy.releasePoint(this.targetPosX, this.targetPosY, this.def.cellSize);
			}
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitStop(this.id, new global::evtedor.battle.Vec2f((((double) (this.posX) )) / 8, (((double) (this.posY) )) / 8));
			}
			this.targetPosOccupied = false;
			this.targetPosX = this.posX;
			this.targetPosY = this.posY;
		}
		
		
		/// <summary>
		/// Player order to attack a specific target; forceTarget is set only if the target was
		/// actually taken, since updateTarget may not accept it.
		/// </summary>
		public virtual void orderTargetObj(global::evtedor.battle.entities.IBattleMember targetObj){
			if ((this.target == targetObj)) {
				return;
			}
			this.enterApproach(targetObj);
			if ((targetObj == this.target)) {
				this.forceTarget = true;
			}
		}
		
		
		/// <summary>
		/// Player order to move: clears state, target, segment and reservation, marks the order
		/// forced, and either arrives at once when within range or moves to free space near the
		/// point (exact point when range is 0).
		/// </summary>
		public virtual void orderTargetPos(int x, int y, int range){
			int distToX = ( x - this.posX );
			int distToY = ( y - this.posY );
			this.exitState();
			this.cancelTarget();
			this.cancelSubGoal();
			this.cancelTargetPos();
			this.state = global::evtedor.battle.entities.UnitState.APPROACH;
			this.forceTarget = true;
			if ((( ( ( distToX * distToX ) ) + ( ( distToY * distToY ) ) ) <= ( range * range ))) {
				// Within range counts as arrival at once and goes through the normal arrival
				// handling.
				this.targetReached();
			} else {
				if ((range > 0)) {
					global::evtedor.battle.Vec2 to = State.instance.occupancy.findSpaceAt(this.posX, this.posY, - range, x, y);
					State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
					to.x += ( -2 + ( ( ( ( State.instance.random * 4 ) ) / 233280 ) ) );
					State.instance.random = ( ( ( ( ( ( ( State.instance.random * 9301 ) + 49297 ) & 134217727 ) ) % 233280 ) ) );
					to.y += ( -2 + ( ( ( ( State.instance.random * 4 ) ) / 233280 ) ) );
					this.moveTo(to.x, to.y);
				} else {
					this.moveTo(x, y);
				}
			}
		}
		
		
		/// <summary>
		/// Sends the unit back to its squad's deploy point; the retreating flag halves travel time
		/// and ends the retreat on arrival.
		/// </summary>
		public virtual void orderRetreat(){
			if ((this.health <= 0)) {
				return;
			}
			this.retreating = true;
			// Without a deploy point the unit dies; retreating is already set, so resurrect
			// refuses and the death is final.
			if ((this.squad.deployPos == default(global::evtedor.battle.Vec2))) {
				this.changeHealth(- this.health);
				return;
			}
			// An inactive, not yet deployed unit is placed at its interpolated position and
			// finishes the retreat at once.
			if ((( this.state == global::evtedor.battle.entities.UnitState.INACTIVE ) && ( ! (this.deployed) ) )) {
				this.posY = ( ( ( ( ( this.subGoalStartY * ( this.subGoalEndAt - State.instance.time ) ) ) + ( this.subGoalEndY * ( State.instance.time - this.subGoalStartAt ) ) )) / ( this.subGoalEndAt - this.subGoalStartAt ) );
				this.posX = ( ( ( ( ( this.subGoalStartX * ( this.subGoalEndAt - State.instance.time ) ) ) + ( this.subGoalEndX * ( State.instance.time - this.subGoalStartAt ) ) )) / ( this.subGoalEndAt - this.subGoalStartAt ) );
				this.targetReached();
			} else {
				this.orderTargetPos(this.squad.deployPos.x, this.squad.deployPos.y, 0);
			}
		}
		
		
		/// <summary>
		/// Safe to call repeatedly: an INACTIVE unit returns at once; otherwise state cleanup,
		/// target and segment cancellation and release of the reservation happen before the state
		/// changes.
		/// </summary>
		public override void deactivate(){
			if ((this.state == global::evtedor.battle.entities.UnitState.INACTIVE)) {
				return;
			}
			this.exitState();
			this.cancelTarget();
			this.cancelSubGoal();
			this.cancelTargetPos();
			this.state = global::evtedor.battle.entities.UnitState.INACTIVE;
		}
		
		
		/// <summary>
		/// Heal sources are counted; only the first one sends the enter event.
		/// </summary>
		public virtual void applyHeal(){
			this.healCount++;
			if ((( this.healCount == 1 ) && ( State.instance.eventHandler != null ) )) {
				State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.Heal);
			}
		}
		
		
		/// <summary>
		/// Only removal of the last heal source sends the leave event.
		/// </summary>
		public virtual void unapplyHeal(){
			this.healCount--;
			if ((( this.healCount == 0 ) && ( State.instance.eventHandler != null ) )) {
				State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.Heal);
			}
		}
		
		
		/// <summary>
		/// Values the stun component reads from its target.
		/// </summary>
		public int get_stunStartTime(){
			return this.stun.startTime;
		}
		
		
		public int get_weight(){
			return this.def.stunRemoveWeight;
		}
		
		
		/// <summary>
		/// Stunned while the stun end time is still ahead of battle time.
		/// </summary>
		public bool get_inStun(){
			return ( this.stun.endTime > State.instance.time );
		}
		
		
		public virtual bool canStun(){
			return this.stunable;
		}
		
		
		/// <summary>
		/// Ends an active stun early in the same way update ends an expired one.
		/// </summary>
		public virtual void cancelStun(){
			if ((this.stun.endTime > State.instance.time)) {
				global::evtedor.battle.components.Stun stun = this.stun;
				stun.endTime = 0;
				stun.target.leaveStun();
			}
		}
		
		
		/// <summary>
		/// The current stun is cancelled first so an unstunable unit is never left stunned.
		/// </summary>
		public virtual void makeUnstunable(){
			this.cancelStun();
			this.stunable = false;
		}
		
		
		public virtual void makeStunable(){
			this.stunable = true;
		}
		
		
		/// <summary>
		/// Called on stun start: a moving unit stops and gives up its reservation, an attacking
		/// unit switches to the matching wait state, and every case shows the StopAttack visual.
		/// </summary>
		public virtual void enterStun(){
			switch (this.state._hx_index) {
				case 2:
				case 3:
				{
					if (this.targetPosOccupied) {
						State.instance.occupancy.releasePoint(this.targetPosX, this.targetPosY, this.def.cellSize);
						this.targetPosOccupied = false;
					}
					if ((State.instance.eventHandler != null)) {
						State.instance.eventHandler.UnitStop(this.id, new global::evtedor.battle.Vec2f((((double) (this.posX) )) / 8, (((double) (this.posY) )) / 8));
					}
					break;
				}
				
				
				case 6:
				{
					this.state = global::evtedor.battle.entities.UnitState.ATTACK_WAIT;
					break;
				}
				
				
				case 7:
				{
					this.state = global::evtedor.battle.entities.UnitState.ATTACK_UNIT_WAIT;
					break;
				}
				
				
				default:
				{
					break;
				}
				
			}
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.StopAttack);
			}
		}
		
		
		/// <summary>
		/// Called when a stun ends: the Shooter restarts its timing from now, and an approaching
		/// unit re-plans toward its target or its stored destination.
		/// </summary>
		public virtual void leaveStun(){
			this.shooter.resetNextShot(State.instance.time);
			if ((( this.state == global::evtedor.battle.entities.UnitState.APPROACH ) || ( this.state == global::evtedor.battle.entities.UnitState.APPROACH_UNIT ) )) {
				if ((this.target != default(global::evtedor.battle.entities.IBattleMember))) {
					this.updateTargetPos();
				} else {
					this.moveTo(this.targetPosX, this.targetPosY);
				}
			}
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.StopAttack);
			}
		}
		
		
		public bool get_inSmoke(){
			return ( this.smokeCount > 0 );
		}
		
		
		/// <summary>
		/// Smoke is reference counted; a null argument counts as applying, and enter and leave fire
		/// only at 1 and 0.
		/// </summary>
		public virtual void smoke(object apply){
			if (((apply == null)) || global::haxe.lang.Runtime.toBool(apply)) {
				this.smokeCount++;
				if ((this.smokeCount == 1)) {
					this.enterSmoke();
				}
			} else {
				this.smokeCount--;
				if ((this.smokeCount == 0)) {
					this.leaveSmoke();
				}
			}
		}
		
		
		public virtual void enterSmoke(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.Smoke);
			}
		}
		
		
		public virtual void leaveSmoke(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.Smoke);
			}
		}
		
		
		/// <summary>
		/// Enrage counting works like smoke; its enter and leave handlers recompute speeds and
		/// attack increase.
		/// </summary>
		public virtual void enrage(object apply){
			if (((apply == null)) || global::haxe.lang.Runtime.toBool(apply)) {
				this.enrageCount++;
				if ((this.enrageCount == 1)) {
					this.enterEnrage();
				}
			} else {
				this.enrageCount--;
				if ((this.enrageCount == 0)) {
					this.leaveEnrage();
				}
			}
		}
		
		
		public virtual void enterEnrage(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.Enrage);
			}
			this.recalculateMoveSpeedup();
			this.recalculateShotSpeedup();
			this.recalculateAttackIncrease();
			// Re-issuing the same destination re-plans the segment so the new move speed takes
			// effect at once.
			if ((( this.state == global::evtedor.battle.entities.UnitState.APPROACH ) || ( this.state == global::evtedor.battle.entities.UnitState.APPROACH_UNIT ) )) {
				this.moveTo(this.targetPosX, this.targetPosY);
			}
		}
		
		
		public virtual void leaveEnrage(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.Enrage);
			}
			this.recalculateMoveSpeedup();
			this.recalculateShotSpeedup();
			this.recalculateAttackIncrease();
			if ((( this.state == global::evtedor.battle.entities.UnitState.APPROACH ) || ( this.state == global::evtedor.battle.entities.UnitState.APPROACH_UNIT ) )) {
				this.moveTo(this.targetPosX, this.targetPosY);
			}
		}
		
		
		/// <summary>
		/// Burn applications are counted per id, and an id's value joins burnDot only on its first
		/// application: two applications of id 7 with value 5 give a count of 2 and burnDot 5.
		/// </summary>
		public virtual void applyBurn(int id, int val){
			this.burnCount++;
			if ((this.burnCount == 1)) {
				this.enterBurn();
			}
			if (this.burnDotMap.exists(id)) {
				this.burnDotMap.set(id, global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(this.burnDotMap.get(id), 1)));
			} else {
				this.burnDotMap.set(id, 1);
				this.burnDot += val;
			}
		}
		
		
		/// <summary>
		/// Removing applications of an id subtracts its value only when the count reaches 0, and
		/// burnDot never goes below 0; the value passed should match the one applied.
		/// </summary>
		public virtual void unapplyBurn(int id, int val){
			this.burnCount--;
			if ((this.burnCount == 0)) {
				this.leaveBurn();
			}
			if (this.burnDotMap.exists(id)) {
				int dotDamages = global::haxe.lang.Runtime.toInt(this.burnDotMap.get(id)) - 1;
				this.burnDotMap.set(id, dotDamages);
				if ((dotDamages <= 0)) {
					this.burnDotMap.remove(id);
					this.burnDot -= val;
					if ((this.burnDot <= 0)) {
						this.burnDot = 0;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Counts attack-increase sources (1 for enrage, 1 for any berserk stack) and reports only
		/// when the count moves between zero and non-zero.
		/// </summary>
		public virtual void recalculateAttackIncrease(){
			int prevSummary = this.attackIncreaseCount;
			int currentSummary = 0;
			if ((this.enrageCount > 0)) {
				currentSummary = 1;
			}
			if ((this.berserk != null)) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.berserk;
					while ((_g < _g1.length)) {
						global::evtedor.battle.entities.BerserkInstance val = ((global::evtedor.battle.entities.BerserkInstance) (_g1.__get(_g)) );
						_g++;
						if ((val.count > 0)) {
							currentSummary += 1;
							break;
						}
					}
				}
			}
			if ((currentSummary != prevSummary)) {
				this.attackIncreaseCount = currentSummary;
				if ((State.instance.eventHandler != null)) {
					if ((( prevSummary == 0 ) && ( currentSummary > 0 ) )) {
						State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.AttackIncrease);
					} else {
						if ((( prevSummary > 0 ) && ( currentSummary <= 0 ) )) {
							State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.AttackIncrease);
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Mirrors the slow and freeze state of the tracker into flags and events; with no event
		/// handler it returns early and the flags are left unchanged.
		/// </summary>
		public virtual void recalculateAttackSlow(){
			if ((State.instance.eventHandler == null)) {
				return;
			}
			bool slowed = false;
			if ((( this.damageAttackSlow != null ) && this.damageAttackSlow.isSlowed())) {
				slowed = true;
			}
			if ((this.attackSlowed != slowed)) {
				this.attackSlowed = slowed;
				if (this.attackSlowed) {
					State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.AttackDecrease);
				} else {
					State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.AttackDecrease);
				}
			}
			bool freezed = false;
			if ((( this.damageAttackSlow != null ) && this.damageAttackSlow.isFreezed())) {
				freezed = true;
			}
			if ((this.attackFreezed != freezed)) {
				this.attackFreezed = freezed;
				if (this.attackFreezed) {
					State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.AttackFreeze);
				} else {
					State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.AttackFreeze);
				}
			}
		}
		
		
		public virtual void enterBurn(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.Burn);
			}
		}
		
		
		public virtual void leaveBurn(){
			if ((State.instance.eventHandler != null)) {
				State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.Burn);
			}
		}
		
		
		/// <summary>
		/// Armor callbacks use the event handler without a null check; the constructor registers
		/// this unit as armor.handler only when the handler exists.
		/// </summary>
		public virtual void armorBonusGained(){
			State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.ArmorIncrease);
		}
		
		
		public virtual void armorBonusLost(){
			State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.ArmorIncrease);
		}
		
		
		public virtual void armorPenaltyGained(){
			State.instance.eventHandler.UnitEnterEffectState(this.id, global::evtedor.battle.EffectState.ArmorDecrease);
		}
		
		
		public virtual void armorPenaltyLost(){
			State.instance.eventHandler.UnitLeaveEffectState(this.id, global::evtedor.battle.EffectState.ArmorDecrease);
		}
		
		
		public virtual void spawnedUnitsDeployed(){
		}
		
		
		/// <summary>
		/// Lists ids of units spawned by this unit's squad.
		/// </summary>
		public virtual global::haxe.root.Array getSpawnedUnitsId(){
			return this.squad.getSpawnedUnitsId();
		}
		
		/// <summary>
		/// Dynamic write of a numeric field selected by name hash; values arrive as double and are
		/// truncated to int, and unknown hashes go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties){
			unchecked {
				switch (hash) {
					case 529547642:
					{
						this.burnDot = ((int) (value) );
						return value;
					}
					
					
					case 1104781824:
					{
						this.burnCount = ((int) (value) );
						return value;
					}
					
					
					case 236765305:
					{
						this.enrageCount = ((int) (value) );
						return value;
					}
					
					
					case 540136160:
					{
						this.smokeCount = ((int) (value) );
						return value;
					}
					
					
					case 280451719:
					{
						this.healCount = ((int) (value) );
						return value;
					}
					
					
					case 684704356:
					{
						this.orgTargetY = ((int) (value) );
						return value;
					}
					
					
					case 684704355:
					{
						this.orgTargetX = ((int) (value) );
						return value;
					}
					
					
					case 2015077392:
					{
						this.nextScan = ((int) (value) );
						return value;
					}
					
					
					case 1810603172:
					{
						this.nextIdleTick = ((int) (value) );
						return value;
					}
					
					
					case 2032545989:
					{
						this.attackIncreaseCount = ((int) (value) );
						return value;
					}
					
					
					case 1171997355:
					{
						this.medkitArmorUpdateTime = ((int) (value) );
						return value;
					}
					
					
					case 285047921:
					{
						this.subGoalEndY = ((int) (value) );
						return value;
					}
					
					
					case 285047920:
					{
						this.subGoalEndX = ((int) (value) );
						return value;
					}
					
					
					case 1288655355:
					{
						this.subGoalEndAt = ((int) (value) );
						return value;
					}
					
					
					case 1948810442:
					{
						this.subGoalStartY = ((int) (value) );
						return value;
					}
					
					
					case 1948810441:
					{
						this.subGoalStartX = ((int) (value) );
						return value;
					}
					
					
					case 793026434:
					{
						this.subGoalStartAt = ((int) (value) );
						return value;
					}
					
					
					case 613228598:
					{
						this.targetPosY = ((int) (value) );
						return value;
					}
					
					
					case 613228597:
					{
						this.targetPosX = ((int) (value) );
						return value;
					}
					
					
					case 1473202135:
					{
						this.reachedFlareId = ((int) (value) );
						return value;
					}
					
					
					case 958424721:
					{
						this.moveSpeedup = ((int) (value) );
						return value;
					}
					
					
					case 75210900:
					{
						this.spawnCount = ((int) (value) );
						return value;
					}
					
					
					case 2097555612:
					{
						this.health = ((int) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic write of any field selected by name hash, converting with Runtime.toInt or
		/// toBool where needed; unknown hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties){
			unchecked {
				switch (hash) {
					case 1110255938:
					{
						this.burnDotMap = ((global::haxe.IMap) (value) );
						return value;
					}
					
					
					case 529547642:
					{
						this.burnDot = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1104781824:
					{
						this.burnCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 236765305:
					{
						this.enrageCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 540136160:
					{
						this.smokeCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 280451719:
					{
						this.healCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 684704356:
					{
						this.orgTargetY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 684704355:
					{
						this.orgTargetX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 2015077392:
					{
						this.nextScan = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1810603172:
					{
						this.nextIdleTick = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 10901062:
					{
						this.deployed = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 776725698:
					{
						this.effects = ((global::evtedor.battle.effects.TemporaryEffects) (value) );
						return value;
					}
					
					
					case 508766257:
					{
						this.defenderPos = ((global::evtedor.battle.Vec2) (value) );
						return value;
					}
					
					
					case 972006975:
					{
						this.freezeAppliers = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 1995688767:
					{
						this.damageChanceEffects = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 1738573780:
					{
						this.stunable = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 1281094970:
					{
						this.stun = ((global::evtedor.battle.components.Stun) (value) );
						return value;
					}
					
					
					case 1987268620:
					{
						this.shooter = ((global::evtedor.battle.entities.objects.Shooter) (value) );
						return value;
					}
					
					
					case 1396979525:
					{
						this.attackFreezed = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 102887048:
					{
						this.attackSlowed = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 2032545989:
					{
						this.attackIncreaseCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1387850235:
					{
						this.retreating = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 1171997355:
					{
						this.medkitArmorUpdateTime = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 375563572:
					{
						this.timeLimitedBoostsState = ((global::haxe.ds.ObjectMap) (value) );
						return value;
					}
					
					
					case 939073277:
					{
						this.armorPenaltyStacked = ((global::evtedor.battle.effects.stacked.ArmorBoostStacked) (value) );
						return value;
					}
					
					
					case 1165961588:
					{
						this.moveSpeedPenaltyStacked = ((global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked) (value) );
						return value;
					}
					
					
					case 1776847002:
					{
						this.moveSpeedBoostStacked = ((global::evtedor.battle.effects.stacked.MoveSpeedBoostStacked) (value) );
						return value;
					}
					
					
					case 330619363:
					{
						this.armorBoostStacked = ((global::evtedor.battle.effects.stacked.ArmorBoostStacked) (value) );
						return value;
					}
					
					
					case 391386164:
					{
						this.damageBoost = ((global::evtedor.battle.effects.stacked.DamageBoost) (value) );
						return value;
					}
					
					
					case 115855199:
					{
						this.damageMissChance = ((global::evtedor.battle.effects.stacked.DamageMissChance) (value) );
						return value;
					}
					
					
					case 1557569336:
					{
						this.damageAttackSlow = ((global::evtedor.battle.effects.stacked.DamageAttackSlow) (value) );
						return value;
					}
					
					
					case 1001164172:
					{
						this.resurrections = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 623043091:
					{
						this.militia = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 1027709338:
					{
						this.berserk = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 285940948:
					{
						this.hasCrit = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 285047921:
					{
						this.subGoalEndY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 285047920:
					{
						this.subGoalEndX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1288655355:
					{
						this.subGoalEndAt = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1948810442:
					{
						this.subGoalStartY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1948810441:
					{
						this.subGoalStartX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 793026434:
					{
						this.subGoalStartAt = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 984029956:
					{
						this.subGoalObj = ((global::evtedor.battle.entities.MapObject) (value) );
						return value;
					}
					
					
					case 613228598:
					{
						this.targetPosY = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 613228597:
					{
						this.targetPosX = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 744352833:
					{
						this.targetPosOccupied = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 1784994716:
					{
						this.forceTarget = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 316935101:
					{
						this.targetFlare = ((global::evtedor.battle.Flare) (value) );
						return value;
					}
					
					
					case 116192081:
					{
						this.target = ((global::evtedor.battle.entities.IBattleMember) (value) );
						return value;
					}
					
					
					case 1473202135:
					{
						this.reachedFlareId = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 4995525:
					{
						this.def = ((global::evtedor.battle.UnitDef) (value) );
						return value;
					}
					
					
					case 67859999:
					{
						this.stats = ((global::evtedor.battle.UnitStats) (value) );
						return value;
					}
					
					
					case 958424721:
					{
						this.moveSpeedup = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 720368878:
					{
						this.moveDirection = ((global::evtedor.battle.Vec2f) (value) );
						return value;
					}
					
					
					case 75210900:
					{
						this.spawnCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 697640023:
					{
						this.ownerUnit = ((global::evtedor.battle.entities.Unit) (value) );
						return value;
					}
					
					
					case 629911167:
					{
						this.armor = ((global::evtedor.battle.Armor) (value) );
						return value;
					}
					
					
					case 2097555612:
					{
						this.health = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 67859985:
					{
						this.state = ((global::evtedor.battle.entities.UnitState) (value) );
						return value;
					}
					
					
					case 35581626:
					{
						this.squad = ((global::evtedor.battle.Squad) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic read by name hash: methods come back as bound closures, fields as their values
		/// and properties such as inSmoke, inStun, weight, priority and defender through their
		/// getters; unknown hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			unchecked {
				switch (hash) {
					case 2019507750:
					{
						return new global::haxe.lang.Closure(this, "getSpawnedUnitsId", 2019507750);
					}
					
					
					case 2025621275:
					{
						return new global::haxe.lang.Closure(this, "spawnedUnitsDeployed", 2025621275);
					}
					
					
					case 2013960910:
					{
						return new global::haxe.lang.Closure(this, "armorPenaltyLost", 2013960910);
					}
					
					
					case 1845241352:
					{
						return new global::haxe.lang.Closure(this, "armorPenaltyGained", 1845241352);
					}
					
					
					case 305947044:
					{
						return new global::haxe.lang.Closure(this, "armorBonusLost", 305947044);
					}
					
					
					case 1296944734:
					{
						return new global::haxe.lang.Closure(this, "armorBonusGained", 1296944734);
					}
					
					
					case 1374665958:
					{
						return new global::haxe.lang.Closure(this, "leaveBurn", 1374665958);
					}
					
					
					case 1448614279:
					{
						return new global::haxe.lang.Closure(this, "enterBurn", 1448614279);
					}
					
					
					case 2083239708:
					{
						return new global::haxe.lang.Closure(this, "recalculateAttackSlow", 2083239708);
					}
					
					
					case 234962525:
					{
						return new global::haxe.lang.Closure(this, "recalculateAttackIncrease", 234962525);
					}
					
					
					case 815111012:
					{
						return new global::haxe.lang.Closure(this, "unapplyBurn", 815111012);
					}
					
					
					case 720311517:
					{
						return new global::haxe.lang.Closure(this, "applyBurn", 720311517);
					}
					
					
					case 1110255938:
					{
						return this.burnDotMap;
					}
					
					
					case 529547642:
					{
						return this.burnDot;
					}
					
					
					case 1104781824:
					{
						return this.burnCount;
					}
					
					
					case 641713357:
					{
						return new global::haxe.lang.Closure(this, "leaveEnrage", 641713357);
					}
					
					
					case 1525762990:
					{
						return new global::haxe.lang.Closure(this, "enterEnrage", 1525762990);
					}
					
					
					case 63146102:
					{
						return new global::haxe.lang.Closure(this, "enrage", 63146102);
					}
					
					
					case 236765305:
					{
						return this.enrageCount;
					}
					
					
					case 609839864:
					{
						return new global::haxe.lang.Closure(this, "leaveSmoke", 609839864);
					}
					
					
					case 2067929911:
					{
						return new global::haxe.lang.Closure(this, "enterSmoke", 2067929911);
					}
					
					
					case 2138410863:
					{
						return new global::haxe.lang.Closure(this, "smoke", 2138410863);
					}
					
					
					case 573359457:
					{
						return new global::haxe.lang.Closure(this, "get_inSmoke", 573359457);
					}
					
					
					// The inSmoke property has no field behind it and is computed from smokeCount.
					case 473064778:
					{
						return this.get_inSmoke();
					}
					
					
					case 540136160:
					{
						return this.smokeCount;
					}
					
					
					case 1563139537:
					{
						return new global::haxe.lang.Closure(this, "leaveStun", 1563139537);
					}
					
					
					case 1637087858:
					{
						return new global::haxe.lang.Closure(this, "enterStun", 1637087858);
					}
					
					
					case 746134498:
					{
						return new global::haxe.lang.Closure(this, "makeStunable", 746134498);
					}
					
					
					case 143958715:
					{
						return new global::haxe.lang.Closure(this, "makeUnstunable", 143958715);
					}
					
					
					case 994464724:
					{
						return new global::haxe.lang.Closure(this, "cancelStun", 994464724);
					}
					
					
					case 1790172522:
					{
						return new global::haxe.lang.Closure(this, "canStun", 1790172522);
					}
					
					
					case 2034844552:
					{
						return new global::haxe.lang.Closure(this, "get_inStun", 2034844552);
					}
					
					
					case 146920383:
					{
						return this.get_inStun();
					}
					
					
					case 1915609409:
					{
						return new global::haxe.lang.Closure(this, "get_weight", 1915609409);
					}
					
					
					case 27685240:
					{
						return this.get_weight();
					}
					
					
					case 1410319436:
					{
						return new global::haxe.lang.Closure(this, "get_stunStartTime", 1410319436);
					}
					
					
					case 1302313205:
					{
						return this.get_stunStartTime();
					}
					
					
					case 880848957:
					{
						return new global::haxe.lang.Closure(this, "unapplyHeal", 880848957);
					}
					
					
					case 786049462:
					{
						return new global::haxe.lang.Closure(this, "applyHeal", 786049462);
					}
					
					
					case 280451719:
					{
						return this.healCount;
					}
					
					
					case 1006722100:
					{
						return new global::haxe.lang.Closure(this, "deactivate", 1006722100);
					}
					
					
					case 2112253529:
					{
						return new global::haxe.lang.Closure(this, "orderRetreat", 2112253529);
					}
					
					
					case 731297877:
					{
						return new global::haxe.lang.Closure(this, "orderTargetPos", 731297877);
					}
					
					
					case 731245240:
					{
						return new global::haxe.lang.Closure(this, "orderTargetObj", 731245240);
					}
					
					
					case 1223343593:
					{
						return new global::haxe.lang.Closure(this, "cancelTargetPos", 1223343593);
					}
					
					
					case 952048506:
					{
						return new global::haxe.lang.Closure(this, "updateTargetPos", 952048506);
					}
					
					
					case 684704356:
					{
						return this.orgTargetY;
					}
					
					
					case 684704355:
					{
						return this.orgTargetX;
					}
					
					
					case 1277144171:
					{
						return new global::haxe.lang.Closure(this, "cancelTarget", 1277144171);
					}
					
					
					case 86480780:
					{
						return new global::haxe.lang.Closure(this, "refreshTarget", 86480780);
					}
					
					
					case 1132038093:
					{
						return new global::haxe.lang.Closure(this, "_refreshTarget", 1132038093);
					}
					
					
					case 2015077392:
					{
						return this.nextScan;
					}
					
					
					case 112237114:
					{
						return new global::haxe.lang.Closure(this, "updateTarget", 112237114);
					}
					
					
					case 1433384735:
					{
						return new global::haxe.lang.Closure(this, "isHealer", 1433384735);
					}
					
					
					case 342858064:
					{
						return new global::haxe.lang.Closure(this, "isTargetingObj", 342858064);
					}
					
					
					case 262363376:
					{
						return new global::haxe.lang.Closure(this, "selectDefenderTarget", 262363376);
					}
					
					
					case 1950860162:
					{
						return new global::haxe.lang.Closure(this, "selectAttackerTarget", 1950860162);
					}
					
					
					case 1314504772:
					{
						return new global::haxe.lang.Closure(this, "makeSplashDamage", 1314504772);
					}
					
					
					case 220211289:
					{
						return new global::haxe.lang.Closure(this, "splashDamageUnits", 220211289);
					}
					
					
					case 1874917020:
					{
						return new global::haxe.lang.Closure(this, "shotDone", 1874917020);
					}
					
					
					case 2025777187:
					{
						return new global::haxe.lang.Closure(this, "damageMultipleTargets", 2025777187);
					}
					
					
					case 1996518688:
					{
						return new global::haxe.lang.Closure(this, "damageTarget", 1996518688);
					}
					
					
					case 641525571:
					{
						return new global::haxe.lang.Closure(this, "recalculateMissChance", 641525571);
					}
					
					
					case 469527789:
					{
						return new global::haxe.lang.Closure(this, "applyDamageMissChance", 469527789);
					}
					
					
					case 1911241926:
					{
						return new global::haxe.lang.Closure(this, "applyDamageAttackSlow", 1911241926);
					}
					
					
					case 1061906755:
					{
						return new global::haxe.lang.Closure(this, "applyMoveSpeedBosstStackable", 1061906755);
					}
					
					
					case 2102111905:
					{
						return new global::haxe.lang.Closure(this, "applyMoveSpeedPenaltyStackable", 2102111905);
					}
					
					
					case 2133534544:
					{
						return new global::haxe.lang.Closure(this, "applyArmorBoostStackable", 2133534544);
					}
					
					
					case 1305876330:
					{
						return new global::haxe.lang.Closure(this, "applyArmorPenaltyStackable", 1305876330);
					}
					
					
					case 1331716454:
					{
						return new global::haxe.lang.Closure(this, "applyDamageBoost", 1331716454);
					}
					
					
					case 1339094517:
					{
						return new global::haxe.lang.Closure(this, "removeEffect", 1339094517);
					}
					
					
					case 480123551:
					{
						return new global::haxe.lang.Closure(this, "applyEffect", 480123551);
					}
					
					
					case 1400943935:
					{
						return new global::haxe.lang.Closure(this, "makeShotAtUnit", 1400943935);
					}
					
					
					case 1123076616:
					{
						return new global::haxe.lang.Closure(this, "makeShot", 1123076616);
					}
					
					
					case 161981018:
					{
						return new global::haxe.lang.Closure(this, "getDamageInstance", 161981018);
					}
					
					
					case 546935174:
					{
						return new global::haxe.lang.Closure(this, "exitAttack", 546935174);
					}
					
					
					case 1278321974:
					{
						return new global::haxe.lang.Closure(this, "afterShot", 1278321974);
					}
					
					
					case 1214010108:
					{
						return new global::haxe.lang.Closure(this, "miss", 1214010108);
					}
					
					
					case 2082963935:
					{
						return new global::haxe.lang.Closure(this, "shoot", 2082963935);
					}
					
					
					case 276799290:
					{
						return new global::haxe.lang.Closure(this, "burstEnded", 276799290);
					}
					
					
					case 1641189249:
					{
						return new global::haxe.lang.Closure(this, "burstStarted", 1641189249);
					}
					
					
					case 1371293141:
					{
						return new global::haxe.lang.Closure(this, "updateAttackUnit", 1371293141);
					}
					
					
					case 1091347100:
					{
						return new global::haxe.lang.Closure(this, "canAttackUnit", 1091347100);
					}
					
					
					case 1607705265:
					{
						return new global::haxe.lang.Closure(this, "updateAttack", 1607705265);
					}
					
					
					case 1676139242:
					{
						return new global::haxe.lang.Closure(this, "updateAttackUnitWait", 1676139242);
					}
					
					
					case 1392825798:
					{
						return new global::haxe.lang.Closure(this, "updateAttackWait", 1392825798);
					}
					
					
					case 926793472:
					{
						return new global::haxe.lang.Closure(this, "enterAttack", 926793472);
					}
					
					
					case 1018742270:
					{
						return new global::haxe.lang.Closure(this, "recalculateMoveSpeedup", 1018742270);
					}
					
					
					case 348889481:
					{
						return new global::haxe.lang.Closure(this, "recalculateTimeLimitedBoost", 348889481);
					}
					
					
					case 356569909:
					{
						return new global::haxe.lang.Closure(this, "recalculateShotSpeedup", 356569909);
					}
					
					
					case 285172661:
					{
						return new global::haxe.lang.Closure(this, "updateApproachUnit", 285172661);
					}
					
					
					case 1207586961:
					{
						return new global::haxe.lang.Closure(this, "updateApproach", 1207586961);
					}
					
					
					case 1667194528:
					{
						return new global::haxe.lang.Closure(this, "enterApproach", 1667194528);
					}
					
					
					case 2120782269:
					{
						return new global::haxe.lang.Closure(this, "updateIdle", 2120782269);
					}
					
					
					case 1810603172:
					{
						return this.nextIdleTick;
					}
					
					
					case 963029825:
					{
						return new global::haxe.lang.Closure(this, "targetReached", 963029825);
					}
					
					
					case 265314835:
					{
						return new global::haxe.lang.Closure(this, "exitState", 265314835);
					}
					
					
					case 117802505:
					{
						return new global::haxe.lang.Closure(this, "update", 117802505);
					}
					
					
					case 1503419481:
					{
						return new global::haxe.lang.Closure(this, "cancelSubGoal", 1503419481);
					}
					
					
					case 1909964039:
					{
						return new global::haxe.lang.Closure(this, "moveToSubgoal", 1909964039);
					}
					
					
					case 1574667178:
					{
						return new global::haxe.lang.Closure(this, "updateSubGoal", 1574667178);
					}
					
					
					case 2086768671:
					{
						return new global::haxe.lang.Closure(this, "subGoalReached", 2086768671);
					}
					
					
					case 895580248:
					{
						return new global::haxe.lang.Closure(this, "updateMovement", 895580248);
					}
					
					
					case 1286394604:
					{
						return new global::haxe.lang.Closure(this, "moveTo", 1286394604);
					}
					
					
					case 660847585:
					{
						return new global::haxe.lang.Closure(this, "explode", 660847585);
					}
					
					
					case 1050773078:
					{
						return new global::haxe.lang.Closure(this, "doResurrect", 1050773078);
					}
					
					
					case 1705166689:
					{
						return new global::haxe.lang.Closure(this, "resurrect", 1705166689);
					}
					
					
					case 1524463896:
					{
						return new global::haxe.lang.Closure(this, "spawnMilitia", 1524463896);
					}
					
					
					case 313104939:
					{
						return new global::haxe.lang.Closure(this, "checkMilitia", 313104939);
					}
					
					
					case 1834757525:
					{
						return new global::haxe.lang.Closure(this, "onDeath", 1834757525);
					}
					
					
					case 247994079:
					{
						return new global::haxe.lang.Closure(this, "onExtraUnitDeath", 247994079);
					}
					
					
					case 1681121836:
					{
						return new global::haxe.lang.Closure(this, "changeHealth", 1681121836);
					}
					
					
					case 834513942:
					{
						return new global::haxe.lang.Closure(this, "takeDamage", 834513942);
					}
					
					
					case 10893050:
					{
						return new global::haxe.lang.Closure(this, "deployAt", 10893050);
					}
					
					
					case 10901062:
					{
						return this.deployed;
					}
					
					
					case 49846957:
					{
						return new global::haxe.lang.Closure(this, "createEffect", 49846957);
					}
					
					
					case 776725698:
					{
						return this.effects;
					}
					
					
					case 508766257:
					{
						return this.defenderPos;
					}
					
					
					case 1884827501:
					{
						return new global::haxe.lang.Closure(this, "get_priority", 1884827501);
					}
					
					
					case 765933868:
					{
						return new global::haxe.lang.Closure(this, "get_defender", 765933868);
					}
					
					
					case 1462938046:
					{
						return new global::haxe.lang.Closure(this, "getRelativeHealth", 1462938046);
					}
					
					
					case 972006975:
					{
						return this.freezeAppliers;
					}
					
					
					case 1995688767:
					{
						return this.damageChanceEffects;
					}
					
					
					case 1738573780:
					{
						return this.stunable;
					}
					
					
					case 1281094970:
					{
						return this.stun;
					}
					
					
					case 1987268620:
					{
						return this.shooter;
					}
					
					
					case 1396979525:
					{
						return this.attackFreezed;
					}
					
					
					case 102887048:
					{
						return this.attackSlowed;
					}
					
					
					case 2032545989:
					{
						return this.attackIncreaseCount;
					}
					
					
					case 1387850235:
					{
						return this.retreating;
					}
					
					
					case 1171997355:
					{
						return this.medkitArmorUpdateTime;
					}
					
					
					case 375563572:
					{
						return this.timeLimitedBoostsState;
					}
					
					
					case 939073277:
					{
						return this.armorPenaltyStacked;
					}
					
					
					case 1165961588:
					{
						return this.moveSpeedPenaltyStacked;
					}
					
					
					case 1776847002:
					{
						return this.moveSpeedBoostStacked;
					}
					
					
					case 330619363:
					{
						return this.armorBoostStacked;
					}
					
					
					case 391386164:
					{
						return this.damageBoost;
					}
					
					
					case 115855199:
					{
						return this.damageMissChance;
					}
					
					
					case 1557569336:
					{
						return this.damageAttackSlow;
					}
					
					
					case 1001164172:
					{
						return this.resurrections;
					}
					
					
					case 623043091:
					{
						return this.militia;
					}
					
					
					case 1027709338:
					{
						return this.berserk;
					}
					
					
					case 285940948:
					{
						return this.hasCrit;
					}
					
					
					case 285047921:
					{
						return this.subGoalEndY;
					}
					
					
					case 285047920:
					{
						return this.subGoalEndX;
					}
					
					
					case 1288655355:
					{
						return this.subGoalEndAt;
					}
					
					
					case 1948810442:
					{
						return this.subGoalStartY;
					}
					
					
					case 1948810441:
					{
						return this.subGoalStartX;
					}
					
					
					case 793026434:
					{
						return this.subGoalStartAt;
					}
					
					
					case 984029956:
					{
						return this.subGoalObj;
					}
					
					
					case 613228598:
					{
						return this.targetPosY;
					}
					
					
					case 613228597:
					{
						return this.targetPosX;
					}
					
					
					case 744352833:
					{
						return this.targetPosOccupied;
					}
					
					
					case 1784994716:
					{
						return this.forceTarget;
					}
					
					
					case 316935101:
					{
						return this.targetFlare;
					}
					
					
					case 116192081:
					{
						return this.target;
					}
					
					
					case 1473202135:
					{
						return this.reachedFlareId;
					}
					
					
					case 4995525:
					{
						return this.def;
					}
					
					
					case 67859999:
					{
						return this.stats;
					}
					
					
					case 958424721:
					{
						return this.moveSpeedup;
					}
					
					
					case 993950564:
					{
						return this.get_priority();
					}
					
					
					case 2022540579:
					{
						return this.get_defender();
					}
					
					
					case 720368878:
					{
						return this.moveDirection;
					}
					
					
					case 75210900:
					{
						return this.spawnCount;
					}
					
					
					case 697640023:
					{
						return this.ownerUnit;
					}
					
					
					case 629911167:
					{
						return this.armor;
					}
					
					
					case 2097555612:
					{
						return this.health;
					}
					
					
					case 67859985:
					{
						return this.state;
					}
					
					
					case 35581626:
					{
						return this.squad;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Numeric dynamic read by name hash, returning int fields and int getters as double.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
			unchecked {
				switch (hash) {
					case 529547642:
					{
						return ((double) (this.burnDot) );
					}
					
					
					case 1104781824:
					{
						return ((double) (this.burnCount) );
					}
					
					
					case 236765305:
					{
						return ((double) (this.enrageCount) );
					}
					
					
					case 540136160:
					{
						return ((double) (this.smokeCount) );
					}
					
					
					case 27685240:
					{
						return ((double) (this.get_weight()) );
					}
					
					
					case 1302313205:
					{
						return ((double) (this.get_stunStartTime()) );
					}
					
					
					case 280451719:
					{
						return ((double) (this.healCount) );
					}
					
					
					case 684704356:
					{
						return ((double) (this.orgTargetY) );
					}
					
					
					case 684704355:
					{
						return ((double) (this.orgTargetX) );
					}
					
					
					case 2015077392:
					{
						return ((double) (this.nextScan) );
					}
					
					
					case 1810603172:
					{
						return ((double) (this.nextIdleTick) );
					}
					
					
					case 2032545989:
					{
						return ((double) (this.attackIncreaseCount) );
					}
					
					
					case 1171997355:
					{
						return ((double) (this.medkitArmorUpdateTime) );
					}
					
					
					case 285047921:
					{
						return ((double) (this.subGoalEndY) );
					}
					
					
					case 285047920:
					{
						return ((double) (this.subGoalEndX) );
					}
					
					
					case 1288655355:
					{
						return ((double) (this.subGoalEndAt) );
					}
					
					
					case 1948810442:
					{
						return ((double) (this.subGoalStartY) );
					}
					
					
					case 1948810441:
					{
						return ((double) (this.subGoalStartX) );
					}
					
					
					case 793026434:
					{
						return ((double) (this.subGoalStartAt) );
					}
					
					
					case 613228598:
					{
						return ((double) (this.targetPosY) );
					}
					
					
					case 613228597:
					{
						return ((double) (this.targetPosX) );
					}
					
					
					case 1473202135:
					{
						return ((double) (this.reachedFlareId) );
					}
					
					
					case 958424721:
					{
						return ((double) (this.moveSpeedup) );
					}
					
					
					case 993950564:
					{
						return ((double) (this.get_priority()) );
					}
					
					
					case 75210900:
					{
						return ((double) (this.spawnCount) );
					}
					
					
					case 2097555612:
					{
						return ((double) (this.health) );
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic method call by name hash with arguments converted from the dynamic array; update
		/// and deactivate go through Runtime.slowCallField instead of a direct call.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs){
			unchecked {
				switch (hash) {
					case 117802505:
					case 1006722100:
					{
						return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
					}
					
					
					case 2019507750:
					{
						return this.getSpawnedUnitsId();
					}
					
					
					case 2025621275:
					{
						this.spawnedUnitsDeployed();
						break;
					}
					
					
					case 2013960910:
					{
						this.armorPenaltyLost();
						break;
					}
					
					
					case 1845241352:
					{
						this.armorPenaltyGained();
						break;
					}
					
					
					case 305947044:
					{
						this.armorBonusLost();
						break;
					}
					
					
					case 1296944734:
					{
						this.armorBonusGained();
						break;
					}
					
					
					case 1374665958:
					{
						this.leaveBurn();
						break;
					}
					
					
					case 1448614279:
					{
						this.enterBurn();
						break;
					}
					
					
					case 2083239708:
					{
						this.recalculateAttackSlow();
						break;
					}
					
					
					case 234962525:
					{
						this.recalculateAttackIncrease();
						break;
					}
					
					
					case 815111012:
					{
						this.unapplyBurn(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
						break;
					}
					
					
					case 720311517:
					{
						this.applyBurn(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
						break;
					}
					
					
					case 641713357:
					{
						this.leaveEnrage();
						break;
					}
					
					
					case 1525762990:
					{
						this.enterEnrage();
						break;
					}
					
					
					case 63146102:
					{
						this.enrage(dynargs[0]);
						break;
					}
					
					
					case 609839864:
					{
						this.leaveSmoke();
						break;
					}
					
					
					case 2067929911:
					{
						this.enterSmoke();
						break;
					}
					
					
					case 2138410863:
					{
						this.smoke(dynargs[0]);
						break;
					}
					
					
					case 573359457:
					{
						return this.get_inSmoke();
					}
					
					
					case 1563139537:
					{
						this.leaveStun();
						break;
					}
					
					
					case 1637087858:
					{
						this.enterStun();
						break;
					}
					
					
					case 746134498:
					{
						this.makeStunable();
						break;
					}
					
					
					case 143958715:
					{
						this.makeUnstunable();
						break;
					}
					
					
					case 994464724:
					{
						this.cancelStun();
						break;
					}
					
					
					case 1790172522:
					{
						return this.canStun();
					}
					
					
					case 2034844552:
					{
						return this.get_inStun();
					}
					
					
					case 1915609409:
					{
						return this.get_weight();
					}
					
					
					case 1410319436:
					{
						return this.get_stunStartTime();
					}
					
					
					case 880848957:
					{
						this.unapplyHeal();
						break;
					}
					
					
					case 786049462:
					{
						this.applyHeal();
						break;
					}
					
					
					case 2112253529:
					{
						this.orderRetreat();
						break;
					}
					
					
					case 731297877:
					{
						this.orderTargetPos(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 731245240:
					{
						this.orderTargetObj(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
						break;
					}
					
					
					case 1223343593:
					{
						this.cancelTargetPos();
						break;
					}
					
					
					case 952048506:
					{
						this.updateTargetPos();
						break;
					}
					
					
					case 1277144171:
					{
						this.cancelTarget();
						break;
					}
					
					
					case 86480780:
					{
						return this.refreshTarget();
					}
					
					
					case 1132038093:
					{
						return this._refreshTarget();
					}
					
					
					case 112237114:
					{
						this.updateTarget(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
						break;
					}
					
					
					case 1433384735:
					{
						return this.isHealer();
					}
					
					
					case 342858064:
					{
						return this.isTargetingObj(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
					}
					
					
					case 262363376:
					{
						return this.selectDefenderTarget();
					}
					
					
					case 1950860162:
					{
						return this.selectAttackerTarget();
					}
					
					
					case 1314504772:
					{
						this.makeSplashDamage(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((global::evtedor.battle.SplashStats) (dynargs[4]) ));
						break;
					}
					
					
					case 220211289:
					{
						return this.splashDamageUnits(((global::evtedor.battle.UnitCollection) (dynargs[0]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[4])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[5])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[6])) ));
					}
					
					
					case 1874917020:
					{
						this.shotDone(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[4])) ));
						break;
					}
					
					
					case 2025777187:
					{
						return this.damageMultipleTargets(((global::haxe.root.Array) (dynargs[0]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					}
					
					
					case 1996518688:
					{
						return this.damageTarget(((global::evtedor.battle.entities.Target) (dynargs[0]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					}
					
					
					case 641525571:
					{
						this.recalculateMissChance();
						break;
					}
					
					
					case 469527789:
					{
						this.applyDamageMissChance(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 1911241926:
					{
						this.applyDamageAttackSlow(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), global::haxe.lang.Runtime.toBool(dynargs[2]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ));
						break;
					}
					
					
					case 1061906755:
					{
						this.applyMoveSpeedBosstStackable(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 2102111905:
					{
						this.applyMoveSpeedPenaltyStackable(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 2133534544:
					{
						this.applyArmorBoostStackable(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 1305876330:
					{
						this.applyArmorPenaltyStackable(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 1331716454:
					{
						this.applyDamageBoost(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 1339094517:
					{
						this.removeEffect(((global::evtedor.battle.effects.Effect) (dynargs[0]) ));
						break;
					}
					
					
					case 480123551:
					{
						this.applyEffect(((global::evtedor.battle.effects.Effect) (dynargs[0]) ));
						break;
					}
					
					
					case 1400943935:
					{
						this.makeShotAtUnit(((global::evtedor.battle.entities.Unit) (dynargs[0]) ));
						break;
					}
					
					
					case 1123076616:
					{
						this.makeShot(((global::evtedor.battle.entities.Building) (dynargs[0]) ));
						break;
					}
					
					
					case 161981018:
					{
						return this.getDamageInstance();
					}
					
					
					case 546935174:
					{
						this.exitAttack();
						break;
					}
					
					
					case 1278321974:
					{
						this.afterShot();
						break;
					}
					
					
					case 1214010108:
					{
						this.miss();
						break;
					}
					
					
					case 2082963935:
					{
						this.shoot();
						break;
					}
					
					
					case 276799290:
					{
						this.burstEnded();
						break;
					}
					
					
					case 1641189249:
					{
						this.burstStarted();
						break;
					}
					
					
					case 1371293141:
					{
						this.updateAttackUnit();
						break;
					}
					
					
					case 1091347100:
					{
						return this.canAttackUnit(((global::evtedor.battle.entities.Unit) (dynargs[0]) ));
					}
					
					
					case 1607705265:
					{
						this.updateAttack();
						break;
					}
					
					
					case 1676139242:
					{
						this.updateAttackUnitWait();
						break;
					}
					
					
					case 1392825798:
					{
						this.updateAttackWait();
						break;
					}
					
					
					case 926793472:
					{
						this.enterAttack();
						break;
					}
					
					
					case 1018742270:
					{
						this.recalculateMoveSpeedup();
						break;
					}
					
					
					case 348889481:
					{
						this.recalculateTimeLimitedBoost();
						break;
					}
					
					
					case 356569909:
					{
						this.recalculateShotSpeedup();
						break;
					}
					
					
					case 285172661:
					{
						this.updateApproachUnit();
						break;
					}
					
					
					case 1207586961:
					{
						this.updateApproach();
						break;
					}
					
					
					case 1667194528:
					{
						this.enterApproach(((global::evtedor.battle.entities.IBattleMember) (dynargs[0]) ));
						break;
					}
					
					
					case 2120782269:
					{
						this.updateIdle();
						break;
					}
					
					
					case 963029825:
					{
						this.targetReached();
						break;
					}
					
					
					case 265314835:
					{
						this.exitState();
						break;
					}
					
					
					case 1503419481:
					{
						this.cancelSubGoal();
						break;
					}
					
					
					case 1909964039:
					{
						this.moveToSubgoal(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((global::evtedor.battle.entities.MapObject) (dynargs[3]) ));
						break;
					}
					
					
					case 1574667178:
					{
						this.updateSubGoal();
						break;
					}
					
					
					case 2086768671:
					{
						this.subGoalReached();
						break;
					}
					
					
					case 895580248:
					{
						this.updateMovement();
						break;
					}
					
					
					case 1286394604:
					{
						this.moveTo(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
						break;
					}
					
					
					case 660847585:
					{
						this.explode();
						break;
					}
					
					
					case 1050773078:
					{
						this.doResurrect(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 1705166689:
					{
						return this.resurrect();
					}
					
					
					case 1524463896:
					{
						this.spawnMilitia(global::haxe.lang.Runtime.toString(dynargs[0]), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
						break;
					}
					
					
					case 313104939:
					{
						this.checkMilitia();
						break;
					}
					
					
					case 1834757525:
					{
						this.onDeath();
						break;
					}
					
					
					case 247994079:
					{
						this.onExtraUnitDeath();
						break;
					}
					
					
					case 1681121836:
					{
						this.changeHealth(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
						break;
					}
					
					
					case 834513942:
					{
						return this.takeDamage(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((global::evtedor.battle.entities.Target) (dynargs[2]) ));
					}
					
					
					case 10893050:
					{
						this.deployAt(((global::evtedor.battle.Vec2) (dynargs[0]) ));
						break;
					}
					
					
					case 49846957:
					{
						return this.createEffect(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
					}
					
					
					case 1884827501:
					{
						return this.get_priority();
					}
					
					
					case 765933868:
					{
						return this.get_defender();
					}
					
					
					case 1462938046:
					{
						return this.getRelativeHealth();
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
			}
			
			// Void methods break out of the switch and return null here.
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's field and property names to the list before the base class adds its
		/// own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("burnDotMap");
			baseArr.push("burnDot");
			baseArr.push("burnCount");
			baseArr.push("enrageCount");
			baseArr.push("inSmoke");
			baseArr.push("smokeCount");
			baseArr.push("inStun");
			baseArr.push("weight");
			baseArr.push("stunStartTime");
			baseArr.push("healCount");
			baseArr.push("orgTargetY");
			baseArr.push("orgTargetX");
			baseArr.push("nextScan");
			baseArr.push("nextIdleTick");
			baseArr.push("deployed");
			baseArr.push("effects");
			baseArr.push("defenderPos");
			baseArr.push("freezeAppliers");
			baseArr.push("damageChanceEffects");
			baseArr.push("stunable");
			baseArr.push("stun");
			baseArr.push("shooter");
			baseArr.push("attackFreezed");
			baseArr.push("attackSlowed");
			baseArr.push("attackIncreaseCount");
			baseArr.push("retreating");
			baseArr.push("medkitArmorUpdateTime");
			baseArr.push("timeLimitedBoostsState");
			baseArr.push("armorPenaltyStacked");
			baseArr.push("moveSpeedPenaltyStacked");
			baseArr.push("moveSpeedBoostStacked");
			baseArr.push("armorBoostStacked");
			baseArr.push("damageBoost");
			baseArr.push("damageMissChance");
			baseArr.push("damageAttackSlow");
			baseArr.push("resurrections");
			baseArr.push("militia");
			baseArr.push("berserk");
			baseArr.push("hasCrit");
			baseArr.push("subGoalEndY");
			baseArr.push("subGoalEndX");
			baseArr.push("subGoalEndAt");
			baseArr.push("subGoalStartY");
			baseArr.push("subGoalStartX");
			baseArr.push("subGoalStartAt");
			baseArr.push("subGoalObj");
			baseArr.push("targetPosY");
			baseArr.push("targetPosX");
			baseArr.push("targetPosOccupied");
			baseArr.push("forceTarget");
			baseArr.push("targetFlare");
			baseArr.push("target");
			baseArr.push("reachedFlareId");
			baseArr.push("def");
			baseArr.push("stats");
			baseArr.push("moveSpeedup");
			baseArr.push("priority");
			baseArr.push("defender");
			baseArr.push("moveDirection");
			baseArr.push("spawnCount");
			baseArr.push("ownerUnit");
			baseArr.push("armor");
			baseArr.push("health");
			baseArr.push("state");
			baseArr.push("squad");
			baseArr.push("isExtraUnit");
			baseArr.push("isHero");
			baseArr.push("hasFlareTarget");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
