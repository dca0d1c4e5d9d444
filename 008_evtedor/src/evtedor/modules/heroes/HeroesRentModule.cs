/*
 * Tracks rent availability and unlock waiting for the heroes stored under "self.heroes" in the
 * player state. Each hero's "rent" record holds an isAvailable flag and an optional waitingData of
 * timePassed, lastUpdateTime and speed. Progress at time t is timePassed + (t - lastUpdateTime) *
 * speed, checked against the hero definition's rentable.unlockDelay from defs. Reads go through
 * storage.data, and writes go through storage._set or _delete with path arrays. Making a hero
 * unavailable banks its progress through updateWaitingData. Making it available again moves
 * lastUpdateTime to the current time, so the paused span adds nothing; updateHeroesWaitingData
 * advances only available heroes.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.modules.heroes {
	public class HeroesRentModule : HxObject {
		/// <summary>
		/// Leaves storage and defs unset; only the other constructor assigns them.
		/// </summary>
		public HeroesRentModule(EmptyObject empty) {
		}
		/// <summary>
		/// Keeps the storage and defs that every other method reads; neither is checked for null
		/// here.
		/// </summary>
		public HeroesRentModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs) {
			global::evtedor.modules.heroes.HeroesRentModule.__hx_ctor_rambo_modules_heroes_HeroesRentModule(this, storage, defs);
		}
		protected static void __hx_ctor_rambo_modules_heroes_HeroesRentModule(HeroesRentModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs) {
			__hx_this.storage = storage;
			__hx_this.defs = defs;
		}
		
		/// <summary>
		/// Player state: read through its data field, written through _set and _delete with key
		/// paths such as ["self", "heroes", id, "rent", ...].
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		/// <summary>
		/// Definitions looked up by path, for example ["heroes", defId, "rentable"].
		/// </summary>
		public global::evtedor.core.DefStorage defs;
		/// <summary>
		/// Returns true when the hero has no rent record, or is available with no waitingData, and
		/// false when isAvailable is off. Otherwise it projects progress without writing it.
		/// Example: timePassed 10, lastUpdateTime 100, speed 2, time 120 gives 10 + 20 * 2 = 50,
		/// which is false against an unlockDelay of 60. Throws if the hero, its definition or its
		/// rentable entry is missing.
		/// </summary>
		public virtual bool heroAvailable(int heroId, double time) {
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = (((self != null)) ? (Runtime.getField(self, "heroes", 138740456, true)) : (default(object)));
			// The heroes map is keyed by strings, so the int id is turned into its string form.
			object hero = (((heroes != null)) ? (Reflect.@field(heroes, Std.@string(( (object) (heroId) )))) : (default(object)));
			object heroData = default(object);
			if ((hero != null)) {
				heroData = hero;
			}
			else {
				throw HaxeException.wrap(Runtime.concat("State does not contain hero with id ", Runtime.toString(heroId)));
			}
			
			// A hero without a rent record is outside the rent rules and counts as available.
			if ( ( (((object) (Runtime.getField(heroData, "rent", 1269257913, true) )) ) ) == ( (default(object)) ) ) {
				return true;
			}
			
			object _g = Runtime.getField(heroData, "rent", 1269257913, true);
			if ((_g != null)) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:23: characters 24-40)");
			}
			
			
			// Availability is checked first, so an unavailable hero is false even if its wait is
			// finished.
			if (!Runtime.toBool(Runtime.getField(_g, "isAvailable", 1443106943, true))) {
				return false;
			}
			
			// Missing waitingData means the wait is over; updateWaitingData deletes it once the
			// delay is reached.
			if ( ( (((object) (Runtime.getField(_g, "waitingData", 948745815, true))) ) ) == ( (default(object)) ) ) {
				return true;
			}
			
			object _g1 = Runtime.getField(_g, "waitingData", 948745815, true);
			if ((_g1 != null)) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:31: characters 27-54)");
			}
			
			
			// Missing definitions throw here rather than making the hero unavailable.
			object _g2 = this.defs._get(new Array(new object[]{"heroes", Runtime.toString(Runtime.getField(heroData, "defId", 1461859584, true))}));
			if ((_g2 != null)) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:32: characters 23-58)");
			}
			
			
			object _g3 = Runtime.getField(_g2, "rentable", 1720980691, true);
			if ((_g3 != null)) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:33: characters 31-54)");
			}
			
			
			// Uses >=, so progress exactly equal to unlockDelay counts as unlocked.
			return ((Runtime.getField_f(_g1, "timePassed", 201005917, true) + (((time - Runtime.getField_f(_g1, "lastUpdateTime", 2033732780, true))) * Runtime.getField_f(_g1, "speed", 23697287, true)))) >= Runtime.getField_f(_g3, "unlockDelay", 397352479, true);
		}
		
		/// <summary>
		/// Only heroes whose defId is in heroDefIds and whose flag is false are changed. Heroes
		/// already available keep their running clock untouched. Throws if self.heroes is missing,
		/// even for an empty list, or if a matched hero has no rent record.
		/// </summary>
		public virtual void makeHeroesAvailable(Array heroDefIds, double time) {
			object _g = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object _g1 = (((_g != null)) ? (Runtime.getField(_g, "heroes", 138740456, true)) : (default(object)));
			object heroes = default(object);
			if ((_g1 != null)) {
				heroes = _g1;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:45: characters 26-57)");
			}
			
			{
				// Ids come back in orderedKeys order, filtered by defId.
				Array _g2 = global::evtedor.modules.heroes.HeroesTools.getHeroesIds(heroes, heroDefIds);
				int _g3 = 0;
				while (((_g3 < _g2.length))) {
					string heroId = Runtime.toString(_g2.__get(_g3));
					_g3 = (_g3 + 1);
					// Each hero is read again from storage.data rather than from the heroes value
					// fetched above.
					object _g4 = Runtime.getField(this.storage.data, "self", 1280347020, true);
					object _g5 = (((_g4 != null)) ? (Runtime.getField(_g4, "heroes", 138740456, true)) : (default(object)));
					object _g6 = (((_g5 != null)) ? (Reflect.@field(_g5, heroId)) : (default(object)));
					object _g7 = (((_g6 != default(object))) ? (Runtime.getField(_g6, "rent", 1269257913, true)) : (default(object)));
					object _g8 = default(object);
					if ((_g7 != default(object))) {
						_g8 = _g7;
					}
					else {
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:49: characters 28-72)");
					}
					
					object _g9 = _g8;
					// Already available: nothing is written.
					if (Runtime.toBool(Runtime.getField(_g9, "isAvailable", 1443106943, true))) {
					}
					else {
						this.storage._set(new Array(new object[]{"self", "heroes", heroId, "rent", "isAvailable"}), true);
						if ( ( (((object) (Runtime.getField(_g9, "waitingData", 948745815, true))) ) ) != ( (default(object)) ) ) {
							// Only lastUpdateTime moves to time; timePassed is kept, so progress
							// earned before the pause survives and the paused span is not counted.
							this.storage._set(new Array(new object[]{"self", "heroes", heroId, "rent", "waitingData", "lastUpdateTime"}), time);
						}
						
					}
					
				}
				
			}
		}
		
		/// <summary>
		/// Mirror of makeHeroesAvailable, acting on available heroes only. Progress up to time is
		/// banked before the hero stops advancing. Banking can also delete waitingData if the delay
		/// is already met.
		/// </summary>
		public virtual void makeHeroesUnavailable(Array heroDefIds, double time) {
			object _g = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object _g1 = (((_g != null)) ? (Runtime.getField(_g, "heroes", 138740456, true)) : (default(object)));
			object heroes = default(object);
			if ((_g1 != null)) {
				heroes = _g1;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:61: characters 26-57)");
			}
			
			{
				Array _g2 = global::evtedor.modules.heroes.HeroesTools.getHeroesIds(heroes, heroDefIds);
				int _g3 = 0;
				while (((_g3 < _g2.length))) {
					string heroId = Runtime.toString(_g2.__get(_g3));
					_g3 = (_g3 + 1);
					object _g4 = Runtime.getField(this.storage.data, "self", 1280347020, true);
					object _g5 = (((_g4 != null)) ? (Runtime.getField(_g4, "heroes", 138740456, true)) : (default(object)));
					object _g6 = (((_g5 != null)) ? (Reflect.@field(_g5, heroId)) : (default(object)));
					object _g7 = (((_g6 != default(object))) ? (Runtime.getField(_g6, "rent", 1269257913, true)) : (default(object)));
					object _g8 = default(object);
					if ((_g7 != default(object))) {
						_g8 = _g7;
					}
					else {
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:65: characters 28-72)");
					}
					
					object _g9 = _g8;
					// An already unavailable hero is left as is, so its banked progress is not
					// recomputed.
					if (!Runtime.toBool(Runtime.getField(_g9, "isAvailable", 1443106943, true))) {
					}
					else {
						this.storage._set(new Array(new object[]{"self", "heroes", heroId, "rent", "isAvailable"}), false);
						if ( ( (((object) (Runtime.getField(_g9, "waitingData", 948745815, true))) ) ) != ( (default(object)) ) ) {
							// The string key is parsed back to int because updateWaitingData takes
							// an int and rebuilds the same key, e.g. "12" → 12 → "12".
							this.updateWaitingData(Runtime.toInt(Std.parseInt(heroId)), time);
						}
						
					}
					
				}
				
			}
		}
		
		/// <summary>
		/// Folds elapsed time into timePassed and sets lastUpdateTime to time. Then it deletes
		/// waitingData once timePassed reaches unlockDelay. Example: timePassed 50, lastUpdateTime
		/// 100, speed 1, time 110 gives 60; with a delay of 60 the waitingData is removed. Throws
		/// if the hero has no waitingData. Both writes happen before the definition lookup, so a
		/// missing definition throws after the values are already stored.
		/// </summary>
		public virtual void updateWaitingData(int heroId, double time) {
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object heroes = (((self != null)) ? (Runtime.getField(self, "heroes", 138740456, true)) : (default(object)));
			object hero = (((heroes != null)) ? (Reflect.@field(heroes, Std.@string(( (object) (heroId) )))) : (default(object)));
			object _g = (((hero != null)) ? (Runtime.getField(hero, "rent", 1269257913, true)) : (default(object)));
			object _g1 = (((_g != null)) ? (Runtime.getField(_g, "waitingData", 948745815, true)) : (default(object)));
			object waitingData = default(object);
			if ( ( (((object) (_g1)) ) ) != ( (default(object)) ) ) {
				waitingData = _g1;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:77: characters 27-83)");
			}
			
			// Computed from the values read before either write, so the order of the two _set
			// calls does not affect it.
			double newTimePassed = ((Runtime.getField_f(waitingData, "timePassed", 201005917, true) + (((time - Runtime.getField_f(waitingData, "lastUpdateTime", 2033732780, true))) * Runtime.getField_f(waitingData, "speed", 23697287, true))));
			this.storage._set(new Array(new object[]{"self", "heroes", Std.@string(( (object) (heroId) )), "rent", "waitingData", "timePassed"}), newTimePassed);
			this.storage._set(new Array(new object[]{"self", "heroes", Std.@string(( (object) (heroId) )), "rent", "waitingData", "lastUpdateTime"}), time);
			object _g2 = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object _g3 = (((_g2 != null)) ? (Runtime.getField(_g2, "heroes", 138740456, true)) : (default(object)));
			object _g4 = (((_g3 != null)) ? (Reflect.@field(_g3, Std.@string(( (object) (heroId) )))) : (default(object)));
			string _g5 = (((_g4 != null)) ? (Runtime.toString(Runtime.getField(_g4, "defId", 1461859584, true))) : (default(string)));
			string _g6 = default(string);
			if ((_g5 != null)) {
				_g6 = _g5;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:82: characters 25-70)");
			}
			
			object rentable = this.defs._get(new Array(new object[]{"heroes", _g6, "rentable"}));
			if ((rentable != null)) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:83: characters 24-67)");
			}
			
			// Deleting waitingData makes heroAvailable take its "no waitingData" branch and return
			// true.
			if ((newTimePassed) >= (Runtime.getField_f(rentable, "unlockDelay", 397352479, true))) {
				this.storage._delete(new Array(new object[]{"self", "heroes", Std.@string(( (object) (heroId) )), "rent", "waitingData"}));
			}
			
		}
		
		/// <summary>
		/// Advances every available hero that still has waitingData, in orderedKeys order. Heroes
		/// without a rent record, or with isAvailable off, are skipped, which keeps their clock
		/// paused. Throws if self.heroes is missing.
		/// </summary>
		public virtual void updateHeroesWaitingData(double time) {
			global::evtedor.modules.heroes.HeroesRentModule _gthis = this;
			object _g = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object _g1 = (((_g != null)) ? (Runtime.getField(_g, "heroes", 138740456, true)) : (default(object)));
			object heroes = default(object);
			if ((_g1 != null)) {
				heroes = _g1;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:89: characters 26-57)");
			}
			
			{
				Array _g2 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
				int _g3 = 0;
				while (((_g3 < _g2.length))) {
					string heroId = Runtime.toString(_g2.__get(_g3));
					_g3 = (_g3 + 1);
					// Uses the heroes value fetched before the loop to decide, while
					// updateWaitingData reads and writes through storage.
					object tmp = Runtime.getField(Reflect.@field(heroes, heroId), "rent", 1269257913, true);
					if (((tmp != default(object)) && Runtime.toBool(Runtime.getField(tmp, "isAvailable", 1443106943, true)))) {
						if ( ( (((object) (Runtime.getField(tmp, "waitingData", 948745815, true))) ) ) != ( (default(object)) ) ) {
							_gthis.updateWaitingData(Runtime.toInt(Std.parseInt(heroId)), time);
						}
						
					}
					
				}
				
			}
		}
		
		/// <summary>
		/// Only builds a rent record and does not store it. The result always has waitingData, with
		/// speed = unlockSpeed, the given timePassed and lastUpdateTime = time, plus the
		/// isAvailable flag.
		/// </summary>
		public virtual object createInitialRentData(bool isAvailable, double timePassed, double unlockSpeed, double time) {
			return new DynamicObject(new int[]{948745815, 1443106943}, new object[]{new DynamicObject(new int[]{}, new object[]{}, new int[]{23697287, 201005917, 2033732780}, new double[]{unlockSpeed, timePassed, time}), isAvailable}, new int[]{}, new double[]{});
		}
		
		/// <summary>
		/// Resolves the hero's defId from state and delegates. It throws, rather than returning
		/// false, when the hero or its defId is missing.
		/// </summary>
		public virtual bool isHeroRentableById(int heroId) {
			object _g = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object _g1 = (((_g != null)) ? (Runtime.getField(_g, "heroes", 138740456, true)) : (default(object)));
			object _g2 = (((_g1 != null)) ? (Reflect.@field(_g1, Std.@string(( (object) (heroId) )))) : (default(object)));
			string _g3 = (((_g2 != null)) ? (Runtime.toString(Runtime.getField(_g2, "defId", 1461859584, true))) : (default(string)));
			string _g4 = default(string);
			if ((_g3 != null)) {
				_g4 = _g3;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:114: characters 25-70)");
			}
			
			return this.isHeroRentableByDef(_g4);
		}
		
		/// <summary>
		/// True whenever the definition has any rentable entry; player state is not consulted.
		/// </summary>
		public virtual bool isHeroRentableByDef(string heroDefId) {
			return !( (((object) (this.defs._get(new Array(new object[]{"heroes", heroDefId, "rentable"}))) )) == ( (default(object)) ) );
		}
		
		/// <summary>
		/// Reads the hero from "self.heroes"; throws if it is absent.
		/// </summary>
		public virtual object getRemainingUnlockTime(int heroId, double time) {
			object _g = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object _g1 = (((_g != null)) ? (Runtime.getField(_g, "heroes", 138740456, true)) : (default(object)));
			object _g2 = (((_g1 != null)) ? (Reflect.@field(_g1, Std.@string(( (object) (heroId) )))) : (default(object)));
			object _g3 = default(object);
			if ((_g2 != default(object))) {
				_g3 = _g2;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:123: characters 25-64)");
			}
			
			object heroState = _g3;
			return this.calculateRemainingUnlockTime(heroState, time);
		}
		
		/// <summary>
		/// Same as getRemainingUnlockTime but reads the hero from the "owner" subtree instead of
		/// "self".
		/// </summary>
		public virtual object getOwnerRemainingUnlockTime(int heroId, double time) {
			object _g = Runtime.getField(this.storage.data, "owner", 947296307, true);
			object _g1 = (((_g != null)) ? (Runtime.getField(_g, "heroes", 138740456, true)) : (default(object)));
			object _g2 = (((_g1 != null)) ? (Reflect.@field(_g1, Std.@string(( (object) (heroId) )))) : (default(object)));
			object _g3 = default(object);
			if ((_g2 != default(object))) {
				_g3 = _g2;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:128: characters 25-65)");
			}
			
			object heroState = _g3;
			return this.calculateRemainingUnlockTime(heroState, time);
		}
		
		/// <summary>
		/// Returns a boxed double of time units still needed, or null when there is no waitingData
		/// or nothing remains. Remaining = (unlockDelay - progress) / speed. Example: delay 60,
		/// timePassed 10, lastUpdateTime 100, speed 2, time 110 gives progress 30 and remaining 15.
		/// The isAvailable flag is not checked.
		/// </summary>
		public virtual object calculateRemainingUnlockTime(object heroState, double time) {
			// Unlike heroAvailable, a missing rent record throws here.
			object _g = Runtime.getField(heroState, "rent", 1269257913, true);
			if ((_g != null)) {
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:133: characters 27-48)");
			}
			
			
			object _g1 = Runtime.getField(_g, "waitingData", 948745815, true);
			object waitingData = ( (_g1 == default(object)) ? (default(object)) : (_g1) );
			if ((waitingData) == default(object)) {
				return default(object);
			}
			
			object tmp = this.defs._get(new Array(new object[]{"heroes", Runtime.toString(Runtime.getField(heroState, "defId", 1461859584, true)), "rentable", "unlockDelay"}));
			double _g2 = 0.0;
			if ((tmp != default(object))) {
				_g2 = Runtime.toDouble(tmp);
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/heroes/HeroesRentModule.hx:137: characters 31-92)");
			}
			
			double remainingTime = (((((_g2) - ((Runtime.getField_f(waitingData, "timePassed", 201005917, true) + (((time - Runtime.getField_f(waitingData, "lastUpdateTime", 2033732780, true))) * Runtime.getField_f(waitingData, "speed", 23697287, true)))))) / Runtime.getField_f(waitingData, "speed", 23697287, true)));
			// Zero or negative remaining returns null, so callers see null both for "done" and "no
			// wait".
			if ((remainingTime) > (0.0)) {
				return remainingTime;
			}
			
			return default(object);
		}
		
		/// <summary>
		/// Dynamic writes, matched by field hash, reach only storage and defs; any other field goes
		/// to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1151917883:
				{
					this.storage = ( (global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ( (global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Returns the two fields directly, and each method as a Closure bound to this instance.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 593834607:
				{
					return ((Closure) (new Closure(this, "heroAvailable", 593834607)) );
				}
				
				
				case 163693427:
				{
					return ((Closure) (new Closure(this, "makeHeroesAvailable", 163693427)) );
				}
				
				
				case 1796573306:
				{
					return ((Closure) (new Closure(this, "makeHeroesUnavailable", 1796573306)) );
				}
				
				
				case 485909198:
				{
					return ((Closure) (new Closure(this, "updateWaitingData", 485909198)) );
				}
				
				
				case 241026054:
				{
					return ((Closure) (new Closure(this, "updateHeroesWaitingData", 241026054)) );
				}
				
				
				case 468383371:
				{
					return ((Closure) (new Closure(this, "createInitialRentData", 468383371)) );
				}
				
				
				case 1355046697:
				{
					return ((Closure) (new Closure(this, "isHeroRentableById", 1355046697)) );
				}
				
				
				case 1527454391:
				{
					return ((Closure) (new Closure(this, "isHeroRentableByDef", 1527454391)) );
				}
				
				
				case 442373265:
				{
					return ((Closure) (new Closure(this, "getRemainingUnlockTime", 442373265)) );
				}
				
				
				case 1277714890:
				{
					return ((Closure) (new Closure(this, "getOwnerRemainingUnlockTime", 1277714890)) );
				}
				
				
				case 1164198337:
				{
					return ((Closure) (new Closure(this, "calculateRemainingUnlockTime", 1164198337)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Converts the dynamic arguments and calls the matching method. The void methods break out
		/// and return null at the end.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 593834607:
				{
					return this.heroAvailable(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 163693427:
				{
					this.makeHeroesAvailable(((Array) (dynargs[0]) ), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 1796573306:
				{
					this.makeHeroesUnavailable(((Array) (dynargs[0]) ), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 485909198:
				{
					this.updateWaitingData(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				
				case 241026054:
				{
					this.updateHeroesWaitingData(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					break;
				}
				
				
				case 468383371:
				{
					return this.createInitialRentData(global::haxe.lang.Runtime.toBool(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]), global::haxe.lang.Runtime.toDouble(dynargs[3]));
				}
				
				
				case 1355046697:
				{
					return this.isHeroRentableById(global::haxe.lang.Runtime.toInt(dynargs[0]));
				}
				
				
				case 1527454391:
				{
					return this.isHeroRentableByDef(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 442373265:
				{
					return this.getRemainingUnlockTime(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1277714890:
				{
					return this.getOwnerRemainingUnlockTime(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1164198337:
				{
					return this.calculateRemainingUnlockTime(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists only the two instance fields, then appends those of the base class.
		/// </summary>
		public override void __hx_getFields(Array baseArr) {
			baseArr.push("defs");
			baseArr.push("storage");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
