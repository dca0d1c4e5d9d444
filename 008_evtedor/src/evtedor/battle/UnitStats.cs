/*
 * Derives a unit's working battle stats from its UnitDef and the boost objects it owns, and builds
 * the chance-based effects the unit applies on hit. Callers construct it with a definition,
 * configure the boosts, then run one init path: initUnit for a levelled unit, initHero for an
 * attacking hero, initDefenderHero for a defending one. initUnit and initHero begin with
 * initCommon, which passes the def's movement and timing values through their boosts. Both hero
 * paths end in initAbilities, and initUnit does so when the def lists ability effects;
 * initAbilities hands each named effect to HeroAbilitiesApplyer. The remaining overrides expose
 * fields and methods to the haxe.lang runtime by hashed name.
 */
using System;
using haxe.ds;
using haxe.lang;
using haxe.root;
using evtedor.battle.effects;
namespace evtedor.battle{
	public class UnitStats : HxObject {
		/// <summary>
		/// Skips the initializer: all boost fields stay null and all numbers 0, so the boosts must
		/// be assigned before initCommon, initUnit or initHero is called, since each of these calls
		/// applyBoost on them.
		/// </summary>
		public UnitStats(global::haxe.lang.EmptyObject empty){
		}
		
		
		public UnitStats(string defId, global::evtedor.battle.UnitDef def){
			global::evtedor.battle.UnitStats.__hx_ctor_rambo_battle_UnitStats(this, defId, def);
		}
		
		
		/// <summary>
		/// Gives each boost a fresh object so no two instances share one, then zeroes the numeric
		/// stats and sets the effect lists to null. mineArmourBoost alone is a CappedUnitStatBoost,
		/// and since it is stored in a UnitStatBoost field it must derive from that type.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_UnitStats(global::evtedor.battle.UnitStats __hx_this, string defId, global::evtedor.battle.UnitDef def){
			__hx_this.mineArmourBoost = new global::evtedor.battle.CappedUnitStatBoost(null, 100);
			__hx_this.burstReloadBoost = new global::evtedor.battle.UnitStatBoost();
			__hx_this.periodBoost = new global::evtedor.battle.UnitStatBoost();
			__hx_this.shotDelayBoost = new global::evtedor.battle.UnitStatBoost();
			__hx_this.speedBoost = new global::evtedor.battle.UnitStatBoost();
			__hx_this.healBoost = new global::evtedor.battle.UnitStatBoost();
			__hx_this.healthBoost = new global::evtedor.battle.UnitStatBoost();
			__hx_this.damageBoost = new global::evtedor.battle.UnitStatBoost();
			// Only spawnTotalCount is reset here; the other spawn fields keep their default 0
			// until initSpawnStats runs.
			__hx_this.spawnTotalCount = 0;
			__hx_this.resurrections = null;
			__hx_this.militia = null;
			__hx_this.damageMissChance = null;
			__hx_this.damageAttackSlow = null;
			__hx_this.damageStun = null;
			__hx_this.evasion = null;
			__hx_this.reflectDamage = null;
			__hx_this.berserk = null;
			__hx_this.splash = null;
			__hx_this.crit = null;
			__hx_this.deathExplosionFriendyFire = false;
			__hx_this.deathExplosionDamage = 0;
			__hx_this.deathExplosionRange = 0;
			__hx_this.mineArmour = 0;
			__hx_this.burstReload = 0;
			__hx_this.period = 0;
			__hx_this.shotDelay = 0;
			__hx_this.speed = 0;
			__hx_this.hitHeal = 0;
			__hx_this.heal = 0;
			__hx_this.damage = 0;
			__hx_this.baseArmor = 0;
			__hx_this.health = 0;
			unchecked {
				// def is stored without a null check, yet every init path reads it, so a null def
				// fails on the first init call.
				__hx_this.defId = defId;
				__hx_this.def = def;
			}
		}
		
		
		/// <summary>
		/// Key passed to DamageAttackSlowStats.getEffectSourceForUnitType when a non-stackable slow
		/// needs a source id.
		/// </summary>
		public string defId;
		
		public global::evtedor.battle.UnitDef def;
		
		/// <summary>
		/// For heroes this is the HeroState value times 100, boosted on the attacker path; for
		/// levelled units it is the level's health after healthBoost.
		/// </summary>
		public int health;
		
