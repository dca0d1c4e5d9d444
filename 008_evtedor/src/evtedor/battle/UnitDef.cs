/*
 * Holds the per-type settings for a battle unit and builds unit entities from them. The static
 * constructor fills one shared name-to-factory map; `init` then rescales the raw values in place,
 * derives the squared values, takes a damage-source id from `Defs` and picks this def's factory
 * from that map by `battleType`. `createInstance` calls that factory. `hxSerialize` and
 * `hxUnserialize` write and read the same fields in the same fixed order. The `__hx_*` overrides
 * give name-hash access to every field for dynamic get, set and call.
 */
using System;
using haxe.lang;
namespace evtedor.battle {
	/// <summary>
	/// Several raw values only make sense after `init` has run once on the instance. Each such
	/// value is stored back into the same field, so the field holds the raw value before `init` and
	/// the scaled value after it.
	/// </summary>
	public class UnitDef : global::evtedor.battle.EntityDef {
		/// <summary>
		/// Shared by every `UnitDef`. It maps a type name such as "Tank" to a function object that
		/// constructs the matching entity, and `init` picks from it by `battleType`.
		/// </summary>
		public static global::haxe.ds.StringMap ctorMap;
		public string prefab;
		
		public string replayIconId;
		
		public int deployCost;
		
		public int cellSize;
		
		public int speed;
		
		public int squadSpeed;
		
		public int aggroRange;
		
		/// <summary>
		/// Set only by `init`, as the scaled `aggroRange` times itself.
		/// </summary>
		public int aggroRangeSq;
		
		/// <summary>
		/// `rangeMin`, `rangeMax` and their squared forms are all rewritten by `init`, so each one
		/// is the scaled value after it runs.
		/// </summary>
		public int rangeMin;
		
		public int rangeMax;
		
		public int rangeMinSq;
		
		public int rangeMaxSq;
		
		/// <summary>
		/// This defaults to 500 and `targetUpdatePeriod` to 2000. Neither is rescaled by `init`.
		/// </summary>
		public int targetSearchPeriod;
		
		public int targetUpdatePeriod;
		
		public int shotDelay;
		
		public int period;
		
		public int projectileSpeed;
		
		/// <summary>
		/// `init` raises any value of zero or below to 1.
		/// </summary>
		public int burstLength;
		
		/// <summary>
		/// `init` replaces any value of zero or below with `period`.
		/// </summary>
		public int burstReload;
		
		public int spread;
		
		public int damageRange;
		
		public int damageRangeSq;
		
		public int damageDist;
		
		public int damageAngle;
		
		/// <summary>
		/// Unlike the other squared fields, `init` does not derive this one from a base range, so
		/// it is kept exactly as loaded.
		/// </summary>
		public int healRangeSq;
		
		public global::haxe.ds.StringMap healConditions;
		
		public global::haxe.root.Array abilityEffects;
		
		/// <summary>
		/// Values are `UnitLevelDef` objects, and `init` calls `init()` on each non-null one. Null
		/// skips that pass.
		/// </summary>
		public global::haxe.ds.IntMap levels;
		
		public bool isHero;
		
		public bool friendlyFire;
		
		/// <summary>
		/// Defaults to 100. After `init` it holds the value as a share of `defs.maxPriority`,
		/// capped at 100.
		/// </summary>
		public int priority;
		
		public int stunRemoveWeight;
		
		/// <summary>
		/// Assigned by `init` from the running counter in `Defs`, so each initialised def gets the
		/// next id in sequence.
		/// </summary>
		public int damageSource;
		
		/// <summary>
		/// A factory taken from `ctorMap` during `init`. `createInstance` calls it, so it must be
		/// set before any unit is built.
		/// </summary>
		public global::haxe.lang.Function ctor;
		
		public global::evtedor.battle.SpawnDefs unitsSpawnStats;
		
