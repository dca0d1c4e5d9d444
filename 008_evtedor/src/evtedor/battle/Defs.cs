/*
 * Holds the battle's definition tables (maps, units, heroes, map objects, actions, skills) as
 * string-keyed maps, plus fixed timing and size constants and a few tuning numbers. Once the
 * tables are filled, init computes maxPriority and then passes this object to each definition's
 * own init in a fixed sequence: maps, objects, units, heroes, actions, skill effects.
 * createDamageSource hands out increasing ids from the same instance. The __hx_ members let the
 * Haxe runtime read, write and call fields by name hash. A field left out of those switches and
 * out of __hx_getFields falls through to the base class on dynamic access.
 */
#pragma warning disable 109, 162

namespace evtedor.battle {
	public class Defs : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Skips all field setup, so every field keeps its C# default; nextDamageSourceId is then
		/// 0, not 1.
		/// </summary>
		public Defs(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Defs() {
			global::evtedor.battle.Defs.__hx_ctor_evtedor_battle_Defs(this);
		}
		
		
		/// <summary>
		/// Sets only the counters, the flag and the multiplier. Every table stays null until
		/// assigned, and init reads six of them (all but heroAbilityEffects).
		/// </summary>
		protected static void __hx_ctor_evtedor_battle_Defs(global::evtedor.battle.Defs __hx_this) {
			// The first id createDamageSource returns is 1.
			__hx_this.nextDamageSourceId = 1;
			__hx_this.maxPriority = 0;
			__hx_this.isInited = false;
			__hx_this.minEnergyGainMultiplier = ((double) (0) );
		}
		
		
		/// <summary>
		/// Returns the fixed value 100. Like get_END_DELAY and get_ENERGY_GAIN, this is a plain
		/// static method, while CELL_SIZE, MAX_START_DELAY and MAX_DURATION are properties.
		/// </summary>
		public static int get_TICK_DELTA() {
			return 100;
		}
		
		
		/// <summary>
		/// The value 8 is the same divisor scale2real uses. scale2real writes the literal instead
		/// of reading this property, so changing one does not change the other.
		/// </summary>
		public static int CELL_SIZE {
			get {
				return 8;
			}
		}
		
		
		public static int MAX_START_DELAY {
			get {
				return 40000;
			}
		}
		
		
		public static int get_END_DELAY() {
			return 500;
		}
		
		
		public static int MAX_DURATION {
			get {
				return 240000;
			}
		}
		
		
		public static int get_ENERGY_GAIN() {
			return 300;
		}
		
		
		/// <summary>
		/// Converts integer coordinates to doubles by dividing each by 8. Floating division keeps
		/// fractions, so (20, 12) becomes (2.5, 1.5), and negative inputs stay negative.
		/// </summary>
		public static global::evtedor.battle.Vec2f scale2real(int posX, int posY) {
			return new global::evtedor.battle.Vec2f(( ((double) (posX) ) / 8 ), ( ((double) (posY) ) / 8 ));
		}
		
		
		/// <summary>
		/// Returns the current counter and then advances it. After the normal constructor,
		/// successive calls give 1, 2, 3 and so on. Ids are unique only within one Defs instance.
		/// </summary>
		public int createDamageSource() {
			int result = this.nextDamageSourceId;
			this.nextDamageSourceId = ( this.nextDamageSourceId + 1 );
			return result;
		}
		
		
		/// <summary>
		/// Runs once per instance. isInited is checked first and set only at the very end, so if
		/// any step throws, the flag stays false and a later call starts again from the top.
		/// </summary>
		public virtual void init() {
			if (this.isInited) {
				return;
			}
			
			// maxPriority is reset and computed before any UnitDef.init call, so it is already
			// final when units and heroes receive this. It starts at 0, so with no units, or only
			// priorities at or below 0, it stays 0. Only units are scanned, not heroes.
			this.maxPriority = 0;
			object unitKeys = new global::haxe.ds._StringMap.StringMapKeyIterator(this.units);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(unitKeys, "hasNext", 407283053, ((object[]) (null) )))) {
				string unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(unitKeys, "next", 1224901875, ((object[]) (null) )));
				int _priority = ((global::evtedor.battle.UnitDef) (this.units.@get(unitId)) ).priority;
				if (_priority > this.maxPriority) {
					this.maxPriority = _priority;
				}
				
			}
			
			// Every MapDef gets init(this) before objects, units and the rest. Map values are
			// visited in the StringMap's own iteration order, not sorted.
			object mapValues = new global::haxe.ds._StringMap.StringMapValueIterator(this.maps);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(mapValues, "hasNext", 407283053, ((object[]) (null) )))) {
				global::evtedor.battle.MapDef mapDef = ((global::evtedor.battle.MapDef) (global::haxe.lang.Runtime.callField(mapValues, "next", 1224901875, ((object[]) (null) ))) );
				mapDef.init(this);
			}
			
			// Each MapObjectDef gets init with its key as the id, also in the map's iteration
			// order.
			object objectKeys = new global::haxe.ds._StringMap.StringMapKeyIterator(this.objects);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(objectKeys, "hasNext", 407283053, ((object[]) (null) )))) {
				string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(objectKeys, "next", 1224901875, ((object[]) (null) )));
				((global::evtedor.battle.MapObjectDef) (this.objects.@get(id)) ).init(id, this);
			}
			
			// Unit keys are copied into an array and sorted with ordinal comparison before init is
			// called, so units are initialised in a fixed order. For example, "B" comes before "a"
			// because uppercase letters have lower code points.
			int i = 0;
			global::haxe.root.Array unitIds = new global::haxe.root.Array(new object[]{});
			object sortedUnitKeys = new global::haxe.ds._StringMap.StringMapKeyIterator(this.units);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(sortedUnitKeys, "hasNext", 407283053, ((object[]) (null) )))) {
				unitIds.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(sortedUnitKeys, "next", 1224901875, ((object[]) (null) ))));
			}
			
			// The sort covers only the first length entries of the backing array, because that
			// array can hold more slots than the logical length.
			global::System.Array.Sort(((global::System.Array) (unitIds.__a) ), 0, unitIds.length, ((global::System.Collections.IComparer) (global::System.StringComparer.Ordinal) ));
			
			while (i < unitIds.length) {
				string uid = global::haxe.lang.Runtime.toString(unitIds.__get(i));
				i++;
				((global::evtedor.battle.UnitDef) (this.units.@get(uid)) ).init(uid, this);
			}
			
			// Heroes are also UnitDef and get the same init(key, this) call. They are visited in
			// unsorted map order, after all units.
			object heroKeys = new global::haxe.ds._StringMap.StringMapKeyIterator(this.heroes);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(heroKeys, "hasNext", 407283053, ((object[]) (null) )))) {
				string key = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(heroKeys, "next", 1224901875, ((object[]) (null) )));
				((global::evtedor.battle.UnitDef) (this.heroes.@get(key)) ).init(key, this);
			}
			
			// Action ids are sorted ordinally, the same way as unit ids, before each
			// ActionDef.init.
			int j = 0;
			global::haxe.root.Array actionIds = new global::haxe.root.Array(new object[]{});
			object actionKeys = new global::haxe.ds._StringMap.StringMapKeyIterator(this.actions);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(actionKeys, "hasNext", 407283053, ((object[]) (null) )))) {
				actionIds.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(actionKeys, "next", 1224901875, ((object[]) (null) ))));
			}
			
			global::System.Array.Sort(((global::System.Array) (actionIds.__a) ), 0, actionIds.length, ((global::System.Collections.IComparer) (global::System.StringComparer.Ordinal) ));
			
			while (j < actionIds.length) {
				string actionId = global::haxe.lang.Runtime.toString(actionIds.__get(j));
				j++;
				((global::evtedor.battle.ActionDef) (this.actions.@get(actionId)) ).init(actionId, this);
			}
			
			// Skills themselves get no init. Instead, each SkillEffectDef in a skill's effects
			// array gets init with the owning skill's id, in array order. Skills are visited in
			// map order.
			object skillKeys = new global::haxe.ds._StringMap.StringMapKeyIterator(this.skills);
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(skillKeys, "hasNext", 407283053, ((object[]) (null) )))) {
				string skillId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(skillKeys, "next", 1224901875, ((object[]) (null) )));
				int k = 0;
				global::evtedor.battle.skills.SkillEffectDef[] skill = ((global::evtedor.battle.skills.SkillDef) (this.skills.@get(skillId)) ).effects;
				while (k < ((int) (((global::evtedor.battle.skills.SkillEffectDef[]) (skill) ).Length) )) {
					global::evtedor.battle.skills.SkillEffectDef effect = ((global::evtedor.battle.skills.SkillEffectDef[]) (skill) )[k];
					k++;
					effect.init(skillId, this);
				}
				
			}
			
			// Set last, so the early return at the top fires only after every step has finished.
			this.isInited = true;
		}
		
		
		/// <summary>
		/// Numeric path for dynamic writes. For int fields the double is truncated toward zero, so
		/// 2.9 becomes 2. isInited and the tables are absent here, so numeric writes to them go to
		/// the base class.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1074179448:
				{
					this.nextDamageSourceId = ((int) (value) );
					return value;
				}
				
				
				case 822380072:
				{
					this.maxPriority = ((int) (value) );
					return value;
				}
				
				
				case 1486395722:
				{
					this.mineTriggerInterval = ((int) (value) );
					return value;
				}
				
				
				case 1923744304:
				{
					this.deploymentDistanceFromBorder = ((int) (value) );
					return value;
				}
				
				
				case 754113497:
				{
					this.minUnitShootSpeedup = ((int) (value) );
					return value;
				}
				
				
				case 1128891643:
				{
					this.minUnitMoveSpeedup = ((int) (value) );
					return value;
				}
				
				
				case 307400314:
				{
					this.minEnergyGainMultiplier = value;
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Boxed path for dynamic writes. Int fields go through Runtime.toInt. The table fields use
		/// a direct cast, so a value that is not a StringMap throws InvalidCastException.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1074179448:
				{
					this.nextDamageSourceId = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 822380072:
				{
					this.maxPriority = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1874203385:
				{
					this.isInited = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 1486395722:
				{
					this.mineTriggerInterval = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1923744304:
				{
					this.deploymentDistanceFromBorder = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 754113497:
				{
					this.minUnitShootSpeedup = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 1128891643:
				{
					this.minUnitMoveSpeedup = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				
				
				case 307400314:
				{
					this.minEnergyGainMultiplier = global::haxe.lang.Runtime.toDouble(value);
					return value;
				}
				
				
				case 1590075858:
				{
					this.heroAbilityEffects = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 138740456:
				{
					this.heroes = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 652700015:
				{
					this.units = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 38758612:
				{
					this.objects = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1554270658:
				{
					this.skills = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1731068925:
				{
					this.actions = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1213611607:
				{
					this.maps = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic reads. init and createDamageSource come back as closures bound to this, with a
		/// new Closure built on each read. Value fields are returned boxed.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				case 476278726:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "createDamageSource", 476278726)) );
				}
				
				
				case 1074179448:
				{
					return this.nextDamageSourceId;
				}
				
				
				case 822380072:
				{
					return this.maxPriority;
				}
				
				
				case 1874203385:
				{
					return this.isInited;
				}
				
				
				case 1486395722:
				{
					return this.mineTriggerInterval;
				}
				
				
				case 1923744304:
				{
					return this.deploymentDistanceFromBorder;
				}
				
				
				case 754113497:
				{
					return this.minUnitShootSpeedup;
				}
				
				
				case 1128891643:
				{
					return this.minUnitMoveSpeedup;
				}
				
				
				case 307400314:
				{
					return this.minEnergyGainMultiplier;
				}
				
				
				case 1590075858:
				{
					return this.heroAbilityEffects;
				}
				
				
				case 138740456:
				{
					return this.heroes;
				}
				
				
				case 652700015:
				{
					return this.units;
				}
				
				
				case 38758612:
				{
					return this.objects;
				}
				
				
				case 1554270658:
				{
					return this.skills;
				}
				
				
				case 1731068925:
				{
					return this.actions;
				}
				
				
				case 1213611607:
				{
					return this.maps;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Numeric read path for the same seven numeric fields as __hx_setField_f; int fields are
		/// widened to double.
		/// </summary>
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1074179448:
				{
					return ((double) (this.nextDamageSourceId) );
				}
				
				
				case 822380072:
				{
					return ((double) (this.maxPriority) );
				}
				
				
				case 1486395722:
				{
					return ((double) (this.mineTriggerInterval) );
				}
				
				
				case 1923744304:
				{
					return ((double) (this.deploymentDistanceFromBorder) );
				}
				
				
				case 754113497:
				{
					return ((double) (this.minUnitShootSpeedup) );
				}
				
				
				case 1128891643:
				{
					return ((double) (this.minUnitMoveSpeedup) );
				}
				
				
				case 307400314:
				{
					return this.minEnergyGainMultiplier;
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic calls ignore dynargs. init yields null because it returns nothing.
		/// createDamageSource yields the boxed new id and advances the counter.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			switch (hash) {
				case 1169898256:
				{
					this.init();
					break;
				}
				
				
				case 476278726:
				{
					return this.createDamageSource();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Adds this class's field names ahead of the base class's names; methods are not listed.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("nextDamageSourceId");
			baseArr.push("maxPriority");
			baseArr.push("isInited");
			baseArr.push("mineTriggerInterval");
			baseArr.push("deploymentDistanceFromBorder");
			baseArr.push("minUnitShootSpeedup");
			baseArr.push("minUnitMoveSpeedup");
			baseArr.push("minEnergyGainMultiplier");
			baseArr.push("heroAbilityEffects");
			baseArr.push("heroes");
			baseArr.push("units");
			baseArr.push("objects");
			baseArr.push("skills");
			baseArr.push("actions");
			baseArr.push("maps");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// The id that createDamageSource will return next.
		/// </summary>
		public int nextDamageSourceId;
		
		/// <summary>
		/// The normal constructor sets this to 0.0. The tuning ints below are not set by it and
		/// start at 0.
		/// </summary>
		public double minEnergyGainMultiplier;
		
		public int minUnitMoveSpeedup;
		
		public int minUnitShootSpeedup;
		
		public int deploymentDistanceFromBorder;
		
		public int mineTriggerInterval;
		
		/// <summary>
		/// Guard for init; true only after a complete run.
		/// </summary>
		public bool isInited;
		
		/// <summary>
		/// Highest UnitDef.priority across units, written by init.
		/// </summary>
		public int maxPriority;
		
		/// <summary>
		/// Keyed by id; init casts each value to MapDef.
		/// </summary>
		public global::haxe.ds.StringMap maps;
		
		/// <summary>
		/// Keyed by id; init sorts the keys and casts each value to ActionDef.
		/// </summary>
		public global::haxe.ds.StringMap actions;
		
		/// <summary>
		/// Keyed by skill id; init casts each value to SkillDef and reads its effects array.
		/// </summary>
		public global::haxe.ds.StringMap skills;
		
		/// <summary>
		/// Keyed by id; init casts each value to MapObjectDef.
		/// </summary>
		public global::haxe.ds.StringMap objects;
		
		/// <summary>
		/// Keyed by unit id; init casts each value to UnitDef, reading priority first and calling
		/// init later in sorted key order.
		/// </summary>
		public global::haxe.ds.StringMap units;
		
		/// <summary>
		/// Keyed by hero id; values are UnitDef, initialised after all units.
		/// </summary>
		public global::haxe.ds.StringMap heroes;
		
		public global::haxe.ds.StringMap heroAbilityEffects;
		
	}
}