		/// <summary>
		/// Zeroed by the constructor; none of the init methods here assign it.
		/// </summary>
		public int baseArmor;
		
		public int damage;
		
		/// <summary>
		/// Only initUnit sets this, from the level's heal through healBoost; the hero paths leave
		/// it at 0.
		/// </summary>
		public int heal;
		
		/// <summary>
		/// Copied from the level definition without a boost.
		/// </summary>
		public int hitHeal;
		
		public int speed;
		
		public int shotDelay;
		
		public int period;
		
		public int burstReload;
		
		/// <summary>
		/// Set only by initCommon and the reflective setters; initDefenderHero leaves it at its
		/// prior value.
		/// </summary>
		public int mineArmour;
		
		public int deathExplosionRange;
		
		public int deathExplosionDamage;
		
		public bool deathExplosionFriendyFire;
		
		/// <summary>
		/// crit, splash, berserk, reflectDamage, evasion, militia and resurrections start null, and
		/// nothing in this class fills or reads them apart from reflective access.
		/// </summary>
		public global::haxe.root.Array crit;
		
		public global::haxe.root.Array splash;
		
		public global::haxe.root.Array berserk;
		
		public global::haxe.root.Array reflectDamage;
		
		public global::haxe.root.Array evasion;
		
		/// <summary>
		/// Lists of DamageMissChanceStats, DamageAttackSlowStats and DamageStunStats read by
		/// createDamageChanceEffects; null marks a category as absent.
		/// </summary>
		public global::haxe.root.Array damageStun;
		
		public global::haxe.root.Array damageAttackSlow;
		
		public global::haxe.root.Array damageMissChance;
		
		public global::haxe.root.Array militia;
		
		public global::haxe.root.Array resurrections;
		
		/// <summary>
		/// The spawn fields are copied by initSpawnStats, which initUnit calls only when both the
		/// def's spawn stats and the level's spawned-units def exist; otherwise they stay 0.
		/// </summary>
		public int spawnTotalCount;
		
		public int spawnDelta;
		
		public int spawnPrepareTime;
		
		public int spawnCountDown;
		
		public int spawnDeathsCount;
		
		/// <summary>
		/// The init methods store applyBoost's result as a plain int, so a boost changed afterwards
		/// has no effect on these stats until an init method runs again.
		/// </summary>
		public global::evtedor.battle.UnitStatBoost damageBoost;
		
		public global::evtedor.battle.UnitStatBoost healthBoost;
		
		public global::evtedor.battle.UnitStatBoost healBoost;
		
		public global::evtedor.battle.UnitStatBoost speedBoost;
		
		public global::evtedor.battle.UnitStatBoost shotDelayBoost;
		
		public global::evtedor.battle.UnitStatBoost periodBoost;
		
		public global::evtedor.battle.UnitStatBoost burstReloadBoost;
		
		public global::evtedor.battle.UnitStatBoost mineArmourBoost;
		