		/// <summary>
		/// Skips all default values. It passes the empty marker to the base so neither level runs
		/// its field setup; used when the fields will be filled later, for example by
		/// unserializing.
		/// </summary>
		public UnitDef(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		/// <summary>
		/// Runs the static setup routine, which writes every default value and then the base
		/// defaults.
		/// </summary>
		public UnitDef() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.battle.UnitDef.__hx_ctor_rambo_battle_UnitDef(this);
		}
		
		
		/// <summary>
		/// Runs once, before the first use of `UnitDef`. It registers eight type names, each bound
		/// to a function object that constructs one entity class.
		/// </summary>
		static UnitDef() {
			object mapObject = null;
			// Every local below (`unitMap`, `tankMap` and so on) is this same map, so all eight
			// `set` calls fill one table.
			global::haxe.ds.StringMap map = new global::haxe.ds.StringMap();
			global::haxe.ds.StringMap unitMap = map;
			UnitDef_Anon_316__Fun unitCtor;
			// Reuses the function's single cached instance if one exists, otherwise creates it and
			// caches it. The same pattern repeats for each entry below.
			if (global::evtedor.battle.UnitDef_Anon_316__Fun.__hx_current != null) {
				unitCtor = global::evtedor.battle.UnitDef_Anon_316__Fun.__hx_current;
			}
			else {
				unitCtor = new global::evtedor.battle.UnitDef_Anon_316__Fun();
				global::evtedor.battle.UnitDef_Anon_316__Fun.__hx_current = unitCtor;
			}
			unitMap.set("Unit", ((object) (unitCtor) ));
			global::haxe.ds.StringMap tankMap = map;
			UnitDef_Anon_317__Fun tankCtor;
			if (global::evtedor.battle.UnitDef_Anon_317__Fun.__hx_current != null) {
				tankCtor = global::evtedor.battle.UnitDef_Anon_317__Fun.__hx_current;
			}
			else {
				tankCtor = new global::evtedor.battle.UnitDef_Anon_317__Fun();
				global::evtedor.battle.UnitDef_Anon_317__Fun.__hx_current = tankCtor;
			}
			tankMap.set("Tank", ((object) (tankCtor) ));
			global::haxe.ds.StringMap flameThrowerMap = map;
			UnitDef_Anon_318__Fun flameThrowerCtor;
			if (global::evtedor.battle.UnitDef_Anon_318__Fun.__hx_current != null) {
				flameThrowerCtor = global::evtedor.battle.UnitDef_Anon_318__Fun.__hx_current;
			}
			else {
				flameThrowerCtor = new global::evtedor.battle.UnitDef_Anon_318__Fun();
				global::evtedor.battle.UnitDef_Anon_318__Fun.__hx_current = flameThrowerCtor;
			}
			flameThrowerMap.set("FlameThrower", ((object) (flameThrowerCtor) ));
			global::haxe.ds.StringMap fireBuggyMap = map;
			UnitDef_Anon_319__Fun fireBuggyCtor;
			if (global::evtedor.battle.UnitDef_Anon_319__Fun.__hx_current != null) {
				fireBuggyCtor = global::evtedor.battle.UnitDef_Anon_319__Fun.__hx_current;
			}
			else {
				fireBuggyCtor = new global::evtedor.battle.UnitDef_Anon_319__Fun();
				global::evtedor.battle.UnitDef_Anon_319__Fun.__hx_current = fireBuggyCtor;
			}
			fireBuggyMap.set("FireBuggy", ((object) (fireBuggyCtor) ));
			global::haxe.ds.StringMap machineGunnerMap = map;
			UnitDef_Anon_320__Fun machineGunnerCtor;
			if (global::evtedor.battle.UnitDef_Anon_320__Fun.__hx_current != null) {
				machineGunnerCtor = global::evtedor.battle.UnitDef_Anon_320__Fun.__hx_current;
			}
			else {
				machineGunnerCtor = new global::evtedor.battle.UnitDef_Anon_320__Fun();
				global::evtedor.battle.UnitDef_Anon_320__Fun.__hx_current = machineGunnerCtor;
			}
			machineGunnerMap.set("MachineGunner", ((object) (machineGunnerCtor) ));
			global::haxe.ds.StringMap medicMap = map;
			UnitDef_Anon_321__Fun medicCtor;
			if (global::evtedor.battle.UnitDef_Anon_321__Fun.__hx_current != null) {
				medicCtor = global::evtedor.battle.UnitDef_Anon_321__Fun.__hx_current;
			}
			else {
				medicCtor = new global::evtedor.battle.UnitDef_Anon_321__Fun();
				global::evtedor.battle.UnitDef_Anon_321__Fun.__hx_current = medicCtor;
			}
			medicMap.set("Medic", ((object) (medicCtor) ));
			global::haxe.ds.StringMap shotgunnerMap = map;
			UnitDef_Anon_322__Fun shotgunnerCtor;
			if (global::evtedor.battle.UnitDef_Anon_322__Fun.__hx_current != null) {
				shotgunnerCtor = global::evtedor.battle.UnitDef_Anon_322__Fun.__hx_current;
			}
			else {
				shotgunnerCtor = new global::evtedor.battle.UnitDef_Anon_322__Fun();
				global::evtedor.battle.UnitDef_Anon_322__Fun.__hx_current = shotgunnerCtor;
			}
			shotgunnerMap.set("Shotgunner", ((object) (shotgunnerCtor) ));
			global::haxe.ds.StringMap armoredCarMap = map;
			UnitDef_Anon_323__Fun armoredCarCtor;
			if (global::evtedor.battle.UnitDef_Anon_323__Fun.__hx_current != null) {
				armoredCarCtor = global::evtedor.battle.UnitDef_Anon_323__Fun.__hx_current;
			}
			else {
				armoredCarCtor = new global::evtedor.battle.UnitDef_Anon_323__Fun();
				global::evtedor.battle.UnitDef_Anon_323__Fun.__hx_current = armoredCarCtor;
			}
			armoredCarMap.set("ArmoredCar", ((object) (armoredCarCtor) ));
			mapObject = map;
			// The map is published only after all entries are added, so readers of `ctorMap` never
			// see a partly built table.
			global::evtedor.battle.UnitDef.ctorMap = ((global::haxe.ds.StringMap) (mapObject) );
		}
		
		
		/// <summary>
		/// Sets this class's defaults first and only then calls the `EntityDef` routine. The base
		/// routine therefore runs after these assignments.
		/// </summary>
		protected static void __hx_ctor_rambo_battle_UnitDef(global::evtedor.battle.UnitDef __hx_this) {
			__hx_this.unitsSpawnStats = null;
			__hx_this.damageSource = 0;
			__hx_this.stunRemoveWeight = 0;
			// 100 is the ceiling `init` later clamps to, so an untouched priority stays at the top
			// of the range when `maxPriority` is 100.
			__hx_this.priority = 100;
			__hx_this.friendlyFire = false;
			__hx_this.isHero = false;
			__hx_this.levels = null;
			__hx_this.abilityEffects = null;
			__hx_this.healConditions = null;
			__hx_this.healRangeSq = 0;
			__hx_this.damageAngle = 0;
			__hx_this.damageDist = 0;
			__hx_this.damageRangeSq = 0;
			__hx_this.damageRange = 0;
			__hx_this.spread = 0;
			__hx_this.burstReload = 0;
			__hx_this.burstLength = 0;
			__hx_this.projectileSpeed = 0;
			__hx_this.period = 0;
			__hx_this.shotDelay = 0;
			// These two periods are the only timing fields with non-zero defaults.
			__hx_this.targetUpdatePeriod = 2000;
			__hx_this.targetSearchPeriod = 500;
			__hx_this.rangeMaxSq = 0;
			__hx_this.rangeMinSq = 0;
			__hx_this.rangeMax = 0;
			__hx_this.rangeMin = 0;
			__hx_this.aggroRangeSq = 0;
			__hx_this.aggroRange = 0;
			__hx_this.squadSpeed = 0;
			__hx_this.speed = 0;
			__hx_this.cellSize = 0;
			__hx_this.deployCost = 0;
			global::evtedor.battle.EntityDef.__hx_ctor_evtedor_battle_EntityDef(__hx_this);
		}
		
		
		/// <summary>
		/// Builds a unit through `ctor` and casts the result to `Unit`. If `init` never set `ctor`,
		/// or the map had no entry for `battleType`, `ctor` is null and the call throws a
		/// `NullReferenceException`.
		/// </summary>
		public global::evtedor.battle.entities.Unit createInstance(int id, global::evtedor.battle.UnitStats stats, int x, int y, global::evtedor.battle.Squad squad, int savedHealth, global::evtedor.battle.entities.Unit ownedUnit) {
			// The order in the array differs from the parameter order: def, x, y, squad, id,
			// stats, savedHealth, ownedUnit. The factories read it in exactly that order.
			return ((global::evtedor.battle.entities.Unit) (this.ctor.__hx_invokeDynamic(new object[]{this, x, y, squad, id, stats, savedHealth, ownedUnit})) );
		}
		
		
		/// <summary>
		/// Must run exactly once per def, after its raw values are loaded. Every range and speed is
		/// multiplied by 8 and divided by 100 in place, so a second call would shrink them again
		/// and use up another damage-source id.
		/// </summary>
		public override void init(string name, global::evtedor.battle.Defs defs) {
			base.init(name, defs);
			// Integer math truncates. A speed of 250 becomes 2000/100 = 20, while a speed of 12
			// becomes 96/100 = 0.
			this.speed = ( ( this.speed * 8 ) / 100 );
			// The fallback uses `rangeMin` before `rangeMin` is rescaled. For example, a
			// `rangeMin` of 300 gives an `aggroRange` of 600.
			if ((this.aggroRange == 0)) {
				this.aggroRange = ( this.rangeMin * 2 );
			}
			
			// Continuing the example, 600*8/100 = 48, so `aggroRangeSq` is 2304.
			this.aggroRange = ( ( this.aggroRange * 8 ) / 100 );
			int value = this.aggroRange;
			// Squares use plain `int` multiplication, so they are exact only while the scaled
			// value is at most 46340.
			this.aggroRangeSq = ( value * value );
			// This also reads the unscaled `rangeMin`, which guarantees the range is at least 200
			// raw units wide. With `rangeMin` 300 and `rangeMax` 0, `rangeMax` becomes 500, which
			// scales to 40 with a square of 1600.
			if ((this.rangeMax <= this.rangeMin)) {
				this.rangeMax = ( this.rangeMin + 200 );
			}
			
			this.rangeMax = ( ( this.rangeMax * 8 ) / 100 );
			int value1 = this.rangeMax;
			this.rangeMaxSq = ( value1 * value1 );
			// `rangeMin` is rescaled last because both fallbacks above need its raw value. Moving
			// this line earlier would change them. In the example, 300 becomes 24 and its square
			// 576.
			this.rangeMin = ( ( this.rangeMin * 8 ) / 100 );
			int value2 = this.rangeMin;
			this.rangeMinSq = ( value2 * value2 );
			// `spread`, `damageRange`, `damageDist` and `projectileSpeed` use the same ×8/100
			// scaling. `damageAngle` and the timing fields are left as they are.
			this.spread = ( ( this.spread * 8 ) / 100 );
			this.damageRange = ( ( this.damageRange * 8 ) / 100 );
			int value3 = this.damageRange;
			this.damageRangeSq = ( value3 * value3 );
			this.damageDist = ( ( this.damageDist * 8 ) / 100 );
			this.projectileSpeed = ( ( this.projectileSpeed * 8 ) / 100 );
			// If the burst reload was not given, it falls back to the shot period. A reload of 0
			// with `period` 1000 becomes 1000.
			if ((this.burstReload <= 0)) {
				this.burstReload = this.period;
			}
			
			// A burst needs at least one shot. A value of 0 or less becomes 1.
			if ((this.burstLength <= 0)) {
				this.burstLength = 1;
			}
			
			if ((this.levels != null)) {
				// Walks the values of the level map through the dynamic iterator protocol, calling
				// `hasNext` and `next` by name and hash.
				object levelIterator = new global::haxe.ds._IntMap.IntMapValueIterator(((global::haxe.ds.IntMap) (this.levels) ));
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(levelIterator, "hasNext", 407283053, ((object[]) (null) )))) {
					global::evtedor.battle.UnitLevelDef x = ((global::evtedor.battle.UnitLevelDef) (global::haxe.lang.Runtime.callField(levelIterator, "next", 1224901875, ((object[]) (null) ))) );
					// Null entries in the map are skipped rather than initialised.
					if ((x != null)) {
						x.init();
					}
					
				}
				
			}
			
