/*
 * Runs the piggy bank feature from the shared context. Per-tier settings come from the
 * activatedFeatures.features.piggyBank definition. The player's progress lives in storage under
 * self.piggyBank, in the fields resources, openedLocksCount, wasOpened and lastResetTime.
 * putResources diverts a percentage of incoming resources into the bank, capped by per-level
 * capacities, and then counts one more opened lock. Once openedLocksCount reaches the tier's
 * locksCount, the bank is no longer locked: openPiggyBank pays the stored amounts to the player
 * and marks the bank opened, and a tier flag can skip the lock and opened checks entirely.
 * tryReset clears the locks and the opened flag at most once per local day, so the cycle can
 * repeat.
 */
using System;
using evtedor.core;
using evtedor.modules.perks;
using evtedor.modules.player;
using haxe.lang;

namespace evtedor.modules{
	/// <summary>
	/// Every method reads the context on each call, so the module keeps no progress of its own; all
	/// progress sits in context.storage.
	/// </summary>
	public class PiggyBankModule : haxe.lang.HxObject
	{
		/// <summary>
		/// This constructor leaves context unset, and every method dereferences context, so it must
		/// be assigned before any call.
		/// </summary>
		public   PiggyBankModule(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public   PiggyBankModule(evtedor.Context context)
		{
			evtedor.modules.PiggyBankModule.__hx_ctor_rambo_modules_PiggyBankModule(this, context);
		}
		
		
		/// <summary>
		/// This only stores the reference; no storage or definition is touched when the module is
		/// built.
		/// </summary>
		protected static   void __hx_ctor_rambo_modules_PiggyBankModule(evtedor.modules.PiggyBankModule __hx_this, evtedor.Context context)
		{
			__hx_this.context = context;
		}
		
		
		/// <summary>
		/// Shared context: defs supplies the tier definitions, storage holds the piggy bank state,
		/// and modules gives access to activatedFeatures and player.
		/// </summary>
		public   evtedor.Context context;
		
		/// <summary>
		/// Finds the current tier, takes that tier's resources.capacity table and picks the entry
		/// for the player's current level, using the level's string form as the key (level 7 looks
		/// up "7"). The result maps resource names to the maximum amounts the bank may hold, which
		/// is how putResources reads it. A missing piggyBank definition throws.
		/// </summary>
		public virtual   object getResourcesCapacity(double time)
		{
			{
				// The tier index comes from the feature's activation state at the given time and
				// indexes the tiers array below.
				int tier = context.modules.activatedFeatures.getFeatureTierLevel("piggyBank", time);
				object def = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"activatedFeatures", "features", "piggyBank"})) ));
				if (def == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PiggyBankModule.hx:15: characters 16-99)");
				}
				
				return global::haxe.root.Iterators.getFilledIterator(global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(CastTools.to_PiggyBankDef(def), "tiers", 271563025, true)) ).__get(tier), "resources", 967890917, true), "capacity", 1136329018, true))).getValue(global::haxe.root.Std.@string(((object) (this.context.modules.player.getCurrentLevel()) )));
			}
			
		}
		
		
		/// <summary>
		/// Same lookup as getResourcesCapacity, but on resources.percents. For the player's current
		/// level it yields, per resource name, the percentage of an incoming amount that
		/// putResources diverts into the bank.
		/// </summary>
		public virtual   object getResourcesPercents(double time)
		{
			{
				int tier = context.modules.activatedFeatures.getFeatureTierLevel("piggyBank", time);
				object def = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"activatedFeatures", "features", "piggyBank"})) ));
				if (def == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PiggyBankModule.hx:15: characters 16-99)");
				}
				
				return global::haxe.root.Iterators.getFilledIterator(global::evtedor.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(CastTools.to_PiggyBankDef(def), "tiers", 271563025, true)) ).__get(tier), "resources", 967890917, true), "percents", 1182450190, true))).getValue(global::haxe.root.Std.@string(((object) (this.context.modules.player.getCurrentLevel()) )));
			}
			
		}
		
		
		/// <summary>
		/// True when the feature is active at time; otherwise it falls back to isFeatureAvailable,
		/// which is asked without a time. canOpen, ensureCanOpen and putResources all gate on this.
		/// </summary>
		public virtual   bool isAvailable(double time)
		{
			if (!this.context.modules.activatedFeatures.isFeatureActive("piggyBank", time))
			{
				return this.context.modules.activatedFeatures.isFeatureAvailable("piggyBank");
			}
			else
			{
				return true;
			}
			
		}
		
		
		/// <summary>
		/// Non-throwing twin of ensureCanOpen. Its checks and their order must match, otherwise
		/// canOpen could return true for a call that openPiggyBank then rejects.
		/// </summary>
		public virtual   bool canOpen(double time)
		{
			if (!this.isAvailable(time))
			{
				return false;
			}
			
			// A tier with ignoreLocks set skips both the lock count and the wasOpened check, so
			// such a bank can be opened repeatedly while it is available.
			if (!this.isLocksIgnored(time))
			{
				if (!this.isLocked(time))
				{
					// A missing level anywhere on the path self.piggyBank.wasOpened counts as not
					// opened.
					object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
					object piggyBank = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null );
					object wasOpened = ( ( piggyBank != null ) ? global::haxe.lang.Runtime.getField(piggyBank, "wasOpened", 1050819762, true) : null );
					return !( ( wasOpened != null ) && global::haxe.lang.Runtime.toBool(wasOpened) );
				}
				else
				{
					return false;
				}
				
			}
			else
			{
				return true;
			}
			
		}
		
		
		/// <summary>
		/// Reads the current tier's locksCount as a number and truncates it to int, so 3.9 becomes
		/// 3.
		/// </summary>
		public virtual   int getTotalLocksCount(double time)
		{
			{
				int tier = context.modules.activatedFeatures.getFeatureTierLevel("piggyBank", time);
				object def = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"activatedFeatures", "features", "piggyBank"})) ));
				if (def == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PiggyBankModule.hx:15: characters 16-99)");
				}
				
				return ((int) (((double) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(CastTools.to_PiggyBankDef(def), "tiers", 271563025, true)) ).__get(tier), "locksCount", 1856835975, true)) )) );
			}
			
		}
		
		
		/// <summary>
		/// Compares the start of the current local day with the last reset time. The day start is
		/// (time + tzOffset) rounded down to a multiple of 86400000 ms, shifted back by tzOffset
		/// and rounded to the nearest whole number. Example: time 90,000,000 with tzOffset
		/// 3,600,000 gives 93,600,000, whose remainder is 7,200,000, so the day start is 86,400,000
		/// - 3,600,000 = 82,800,000. A reset is allowed if lastResetTime is below that.
		/// </summary>
		public virtual   bool canReset(double time)
		{
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object piggyBank = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null );
			// Without piggy bank data there is nothing to reset. ensureData sets lastResetTime to
			// the creation time, so a new bank resets only after the next day boundary.
			if (piggyBank == null)
			{
				return false;
			}
			
			double lastResetTime = global::haxe.lang.Runtime.getField_f(piggyBank, "lastResetTime", 287420486, true);
			object tzOffsetValue = global::haxe.lang.Runtime.getField(self, "tzOffset", 1357535673, true);
			// A missing tzOffset puts day boundaries at plain multiples of 86400000.
			double tzOffset = ( ( tzOffsetValue != null ) ? global::haxe.lang.Runtime.toDouble(tzOffsetValue) : 0 );
			double resetTime = global::System.Math.Floor(( ( ( ( time + tzOffset ) - ( ( time + tzOffset ) % 86400000 ) ) - tzOffset ) + 0.5 ));
			return resetTime > lastResetTime;
		}
		
		
		/// <summary>
		/// Diverts part of the incoming resources into the bank and returns, keyed by resource
		/// name, the amount actually banked. An unavailable feature returns an empty object and
		/// banks nothing. The resources argument itself is only read.
		/// </summary>
		public virtual   object putResources(object resources, double time)
		{
			{
				// This runs before the availability check, so storage gets self.piggyBank even
				// when the call then banks nothing; the null check below depends on it.
				this.ensureData(time);
				object thief = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				if (!this.isAvailable(time))
				{
					return thief;
				}
				
				// Both tables are fetched once per call and reflect the tier at time and the
				// player's current level.
				object capacities = this.getResourcesCapacity(time);
				object percents = this.getResourcesPercents(time);
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object piggyBank = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null );
				if (piggyBank == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PiggyBankModule.hx:36: characters 16-58)");
				}
				
				object resourcesInStorage = global::haxe.lang.Runtime.getField(piggyBank, "resources", 967890917, true);
				{
					int index = 0;
					global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
					while (( index < keys.length ))
					{
						string resource = global::haxe.lang.Runtime.toString(keys.__get(index));
						index++;
						// A resource is skipped, and gets no entry in the result, if it has no
						// percent entry, if the player's limit for it is not positive, or if its
						// share truncates to zero.
						if (!global::haxe.root.Reflect.hasField(percents, resource))
						{
							continue;
						}
						
						if (this.context.modules.player.getResourceLimit(resource) <= 0)
						{
							continue;
						}
						
						// The int cast truncates. For example, 1000 incoming at 25 percent gives
						// 250, while 3 incoming at 25 percent gives 0.75, which becomes 0 and is
						// skipped below.
						int value = ((int) (( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(resources, resource)) * ( global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(percents, resource)) / 100.0 ) )) );
						if (value <= 0)
						{
							continue;
						}
						
						// A resource that was never banked before starts from 0.
						object currentAmount = ( ( global::haxe.root.Reflect.hasField(resourcesInStorage, resource) ) ? (global::haxe.root.Reflect.field(resourcesInStorage, resource)) : ((object) (0) ) );
						// The new total is capped at the level capacity, and a resource with no
						// capacity entry is capped at 0. Example: 300 stored plus 250 against a
						// capacity of 500 gives min(550, 500) = 500.
						int limit = ((int) (global::System.Math.Min(((double) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(currentAmount, ((object) (value) )))) ), global::haxe.lang.Runtime.toDouble(( global::haxe.root.Reflect.hasField(capacities, resource) ) ? (global::haxe.root.Reflect.field(capacities, resource)) : ((object) (0) )))) );
						this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank", "resources", resource})) ), limit);
						// Records the increase actually banked, 200 in the example above, which is
						// smaller than value whenever the cap is hit.
						global::haxe.root.Reflect.setField(thief, resource, ( limit - global::haxe.lang.Runtime.toInt(currentAmount) ));
					}
					
				}
				
				// Each call that reaches this point counts one lock as opened, even if no resource
				// was banked. openLock itself ignores the call once the bank was opened.
				this.openLock();
				return thief;
			}
			
		}
		
		
		/// <summary>
		/// Pays everything stored out to the player through addOneResource with reason VIPsafe. It
		/// then clears the lock count and sets wasOpened, so the bank cannot be opened again until
		/// reset. ensureCanOpen throws first if any opening rule fails, so a refused call pays
		/// nothing out.
		/// </summary>
		public virtual   void openPiggyBank(double time)
		{
			{
				this.ensureCanOpen(time);
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object piggyBank = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null );
				if (piggyBank == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PiggyBankModule.hx:36: characters 16-58)");
				}
				
				object resources = global::haxe.lang.Runtime.getField(piggyBank, "resources", 967890917, true);
				{
					int index = 0;
					global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
					while (( index < keys.length ))
					{
						string resource = global::haxe.lang.Runtime.toString(keys.__get(index));
						index++;
						object amount = global::haxe.root.Reflect.field(resources, resource);
						int added = this.context.modules.player.addOneResource(resource, global::haxe.lang.Runtime.toInt(amount), ResourceChangeReason.VIPsafe);
						// When the player received exactly the stored amount, the stored entry is
						// left as it is; otherwise it is overwritten with the amount that was
						// added.
						if (global::haxe.lang.Runtime.eq(amount, added))
						{
							continue;
						}
						
						this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank", "resources", resource})) ), added);
					}
					
				}
				
				// The lock count is cleared before wasOpened is set; while wasOpened is true,
				// openLock counts no further locks.
				this.resetLocks();
				this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank", "wasOpened"})) ), true);
			}
			
		}
		
		
		/// <summary>
		/// Can be called repeatedly: it resets at most once per local day, because reset writes
		/// lastResetTime and canReset compares against it.
		/// </summary>
		public virtual   void tryReset(double time)
		{
			if (!this.canReset(time))
			{
				return;
			}
			
			this.reset(time);
		}
		
		
		/// <summary>
		/// Starts a new cycle. The lock count and wasOpened are removed, so the bank is locked
		/// again if the tier has locks, and lastResetTime becomes time itself rather than the day
		/// start. Stored resources are kept.
		/// </summary>
		public virtual   void reset(double time)
		{
			this.resetLocks();
			this.context.storage._delete(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank", "wasOpened"})) ));
			this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank", "lastResetTime"})) ), time);
		}
		
		
		/// <summary>
		/// Deleting works like zeroing because every reader treats a missing openedLocksCount as 0.
		/// </summary>
		public virtual   void resetLocks()
		{
			this.context.storage._delete(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank", "openedLocksCount"})) ));
		}
		
		
		/// <summary>
		/// Adds one to openedLocksCount, starting from 0 when it is absent, unless the bank was
		/// already opened in this cycle. The count is not capped at locksCount; isLocked only
		/// compares it.
		/// </summary>
		public virtual   void openLock()
		{
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object piggyBank = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null );
			object wasOpened = ( ( piggyBank != null ) ? global::haxe.lang.Runtime.getField(piggyBank, "wasOpened", 1050819762, true) : null );
			if (( wasOpened != null ) && global::haxe.lang.Runtime.toBool(wasOpened))
			{
				return;
			}
			
			object openedLocksCount = ( ( piggyBank != null ) ? global::haxe.lang.Runtime.getField(piggyBank, "openedLocksCount", 2144716176, true) : null );
			this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank", "openedLocksCount"})) ), ( ( ( openedLocksCount != null ) ? global::haxe.lang.Runtime.toInt(openedLocksCount) : 0 ) + 1 ));
		}
		
		
		/// <summary>
		/// Creates self.piggyBank with an empty resources object and lastResetTime set to time, but
		/// only when it is missing; existing data is left untouched.
		/// </summary>
		public virtual   void ensureData(double time)
		{
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			if (( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null ) == null)
			{
				object resources = default(object);
				object emptyResources = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				resources = ((object) (new haxe.lang.DynamicObject(new int[]{967890917}, new object[]{emptyResources}, new int[]{287420486}, new double[]{time})) );
				this.context.storage._set(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"self", "piggyBank"})) ), resources);
			}
			
		}
		
		
		/// <summary>
		/// Throwing counterpart of canOpen, with the same checks in the same order and a separate
		/// message for each refusal.
		/// </summary>
		public virtual   void ensureCanOpen(double time)
		{
			if (!this.isAvailable(time))
			{
				throw global::haxe.lang.HaxeException.wrap("Can't open piggy bank. Feature not available.");
			}
			
			if (this.isLocksIgnored(time))
			{
				return;
			}
			
			if (this.isLocked(time))
			{
				throw global::haxe.lang.HaxeException.wrap("Can't open piggy bank. It is locked");
			}
			
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object piggyBank = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null );
			object wasOpened = ( ( piggyBank != null ) ? global::haxe.lang.Runtime.getField(piggyBank, "wasOpened", 1050819762, true) : null );
			if (( wasOpened != null ) && global::haxe.lang.Runtime.toBool(wasOpened))
			{
				throw global::haxe.lang.HaxeException.wrap("Can't open piggy bank. Was opened!");
			}
			
		}
		
		
		/// <summary>
		/// Reads the current tier's ignoreLocks flag; when it is true, canOpen and ensureCanOpen
		/// skip the lock and wasOpened checks.
		/// </summary>
		public virtual   bool isLocksIgnored(double time)
		{
			{
				int tier = context.modules.activatedFeatures.getFeatureTierLevel("piggyBank", time);
				object def = this.context.defs._get(((global::haxe.root.Array) (new global::haxe.root.Array(new object[]{"activatedFeatures", "features", "piggyBank"})) ));
				if (def == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/PiggyBankModule.hx:15: characters 16-99)");
				}
				
				return global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(CastTools.to_PiggyBankDef(def), "tiers", 271563025, true)) ).__get(tier), "ignoreLocks", 478373814, true));
			}
			
		}
		
		
		/// <summary>
		/// The bank stays locked while fewer locks are opened than the tier requires. Example:
		/// locksCount 3 with 2 opened is locked, and with 3 opened it is not; a tier with
		/// locksCount 0 is never locked.
		/// </summary>
		public virtual   bool isLocked(double time)
		{
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
			object piggyBank = ( ( self != null ) ? global::haxe.lang.Runtime.getField(self, "piggyBank", 10088924, true) : null );
			object openedLocksCount = ( ( piggyBank != null ) ? global::haxe.lang.Runtime.getField(piggyBank, "openedLocksCount", 2144716176, true) : null );
			return ( ( ( openedLocksCount != null ) ? global::haxe.lang.Runtime.toInt(openedLocksCount) : 0 ) < getTotalLocksCount(time) );
		}
		
		
		/// <summary>
		/// Dynamic write by field hash: only context is handled here, and every other field goes to
		/// the base object.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = (( evtedor.Context ) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic read by field hash: each method name yields a Closure bound to this instance,
		/// context returns the field, and unknown hashes go to the base object.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 2002485460:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 842047636:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1089106396:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1760786645:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1636633049:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 494481160:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1250884244:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1724402127:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 476251314:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 648610582:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1432062879:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1709565557:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1745611770:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 1443106943:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 578058653:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 531937481:
				{
					return new haxe.lang.Closure(this, field, hash);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call by field hash. Arguments arrive as objects and are converted to double
		/// times, plus the resources object for putResources; void methods fall through to a null
		/// return.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 2002485460:
				{
					return this.isLocksIgnored(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				case 842047636:
				{
					return this.isLocked(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				case 1089106396:
				{
					this.ensureCanOpen(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
					break;
				}
				
				
				case 1760786645:
				{
					this.openLock();
					break;
				}
				
				
				case 1636633049:
				{
					this.resetLocks();
					break;
				}
				
				
				case 494481160:
				{
					this.ensureData(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
					break;
				}
				
				
				case 1250884244:
				{
					this.tryReset(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
					break;
				}
				
				
				case 1724402127:
				{
					this.reset(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
					break;
				}
				
				
				case 476251314:
				{
					this.openPiggyBank(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
					break;
				}
				
				
				case 648610582:
				{
					return this.putResources(dynargs[0], ( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[1])) ) ))) );
				}
				
				
				case 1432062879:
				{
					return this.canReset(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				case 1709565557:
				{
					return this.getTotalLocksCount(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				case 1745611770:
				{
					return this.canOpen(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				case 1443106943:
				{
					return this.isAvailable(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				case 578058653:
				{
					return this.getResourcesPercents(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				case 531937481:
				{
					return this.getResourcesCapacity(( (( ( (double) (global::haxe.lang.Runtime.toDouble(dynargs[0])) ) ))) );
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Adds context to the list of instance field names before the base adds its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}