		/// <summary>
		/// Builds one ChanceEffect per entry across the three lists, in the order miss chance,
		/// attack slow, stun, and returns null only when all three lists are null. Each miss entry
		/// and each stackable slow entry takes the next value of the global nextId counter. With
		/// nextId at 10, one miss entry and two stackable slows get ids 10, 11 and 12 and leave
		/// nextId at 13. Ids are drawn on every call, so calling this twice advances the counter
		/// twice.
		/// </summary>
		public virtual global::haxe.root.Array createDamageChanceEffects(){
			// An empty but non-null list still passes this check and produces an empty result
			// array rather than null.
			if (( ( ( this.damageMissChance == null ) && ( this.damageAttackSlow == null ) ) && ( this.damageStun == null ) )) {
				return null;
			}
			
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			if (( this.damageMissChance != null )) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.damageMissChance;
					while (( _g < _g1.length )) {
						global::evtedor.battle.DamageMissChanceStats def = ((global::evtedor.battle.DamageMissChanceStats) (_g1.__get(_g)) );
						_g++;
						// nextId++ hands out the current counter value and then advances it, so
						// each miss entry gets its own source id.
						result.push(new global::evtedor.battle.effects.ChanceEffect(def.chance, global::evtedor.battle.effects.Effect.Stackable(global::evtedor.battle.effects.StackableEffect.MissChance(def.percent), global::evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId++, def.duration)));
					}
					
				}
				
			}
			
			if (( this.damageAttackSlow != null )) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.damageAttackSlow;
					while (( _g < _g1.length )) {
						global::evtedor.battle.DamageAttackSlowStats def = ((global::evtedor.battle.DamageAttackSlowStats) (_g1.__get(_g)) );
						_g++;
						int effectSourceId;
						// A non-stackable slow reuses the id that getEffectSourceForUnitType
						// returns for this defId and leaves the counter untouched; a stackable
						// slow takes a fresh id exactly like a miss entry.
						if (! (def.stackable) ) {
							effectSourceId = global::evtedor.battle.DamageAttackSlowStats.getEffectSourceForUnitType(this.defId);
						}
						else {
							effectSourceId = global::evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId;
							global::evtedor.battle.effects._EffectSourceId.EffectSourceId_Impl_.nextId = (effectSourceId + 1);
						}
						
						int id = effectSourceId;
						result.push(new global::evtedor.battle.effects.ChanceEffect(def.chance, global::evtedor.battle.effects.Effect.Stackable(global::evtedor.battle.effects.StackableEffect.AttackSlow(def.percent, false), id, def.duration)));
					}
					
				}
				
			}
			
			if (( this.damageStun != null )) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = this.damageStun;
					while (( _g < _g1.length )) {
						global::evtedor.battle.DamageStunStats def = ((global::evtedor.battle.DamageStunStats) (_g1.__get(_g)) );
						_g++;
						// Stun entries use a Temporary effect instead of a Stackable one and draw
						// no source id.
						result.push(new global::evtedor.battle.effects.ChanceEffect(def.chance, global::evtedor.battle.effects.Effect.Temporary(0, def.duration)));
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Scales the hero's health and damage by 100 with no boosts applied, e.g. health 25
		/// becomes 2500. Speed and the timing values are copied straight from def without
		/// initCommon, so speedBoost, mineArmourBoost and the other boosts have no effect on this
		/// path. posX and posY are only passed on to the ability effects, wrapped in
		/// HeroType.Defender.
		/// </summary>
		public virtual void initDefenderHero(global::evtedor.battle.HeroState state, int posX, int posY){
			// Inside the unchecked block, a product beyond the int range wraps instead of
			// throwing.
			unchecked {
				this.health = ( state.health * 100 );
				this.damage = ( state.damage * 100 );
				this.speed = this.def.speed;
				this.shotDelay = this.def.shotDelay;
				this.period = this.def.period;
				this.burstReload = this.def.burstReload;
				this.initAbilities(state.abilityEffects, state.effectRange, global::evtedor.battle._UnitStats.HeroType.Defender(posX, posY));
			}
		}
		
		
		/// <summary>
		/// Scales health and damage by 100 before boosting, so for health 25 the boost works on
		/// 2500. initCommon runs first so that the squad-speed rule below can replace the boosted
		/// speed; calling it afterwards would undo that override.
		/// </summary>
		public virtual void initHero(global::evtedor.battle.HeroState state, global::evtedor.battle.UnitStats unit){
			int health = ( state.health * 100 );
			int damage = ( state.damage * 100 );
			this.initCommon();
			this.health = this.healthBoost.applyBoost(health);
			this.damage = this.damageBoost.applyBoost(damage);
			// The override needs both a non-zero squadSpeed and a companion unit; speed becomes
			// unit.speed times squadSpeed percent, truncated, e.g. 120 at 50 gives 60 and 125 at
			// 50 gives 62.
			if (( ( this.def.squadSpeed != 0 ) && ( unit != null ) )) {
				unchecked {
					this.speed = ((int) (( unit.speed * ( ((double) (this.def.squadSpeed) ) / 100.0 ) )) );
				}
				
			}
			
			// Abilities run last, once the stats above are in place, with the Attacker type.
			this.initAbilities(state.abilityEffects, state.effectRange, global::evtedor.battle._UnitStats.HeroType.Attacker);
		}
		
		
		/// <summary>
		/// Converts each entry of abilityEffects to a string and looks it up in the shared
		/// heroAbilityEffects map in State.instance.defs. In list order, it passes each definition
		/// found, with effectRange and type, to HeroAbilitiesApplyer. abilityEffects must be
		/// non-null because its length is read unguarded; initUnit checks this before calling,
		/// while the hero paths pass state.abilityEffects as is. An id repeated in the list is
		/// passed once per occurrence.
		/// </summary>
		public virtual void initAbilities(global::haxe.root.Array abilityEffects, int effectRange, global::evtedor.battle._UnitStats.HeroType type){
			{
				int _g = 0;
				int _g1 = abilityEffects.length;
				while (( _g < _g1 )) {
					int i = _g++;
					global::evtedor.battle.HeroAbilitiesApplyer.applyAbilityEffectUnit(this, ((global::evtedor.battle.HeroAbilityEffect) (((global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.heroAbilityEffects)) )).@get(global::haxe.lang.Runtime.toString(abilityEffects.__get(i)))) ), effectRange, type);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Requires an entry for level in def.levels, because the UnitLevelDef found there is
		/// dereferenced without a null check. Health, damage and heal go through their boosts,
		/// while hitHeal and the death-explosion values are copied from the level unboosted.
		/// </summary>
		public virtual void initUnit(int level){
			this.initCommon();
			global::evtedor.battle.UnitLevelDef levelDef = ((global::evtedor.battle.UnitLevelDef) (((global::haxe.ds.IntMap) (((object) (this.def.levels)) )).@get(level)) );
			this.health = this.healthBoost.applyBoost(levelDef.health);
			this.damage = this.damageBoost.applyBoost(levelDef.damage);
			this.heal = this.healBoost.applyBoost(levelDef.heal);
			this.hitHeal = levelDef.hitHeal;
			this.deathExplosionRange = levelDef.deathExplosionRange;
			this.deathExplosionDamage = levelDef.deathExplosionDamage;
			this.deathExplosionFriendyFire = levelDef.deathExplosionFriendyFire;
			if (( ( this.def.unitsSpawnStats != null ) && ( levelDef.spawnedUnitsDef != null ) )) {
				this.initSpawnStats(this.def.unitsSpawnStats, levelDef.spawnedUnitsDef);
			}
			
			if (( this.def.abilityEffects != null )) {
				// Unit abilities always use an effect range of 0 and the Attacker type.
				this.initAbilities(this.def.abilityEffects, 0, global::evtedor.battle._UnitStats.HeroType.Attacker);
			}
			
		}
		
		
		/// <summary>
		/// mineArmour has a base of 0, so its value is whatever mineArmourBoost returns for 0.
		/// Speed, shot delay, period and burst reload each come from the def value passed through
		/// the matching boost.
		/// </summary>
		public virtual void initCommon(){
			this.mineArmour = this.mineArmourBoost.applyBoost(0);
			unchecked {
				this.speed = this.speedBoost.applyBoost(this.def.speed);
				this.shotDelay = this.shotDelayBoost.applyBoost(this.def.shotDelay);
				this.period = this.periodBoost.applyBoost(this.def.period);
				this.burstReload = this.burstReloadBoost.applyBoost(this.def.burstReload);
			}
			
		}
		
		
		/// <summary>
		/// Takes spawn count, delta and deaths count from the level's SpawnedUnitsDef, and prepare
		/// time and countdown from the unit-wide SpawnDefs; values are copied without checks.
		/// </summary>
		public virtual void initSpawnStats(global::evtedor.battle.SpawnDefs unitsSpawnStats, global::evtedor.battle.SpawnedUnitsDef spawnedUnitsDef){
			unchecked {
				this.spawnTotalCount = spawnedUnitsDef.spawnCount;
				this.spawnDelta = spawnedUnitsDef.spawnDelta;
				this.spawnPrepareTime = unitsSpawnStats.preapreTime;
				this.spawnCountDown = unitsSpawnStats.countDown;
				this.spawnDeathsCount = spawnedUnitsDef.deathsCount;
			}
			
		}
		
		
		/// <summary>
		/// The numeric setter covers only the int fields; arrays, boosts, def, defId and the bool
		/// go through __hx_setField. The double is truncated toward zero but the original is
		/// returned, e.g. 99.9 stores 99.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 1195253525:
					{
						this.spawnDeathsCount = ((int) (@value) );
						return @value;
					}

					
					case 1600167702:
					{
						this.spawnCountDown = ((int) (@value) );
						return @value;
					}

					
					case 1958434489:
					{
						this.spawnPrepareTime = ((int) (@value) );
						return @value;
					}

					
					case 289358781:
					{
						this.spawnDelta = ((int) (@value) );
						return @value;
					}

					
					case 1041241222:
					{
						this.spawnTotalCount = ((int) (@value) );
						return @value;
					}

					
					case 635889936:
					{
						this.deathExplosionDamage = ((int) (@value) );
						return @value;
					}

					
					case 4783164:
					{
						this.deathExplosionRange = ((int) (@value) );
						return @value;
					}

					
					case 1235187363:
					{
						this.mineArmour = ((int) (@value) );
						return @value;
					}

					
					case 1753576729:
					{
						this.burstReload = ((int) (@value) );
						return @value;
					}

					
					case 991650049:
					{
						this.period = ((int) (@value) );
						return @value;
					}

					
					case 1383671849:
					{
						this.shotDelay = ((int) (@value) );
						return @value;
					}

					
					case 23697287:
					{
						this.speed = ((int) (@value) );
						return @value;
					}

					
					case 1519436059:
					{
						this.hitHeal = ((int) (@value) );
						return @value;
					}

					
					case 1158359336:
					{
						this.heal = ((int) (@value) );
						return @value;
					}

					
					case 501518447:
					{
						this.damage = ((int) (@value) );
						return @value;
					}

					
					case 896555182:
					{
						this.baseArmor = ((int) (@value) );
						return @value;
					}

					
					case 2097555612:
					{
						this.health = ((int) (@value) );
						return @value;
					}

					
					default:
					{
						return base.__hx_setField_f(field, hash, @value, handleProperties);
					}

				}

			}
		}
		
		
		/// <summary>
		/// Setter for boxed values, covering every field. Reference fields use a direct cast, so a
		/// value of the wrong type throws InvalidCastException. Ints, the bool and defId are
		/// converted with Runtime.toInt, toBool and toString.
		/// </summary>
		public override object __hx_setField(string field, int hash, object @value, bool handleProperties){
			unchecked {
				switch (hash){
					case 149303680:
					{
						// Any UnitStatBoost subclass is accepted here, including a
						// CappedUnitStatBoost.
						this.mineArmourBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 530843466:
					{
						this.burstReloadBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 1904603746:
					{
						this.periodBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 203242042:
					{
						this.shotDelayBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 1774605852:
					{
						this.speedBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 2102148315:
					{
						this.healBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 2105194727:
					{
						this.healthBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 391386164:
					{
						this.damageBoost = ((global::evtedor.battle.UnitStatBoost) (@value) );
						return @value;
					}

					
					case 1195253525:
					{
						this.spawnDeathsCount = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1600167702:
					{
						this.spawnCountDown = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1958434489:
					{
						this.spawnPrepareTime = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 289358781:
					{
						this.spawnDelta = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1041241222:
					{
						this.spawnTotalCount = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1001164172:
					{
						this.resurrections = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 623043091:
					{
						this.militia = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 115855199:
					{
						this.damageMissChance = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 1557569336:
					{
						this.damageAttackSlow = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 874255689:
					{
						this.damageStun = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 1011239429:
					{
						this.evasion = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 2050675852:
					{
						this.reflectDamage = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 1027709338:
					{
						this.berserk = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 1066959207:
					{
						this.splash = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 1103559770:
					{
						this.crit = ((global::haxe.root.Array) (@value) );
						return @value;
					}

					
					case 1000423792:
					{
						this.deathExplosionFriendyFire = global::haxe.lang.Runtime.toBool(@value);
						return @value;
					}

					
					case 635889936:
					{
						this.deathExplosionDamage = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 4783164:
					{
						this.deathExplosionRange = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1235187363:
					{
						this.mineArmour = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1753576729:
					{
						this.burstReload = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 991650049:
					{
						this.period = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1383671849:
					{
						this.shotDelay = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 23697287:
					{
						this.speed = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1519436059:
					{
						this.hitHeal = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 1158359336:
					{
						this.heal = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 501518447:
					{
						this.damage = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 896555182:
					{
						this.baseArmor = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 2097555612:
					{
						this.health = global::haxe.lang.Runtime.toInt(@value);
						return @value;
					}

					
					case 4995525:
					{
						this.def = ((global::evtedor.battle.UnitDef) (@value) );
						return @value;
					}

					
					case 1461859584:
					{
						this.defId = global::haxe.lang.Runtime.toString(@value);
						return @value;
					}

					
					default:
					{
						return base.__hx_setField(field, hash, @value, handleProperties);
					}

				}

			}
		}
		
		
		/// <summary>
		/// Method names are matched first, and each such lookup returns a new Closure bound to this
		/// instance; field hashes return the current value, with ints boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			unchecked {
				switch (hash){
					case 1659798804:
					{
						return new global::haxe.lang.Closure(this, "initSpawnStats", 1659798804);
					}

					
					case 1265881179:
					{
						return new global::haxe.lang.Closure(this, "initCommon", 1265881179);
					}

					
					case 1382087092:
					{
						return new global::haxe.lang.Closure(this, "initUnit", 1382087092);
					}

					
					case 1286641496:
					{
						return new global::haxe.lang.Closure(this, "initAbilities", 1286641496);
					}

					
					case 1237477162:
					{
						return new global::haxe.lang.Closure(this, "initHero", 1237477162);
					}

					
					case 1482724845:
					{
						return new global::haxe.lang.Closure(this, "initDefenderHero", 1482724845);
					}

					
					case 1665903011:
					{
						return new global::haxe.lang.Closure(this, "createDamageChanceEffects", 1665903011);
					}

					
					case 149303680:
					{
						return this.mineArmourBoost;
					}

					
					case 530843466:
					{
						return this.burstReloadBoost;
					}

					
					case 1904603746:
					{
						return this.periodBoost;
					}

					
					case 203242042:
					{
						return this.shotDelayBoost;
					}

					
					case 1774605852:
					{
						return this.speedBoost;
					}

					
					case 2102148315:
					{
						return this.healBoost;
					}

					
					case 2105194727:
					{
						return this.healthBoost;
					}

					
					case 391386164:
					{
						return this.damageBoost;
					}

					
					case 1195253525:
					{
						return this.spawnDeathsCount;
					}

					
					case 1600167702:
					{
						return this.spawnCountDown;
					}

					
					case 1958434489:
					{
						return this.spawnPrepareTime;
					}

					
					case 289358781:
					{
						return this.spawnDelta;
					}

					
					case 1041241222:
					{
						return this.spawnTotalCount;
					}

					
					case 1001164172:
					{
						return this.resurrections;
					}

					
					case 623043091:
					{
						return this.militia;
					}

					
					case 115855199:
					{
						return this.damageMissChance;
					}

					
					case 1557569336:
					{
						return this.damageAttackSlow;
					}

					
					case 874255689:
					{
						return this.damageStun;
					}

					
					case 1011239429:
					{
						return this.evasion;
					}

					
					case 2050675852:
					{
						return this.reflectDamage;
					}

					
					case 1027709338:
					{
						return this.berserk;
					}

					
					case 1066959207:
					{
						return this.splash;
					}

					
					case 1103559770:
					{
						return this.crit;
					}

					
					case 1000423792:
					{
						return this.deathExplosionFriendyFire;
					}

					
					case 635889936:
					{
						return this.deathExplosionDamage;
					}

					
					case 4783164:
					{
						return this.deathExplosionRange;
					}

					
					case 1235187363:
					{
						return this.mineArmour;
					}

					
					case 1753576729:
					{
						return this.burstReload;
					}

					
					case 991650049:
					{
						return this.period;
					}

					
					case 1383671849:
					{
						return this.shotDelay;
					}

					
					case 23697287:
					{
						return this.speed;
					}

					
					case 1519436059:
					{
						return this.hitHeal;
					}

					
					case 1158359336:
					{
						return this.heal;
					}

					
					case 501518447:
					{
						return this.damage;
					}

					
					case 896555182:
					{
						return this.baseArmor;
					}

					
					case 2097555612:
					{
						return this.health;
					}

					
					case 4995525:
					{
						return this.def;
					}

					
					case 1461859584:
					{
						return this.defId;
					}

					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}

				}

			}
		}
		
		
		/// <summary>
		/// Numeric getter for the int fields only; other hashes, including those of the bool and
		/// reference fields, fall through to HxObject.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties){
			unchecked {
				switch (hash){
					case 1195253525:
					{
						return ((double) (this.spawnDeathsCount) );
					}

					
					case 1600167702:
					{
						return ((double) (this.spawnCountDown) );
					}

					
					case 1958434489:
					{
						return ((double) (this.spawnPrepareTime) );
					}

					
					case 289358781:
					{
						return ((double) (this.spawnDelta) );
					}

					
					case 1041241222:
					{
						return ((double) (this.spawnTotalCount) );
					}

					
					case 635889936:
					{
						return ((double) (this.deathExplosionDamage) );
					}

					
					case 4783164:
					{
						return ((double) (this.deathExplosionRange) );
					}

					
					case 1235187363:
					{
						return ((double) (this.mineArmour) );
					}

					
					case 1753576729:
					{
						return ((double) (this.burstReload) );
					}

					
					case 991650049:
					{
						return ((double) (this.period) );
					}

					
					case 1383671849:
					{
						return ((double) (this.shotDelay) );
					}

					
					case 23697287:
					{
						return ((double) (this.speed) );
					}

					
					case 1519436059:
					{
						return ((double) (this.hitHeal) );
					}

					
					case 1158359336:
					{
						return ((double) (this.heal) );
					}

					
					case 501518447:
					{
						return ((double) (this.damage) );
					}

					
					case 896555182:
					{
						return ((double) (this.baseArmor) );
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
		/// Calls a method by hash, unpacking its arguments from dynargs by position, so dynargs
		/// must hold at least as many entries as the method takes. Void methods break out and
		/// return null; only createDamageChanceEffects returns its result, which may itself be
		/// null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs){
			unchecked {
				switch (hash){
					case 1659798804:
					{
						this.initSpawnStats(((global::evtedor.battle.SpawnDefs) (dynargs[0]) ), ((global::evtedor.battle.SpawnedUnitsDef) (dynargs[1]) ));
						break;
					}

					
					case 1265881179:
					{
						this.initCommon();
						break;
					}

					
					case 1382087092:
					{
						this.initUnit(global::haxe.lang.Runtime.toInt(dynargs[0]));
						break;
					}

					
					case 1286641496:
					{
						this.initAbilities(((global::haxe.root.Array) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::evtedor.battle._UnitStats.HeroType) (dynargs[2]) ));
						break;
					}

					
					case 1237477162:
					{
						this.initHero(((global::evtedor.battle.HeroState) (dynargs[0]) ), ((global::evtedor.battle.UnitStats) (dynargs[1]) ));
						break;
					}

					
					case 1482724845:
					{
						this.initDefenderHero(((global::evtedor.battle.HeroState) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]));
						break;
					}

					
					case 1665903011:
					{
						return this.createDamageChanceEffects();
					}

					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}

				}

			}
			
			return null;
		}
		
		
		/// <summary>
		/// Lists data fields only: boosts first, then spawn counters, effect lists, stats, def and
		/// defId. Method names are not included, and the base class appends its own names last.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr){
			baseArr.push("mineArmourBoost");
			baseArr.push("burstReloadBoost");
			baseArr.push("periodBoost");
			baseArr.push("shotDelayBoost");
			baseArr.push("speedBoost");
			baseArr.push("healBoost");
			baseArr.push("healthBoost");
			baseArr.push("damageBoost");
			baseArr.push("spawnDeathsCount");
			baseArr.push("spawnCountDown");
			baseArr.push("spawnPrepareTime");
			baseArr.push("spawnDelta");
			baseArr.push("spawnTotalCount");
			baseArr.push("resurrections");
			baseArr.push("militia");
			baseArr.push("damageMissChance");
			baseArr.push("damageAttackSlow");
			baseArr.push("damageStun");
			baseArr.push("evasion");
			baseArr.push("reflectDamage");
			baseArr.push("berserk");
			baseArr.push("splash");
			baseArr.push("crit");
			baseArr.push("deathExplosionFriendyFire");
			baseArr.push("deathExplosionDamage");
			baseArr.push("deathExplosionRange");
			baseArr.push("mineArmour");
			baseArr.push("burstReload");
			baseArr.push("period");
			baseArr.push("shotDelay");
			baseArr.push("speed");
			baseArr.push("hitHeal");
			baseArr.push("heal");
			baseArr.push("damage");
			baseArr.push("baseArmor");
			baseArr.push("health");
			baseArr.push("def");
			baseArr.push("defId");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