			// Turns the priority into a share of `defs.maxPriority`. With 150 and a maximum of 200
			// the result is 75. With 300 and 200 it is 150, which the next line caps at 100.
			// `maxPriority` must be non-zero, since integer division by zero throws.
			int x1 = ( ( this.priority * 100 ) / defs.maxPriority );
			this.priority = ( (x1 < 100) ? x1 : 100 );
			// Takes the current counter from `Defs` and advances it, so the order in which defs
			// are initialised decides which id each one gets.
			int sourceId = defs.nextDamageSourceId;
			defs.nextDamageSourceId = ( sourceId + 1 );
			this.damageSource = ((int) (sourceId) );
			// Looks up the factory by the type name in `battleType`. An unknown name makes `get`
			// return null, which leaves `ctor` null.
			this.ctor = ((global::haxe.lang.Function) (((global::haxe.ds.StringMap) (global::evtedor.battle.UnitDef.ctorMap) ).get(this.battleType)) );
		}
		
		
		/// <summary>
		/// Writes the base fields first and then this class's fields in a fixed order.
		/// `hxUnserialize` must read them in the same order, so any added field has to go into both
		/// methods at the same place.
		/// </summary>
		public override void hxSerialize(global::haxe.Serializer s) {
			base.hxSerialize(s);
			s.serialize(this.prefab);
			s.serialize(this.replayIconId);
			s.serialize(((object) (this.deployCost) ));
			s.serialize(((object) (this.cellSize) ));
			s.serialize(((object) (this.speed) ));
			s.serialize(((object) (this.squadSpeed) ));
			s.serialize(((object) (this.aggroRange) ));
			s.serialize(((object) (this.aggroRangeSq) ));
			s.serialize(((object) (this.rangeMin) ));
			s.serialize(((object) (this.rangeMax) ));
			s.serialize(((object) (this.rangeMinSq) ));
			s.serialize(((object) (this.rangeMaxSq) ));
			s.serialize(((object) (this.targetSearchPeriod) ));
			s.serialize(((object) (this.targetUpdatePeriod) ));
			s.serialize(((object) (this.shotDelay) ));
			s.serialize(((object) (this.period) ));
			s.serialize(((object) (this.projectileSpeed) ));
			s.serialize(((object) (this.burstLength) ));
			s.serialize(((object) (this.burstReload) ));
			s.serialize(((object) (this.spread) ));
			s.serialize(((object) (this.damageRange) ));
			s.serialize(((object) (this.damageRangeSq) ));
			s.serialize(((object) (this.damageDist) ));
			s.serialize(((object) (this.damageAngle) ));
			s.serialize(((object) (this.healRangeSq) ));
			s.serialize(this.healConditions);
			s.serialize(this.abilityEffects);
			s.serialize(this.levels);
			s.serialize(((object) (this.isHero) ));
			s.serialize(((object) (this.friendlyFire) ));
			s.serialize(((object) (this.priority) ));
			s.serialize(((object) (this.stunRemoveWeight) ));
			s.serialize(((object) (this.damageSource) ));
			// `ctor` is not written. A def rebuilt from this data has no factory until something
			// assigns one.
			s.serialize(this.unitsSpawnStats);
		}
		
		
		/// <summary>
		/// Reads the values back in the exact order `hxSerialize` wrote them. The scaled and
		/// squared values come back as stored, so calling `init` again on a rebuilt def would
		/// rescale them a second time.
		/// </summary>
		public override void hxUnserialize(global::haxe.Unserializer s) {
			base.hxUnserialize(s);
			// Each value is converted with the runtime helpers (`toString`, `toInt`, `toBool`)
			// because `unserialize` returns an untyped object.
			this.prefab = global::haxe.lang.Runtime.toString(s.unserialize());
			this.replayIconId = global::haxe.lang.Runtime.toString(s.unserialize());
			this.deployCost = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.cellSize = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.speed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.squadSpeed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.aggroRange = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.aggroRangeSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMin = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMax = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMinSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.rangeMaxSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetSearchPeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.targetUpdatePeriod = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.shotDelay = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.period = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.projectileSpeed = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.burstLength = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.burstReload = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.spread = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageRange = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageRangeSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageDist = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageAngle = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.healRangeSq = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.healConditions = ((global::haxe.ds.StringMap) (s.unserialize()) );
			this.abilityEffects = ((global::haxe.root.Array) (s.unserialize()) );
			this.levels = ((global::haxe.ds.IntMap) (s.unserialize()) );
			this.isHero = global::haxe.lang.Runtime.toBool(s.unserialize());
			this.friendlyFire = global::haxe.lang.Runtime.toBool(s.unserialize());
			this.priority = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.stunRemoveWeight = global::haxe.lang.Runtime.toInt(s.unserialize());
			this.damageSource = global::haxe.lang.Runtime.toInt(s.unserialize());
			// This is the last field written, so this is the last read.
			this.unitsSpawnStats = ((global::evtedor.battle.SpawnDefs) (s.unserialize()) );
		}
		
		
		/// <summary>
		/// Dynamic setter for numeric fields, selected by the hash of the field name. Only the int
		/// fields are listed; any other hash falls through to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 574960298:
				{
					// The cast truncates toward zero, so 2.9 is stored as 2. The method still
					// returns the original double, not the stored value.
					this.damageSource = ((int) (value) );
					return value;
				}
				
				
				case 662322486:
				{
					this.stunRemoveWeight = ((int) (value) );
					return value;
				}
				
				
				case 993950564:
				{
					this.priority = ((int) (value) );
					return value;
				}
				
				
				case 2071038835:
				{
					this.healRangeSq = ((int) (value) );
					return value;
				}
				
				
				case 54407396:
				{
					this.damageAngle = ((int) (value) );
					return value;
				}
				
				
				case 707364725:
				{
					this.damageDist = ((int) (value) );
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = ((int) (value) );
					return value;
				}
				
				
				case 1148949198:
				{
					this.damageRange = ((int) (value) );
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = ((int) (value) );
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = ((int) (value) );
					return value;
				}
				
				
				case 61716134:
				{
					this.burstLength = ((int) (value) );
					return value;
				}
				
				
				case 407925982:
				{
					this.projectileSpeed = ((int) (value) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (value) );
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = ((int) (value) );
					return value;
				}
				
				
				case 82214107:
				{
					this.targetUpdatePeriod = ((int) (value) );
					return value;
				}
				
				
				case 1768449914:
				{
					this.targetSearchPeriod = ((int) (value) );
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = ((int) (value) );
					return value;
				}
				
				
				case 1527988179:
				{
					this.rangeMinSq = ((int) (value) );
					return value;
				}
				
				
				case 1184731367:
				{
					this.rangeMax = ((int) (value) );
					return value;
				}
				
				
				case 1184733141:
				{
					this.rangeMin = ((int) (value) );
					return value;
				}
				
				
				case 307226781:
				{
					this.aggroRangeSq = ((int) (value) );
					return value;
				}
				
				
				case 471702047:
				{
					this.aggroRange = ((int) (value) );
					return value;
				}
				
				
				case 1945794157:
				{
					this.squadSpeed = ((int) (value) );
					return value;
				}
				
				
				case 23697287:
				{
					this.speed = ((int) (value) );
					return value;
				}
				
				
				case 460875651:
				{
					this.cellSize = ((int) (value) );
					return value;
				}
				
				
				case 556560404:
				{
					this.deployCost = ((int) (value) );
					return value;
				}
				
				
				
				// Unknown hashes, including fields of `EntityDef`, are left to the base class.
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic setter for any field type. It covers the references, `ctor`, the bools and the
		/// strings as well as the ints, each converted with the runtime helpers before it is
		/// stored.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1021968435:
				{
					this.unitsSpawnStats = ((global::evtedor.battle.SpawnDefs) (value) );
					return value;
				}
				
				
				// Assigning `ctor` here replaces the factory `init` chose. `createInstance` uses
				// whatever is stored.
				case 1103660564:
				{
					this.ctor = ((global::haxe.lang.Function) (value) );
					return value;
				}
				
				
				case 574960298:
				{
					this.damageSource = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 662322486:
				{
					this.stunRemoveWeight = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 993950564:
				{
					this.priority = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 130457025:
				{
					this.friendlyFire = ((bool) (global::haxe.lang.Runtime.toBool(value)) );
					return value;
				}
				
				
				case 1651637508:
				{
					this.isHero = ((bool) (global::haxe.lang.Runtime.toBool(value)) );
					return value;
				}
				
				
				case 609205871:
				{
					this.levels = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				
				
				case 1159304248:
				{
					this.abilityEffects = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 178433472:
				{
					this.healConditions = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 2071038835:
				{
					this.healRangeSq = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 54407396:
				{
					this.damageAngle = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 707364725:
				{
					this.damageDist = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 144747276:
				{
					this.damageRangeSq = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1148949198:
				{
					this.damageRange = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1133691507:
				{
					this.spread = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1753576729:
				{
					this.burstReload = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 61716134:
				{
					this.burstLength = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 407925982:
				{
					this.projectileSpeed = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 991650049:
				{
					this.period = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1383671849:
				{
					this.shotDelay = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 82214107:
				{
					this.targetUpdatePeriod = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1768449914:
				{
					this.targetSearchPeriod = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1439768933:
				{
					this.rangeMaxSq = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1527988179:
				{
					this.rangeMinSq = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1184731367:
				{
					this.rangeMax = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1184733141:
				{
					this.rangeMin = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 307226781:
				{
					this.aggroRangeSq = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 471702047:
				{
					this.aggroRange = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 1945794157:
				{
					this.squadSpeed = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 23697287:
				{
					this.speed = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 460875651:
				{
					this.cellSize = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 556560404:
				{
					this.deployCost = ((int) (global::haxe.lang.Runtime.toInt(value)) );
					return value;
				}
				
				
				case 194603579:
				{
					// String fields go through `Runtime.toString`, so a non-string value is
					// converted instead of cast.
					this.replayIconId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 783733380:
				{
					this.prefab = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					// The value returned is the one passed in, whichever branch runs.
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic getter by name hash. Field hashes return the current value, boxed for the value
		/// types.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				// Method names return a new closure bound to this instance, so the method can be
				// called later through the function protocol.
				case 112843575:
				{
					return new global::haxe.lang.Closure(this, "hxUnserialize", 112843575);
				}
				
				
				case 336134320:
				{
					return new global::haxe.lang.Closure(this, "hxSerialize", 336134320);
				}
				
				
				case 1169898256:
				{
					return new global::haxe.lang.Closure(this, "init", 1169898256);
				}
				
				
				case 740007601:
				{
					return new global::haxe.lang.Closure(this, "createInstance", 740007601);
				}
				
				
				case 1021968435:
				{
					return this.unitsSpawnStats;
				}
				
				
				case 1103660564:
				{
					return this.ctor;
				}
				
				
				case 574960298:
				{
					return this.damageSource;
				}
				
				
				case 662322486:
				{
					return this.stunRemoveWeight;
				}
				
				
				case 993950564:
				{
					return this.priority;
				}
				
				
				case 130457025:
				{
					return this.friendlyFire;
				}
				
				
				case 1651637508:
				{
					return this.isHero;
				}
				
				
				case 609205871:
				{
					return this.levels;
				}
				
				
				case 1159304248:
				{
					return this.abilityEffects;
				}
				
				
				case 178433472:
				{
					return this.healConditions;
				}
				
				
				case 2071038835:
				{
					return this.healRangeSq;
				}
				
				
				case 54407396:
				{
					return this.damageAngle;
				}
				
				
				case 707364725:
				{
					return this.damageDist;
				}
				
				
				case 144747276:
				{
					return this.damageRangeSq;
				}
				
				
				case 1148949198:
				{
					return this.damageRange;
				}
				
				
				case 1133691507:
				{
					return this.spread;
				}
				
				
				case 1753576729:
				{
					return this.burstReload;
				}
				
				
				case 61716134:
				{
					return this.burstLength;
				}
				
				
				case 407925982:
				{
					return this.projectileSpeed;
				}
				
				
				case 991650049:
				{
					return this.period;
				}
				
				
				case 1383671849:
				{
					return this.shotDelay;
				}
				
				
				case 82214107:
				{
					return this.targetUpdatePeriod;
				}
				
				
				case 1768449914:
				{
					return this.targetSearchPeriod;
				}
				
				
				case 1439768933:
				{
					return this.rangeMaxSq;
				}
				
				
				case 1527988179:
				{
					return this.rangeMinSq;
				}
				
				
				case 1184731367:
				{
					return this.rangeMax;
				}
				
				
				case 1184733141:
				{
					return this.rangeMin;
				}
				
				
				case 307226781:
				{
					return this.aggroRangeSq;
				}
				
				
				case 471702047:
				{
					return this.aggroRange;
				}
				
				
				case 1945794157:
				{
					return this.squadSpeed;
				}
				
				
				case 23697287:
				{
					return this.speed;
				}
				
				
				case 460875651:
				{
					return this.cellSize;
				}
				
				
				case 556560404:
				{
					return this.deployCost;
				}
				
				
				case 194603579:
				{
					return this.replayIconId;
				}
				
				
				case 783733380:
				{
					return this.prefab;
				}
				
				
				default:
				{
					// Fields and methods of `EntityDef` are resolved by the base class.
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Numeric getter. It covers only the int fields, widened to double; any other hash,
		/// including the bools, goes to the base class.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 574960298:
				{
					return ((double) (this.damageSource) );
				}
				
				
				case 662322486:
				{
					return ((double) (this.stunRemoveWeight) );
				}
				
				
				case 993950564:
				{
					return ((double) (this.priority) );
				}
				
				
				case 2071038835:
				{
					return ((double) (this.healRangeSq) );
				}
				
				
				case 54407396:
				{
					return ((double) (this.damageAngle) );
				}
				
				
				case 707364725:
				{
					return ((double) (this.damageDist) );
				}
				
				
				case 144747276:
				{
					return ((double) (this.damageRangeSq) );
				}
				
				
				case 1148949198:
				{
					return ((double) (this.damageRange) );
				}
				
				
				case 1133691507:
				{
					return ((double) (this.spread) );
				}
				
				
				case 1753576729:
				{
					return ((double) (this.burstReload) );
				}
				
				
				case 61716134:
				{
					return ((double) (this.burstLength) );
				}
				
				
				case 407925982:
				{
					return ((double) (this.projectileSpeed) );
				}
				
				
				case 991650049:
				{
					return ((double) (this.period) );
				}
				
				
				case 1383671849:
				{
					return ((double) (this.shotDelay) );
				}
				
				
				case 82214107:
				{
					return ((double) (this.targetUpdatePeriod) );
				}
				
				
				case 1768449914:
				{
					return ((double) (this.targetSearchPeriod) );
				}
				
				
				case 1439768933:
				{
					return ((double) (this.rangeMaxSq) );
				}
				
				
				case 1527988179:
				{
					return ((double) (this.rangeMinSq) );
				}
				
				
				case 1184731367:
				{
					return ((double) (this.rangeMax) );
				}
				
				
				case 1184733141:
				{
					return ((double) (this.rangeMin) );
				}
				
				
				case 307226781:
				{
					return ((double) (this.aggroRangeSq) );
				}
				
				
				case 471702047:
				{
					return ((double) (this.aggroRange) );
				}
				
				
				case 1945794157:
				{
					return ((double) (this.squadSpeed) );
				}
				
				
				case 23697287:
				{
					return ((double) (this.speed) );
				}
				
				
				case 460875651:
				{
					return ((double) (this.cellSize) );
				}
				
				
				case 556560404:
				{
					return ((double) (this.deployCost) );
				}
				
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call by method hash. `createInstance` is unpacked and called directly; the other
		/// methods of this class take the slower runtime path.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				// `hxUnserialize`, `hxSerialize` and `init` are dispatched by name through
				// `slowCallField`.
				case 112843575:case 336134320:case 1169898256:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 740007601:
				{
					// The argument array is in the same order as the method's own parameters: id,
					// stats, x, y, squad, savedHealth, ownedUnit.
					return this.createInstance(global::haxe.lang.Runtime.toInt(dynargs[0]), ((global::evtedor.battle.UnitStats) (dynargs[1]) ), global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toInt(dynargs[3]), ((global::evtedor.battle.Squad) (dynargs[4]) ), global::haxe.lang.Runtime.toInt(dynargs[5]), ((global::evtedor.battle.entities.Unit) (dynargs[6]) ));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Adds this class's field names and then asks the base to add its own, so the list
		/// includes the inherited fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("unitsSpawnStats");
			baseArr.push("ctor");
			baseArr.push("damageSource");
			baseArr.push("stunRemoveWeight");
			baseArr.push("priority");
			baseArr.push("friendlyFire");
			baseArr.push("isHero");
			baseArr.push("levels");
			baseArr.push("abilityEffects");
			baseArr.push("healConditions");
			baseArr.push("healRangeSq");
			baseArr.push("damageAngle");
			baseArr.push("damageDist");
			baseArr.push("damageRangeSq");
			baseArr.push("damageRange");
			baseArr.push("spread");
			baseArr.push("burstReload");
			baseArr.push("burstLength");
			baseArr.push("projectileSpeed");
			baseArr.push("period");
			baseArr.push("shotDelay");
			baseArr.push("targetUpdatePeriod");
			baseArr.push("targetSearchPeriod");
			baseArr.push("rangeMaxSq");
			baseArr.push("rangeMinSq");
			baseArr.push("rangeMax");
			baseArr.push("rangeMin");
			baseArr.push("aggroRangeSq");
			baseArr.push("aggroRange");
			baseArr.push("squadSpeed");
			baseArr.push("speed");
			baseArr.push("cellSize");
			baseArr.push("deployCost");
			baseArr.push("replayIconId");
			baseArr.push("prefab");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
	/// <summary>
	/// Factory for the "Unit" key. Each factory class below has the same shape and differs only in
	/// the entity it constructs.
	/// </summary>
	public class UnitDef_Anon_316__Fun : global::haxe.lang.Function {
		/// <summary>
		/// The eight-entry argument array this class reads matches the array built in
		/// `createInstance`.
		/// </summary>
		public UnitDef_Anon_316__Fun() : base(8, 0) {
		}
		
		/// <summary>
		/// Holds the single shared instance, which is created on first use by the `UnitDef` static
		/// constructor.
		/// </summary>
		public static global::evtedor.battle.UnitDef_Anon_316__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			// Unpacks the array as def, x, y, squad, id, stats, savedHealth, ownedUnit and passes
			// it to the entity constructor in that order, converting the ints with
			// `Runtime.toInt`.
			return new global::evtedor.battle.entities.Unit(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
	
	
	public class UnitDef_Anon_317__Fun : global::haxe.lang.Function {
		public UnitDef_Anon_317__Fun() : base(8, 0) {
		}
		
		public static global::evtedor.battle.UnitDef_Anon_317__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			// Same unpacking as the plain unit factory, but it builds a `Tank` for the "Tank" key.
			return new global::evtedor.battle.entities.units.Tank(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
	
	
	public class UnitDef_Anon_318__Fun : global::haxe.lang.Function {
		public UnitDef_Anon_318__Fun() : base(8, 0) {
		}
		
		public static global::evtedor.battle.UnitDef_Anon_318__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			return new global::evtedor.battle.entities.units.FlameThrower(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
	
	
	public class UnitDef_Anon_319__Fun : global::haxe.lang.Function {
		public UnitDef_Anon_319__Fun() : base(8, 0) {
		}
		
		public static global::evtedor.battle.UnitDef_Anon_319__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			return new global::evtedor.battle.entities.units.FlameThrower(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
	
	
	public class UnitDef_Anon_320__Fun : global::haxe.lang.Function {
		public UnitDef_Anon_320__Fun() : base(8, 0) {
		}
		
		public static global::evtedor.battle.UnitDef_Anon_320__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			// Builds a `MachineGunner` for the "MachineGunner" key, reading the array in the same
			// order.
			return new global::evtedor.battle.entities.units.MachineGunner(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
	
	
	public class UnitDef_Anon_321__Fun : global::haxe.lang.Function {
		public UnitDef_Anon_321__Fun() : base(8, 0) {
		}
		
		public static global::evtedor.battle.UnitDef_Anon_321__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			// Builds a `Medic` for the "Medic" key, reading the array in the same order.
			return new global::evtedor.battle.entities.units.Medic(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
	
	
	public class UnitDef_Anon_322__Fun : global::haxe.lang.Function {
		public UnitDef_Anon_322__Fun() : base(8, 0) {
		}
		
		public static global::evtedor.battle.UnitDef_Anon_322__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			// Builds a `Shotgunner` for the "Shotgunner" key, reading the array in the same order.
			return new global::evtedor.battle.entities.units.Shotgunner(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
	
	
	public class UnitDef_Anon_323__Fun : global::haxe.lang.Function {
		public UnitDef_Anon_323__Fun() : base(8, 0) {
		}
		
		public static global::evtedor.battle.UnitDef_Anon_323__Fun __hx_current;
		public override object __hx_invokeDynamic(object[] __fn_dynargs) {
			// Builds an `ArmoredCar` for the "ArmoredCar" key, reading the array in the same
			// order.
			return new global::evtedor.battle.entities.units.ArmoredCar(((global::evtedor.battle.UnitDef) (__fn_dynargs[0]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[1]), global::haxe.lang.Runtime.toInt(__fn_dynargs[2]), ((global::evtedor.battle.Squad) (__fn_dynargs[3]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[4]), ((global::evtedor.battle.UnitStats) (__fn_dynargs[5]) ), global::haxe.lang.Runtime.toInt(__fn_dynargs[6]), ((global::evtedor.battle.entities.Unit) (__fn_dynargs[7]) ));
		}
	}
}
