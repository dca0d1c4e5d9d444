/*
 * Decides which activated features are available and active at a given time by combining a list of
 * activation sources with feature definitions read from defs under activatedFeatures.features.
 * Availability depends only on a feature's optional restriction, which the restrictions module
 * checks. Activity, tier level and history are gathered from every registered source and then
 * filtered by availability. The constructor registers a manual source and then a subscription
 * source, and addSource rejects duplicates. Activation history from all sources is merged, sorted
 * by time, and reduced so that only the highest tier active at once appears, while other members
 * expose fields and methods for dynamic access by name hash.
 */
using System;
using haxe.lang;
using haxe.root;
using evtedor.core;

namespace evtedor.modules.activated {
	public class ActivatedFeaturesModule : HxObject {
		/// <summary>
		/// Leaves every field null, so any lookup method would fail until the fields are assigned.
		/// </summary>
		public ActivatedFeaturesModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public ActivatedFeaturesModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions) {
			global::evtedor.modules.activated.ActivatedFeaturesModule.__hx_ctor_evtedor_modules_activated_ActivatedFeaturesModule(this, storage, defs, restrictions);
		}
		
		
		protected static void __hx_ctor_evtedor_modules_activated_ActivatedFeaturesModule(global::evtedor.modules.activated.ActivatedFeaturesModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.RestrictionsModule restrictions) {
			// activationSources must exist before the addSource calls below, because addSource
			// searches it for duplicates.
			__hx_this.activationSources = new global::haxe.root.Array(new object[]{});
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.restrictions = restrictions;
			// The manual source is registered first, so every loop over activationSources consults
			// it before the subscription source, and getActiveFeatures lists its ids first.
			__hx_this.addSource(new global::evtedor.modules.activated.ManualActivationSource(defs));
			__hx_this.addSource(new global::evtedor.modules.activated.SubscriptionActivationSource(storage, defs));
			__hx_this.restrictions = restrictions;
			__hx_this.changeObservable = new global::evtedor.modules.FeaturesStateChangeObservable();
		}
		
		
		/// <summary>
		/// Reorders the caller's array in place using compareRecords; nothing is copied or
		/// returned.
		/// </summary>
		public static void sortFeatureActivationHistory(global::haxe.root.Array history) {
			global::haxe.ds.ArraySort.sort(history, new global::haxe.lang.Closure(typeof(global::evtedor.modules.activated.ActivatedFeaturesModule), "compareRecords", 1111090845));
		}
		
		
		/// <summary>
		/// Orders history records by ascending time and never returns 0. At equal times with
		/// different tiers, an activation goes after, so one tier's deactivation precedes another
		/// tier's activation at the same instant. For the same tier, the activation goes first.
		/// Example: at time 5, rec1 = {tier 1, active true} and rec2 = {tier 0, active false} gives
		/// 1, placing the tier 0 deactivation first.
		/// </summary>
		public static int compareRecords(object rec1, object rec2) {
			if (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(rec1, "time", 1291635725, true)) > global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(rec2, "time", 1291635725, true))) {
				return 1;
			}
			
			if (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(rec1, "time", 1291635725, true)) < global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(rec2, "time", 1291635725, true))) {
				return -1;
			}
			
			if (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(rec1, "tier", 1291633954, true)) != global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(rec2, "tier", 1291633954, true))) {
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(rec1, "active", 373703110, true))) {
					return 1;
				}
				
				return -1;
			}
			
			// Same time and same tier: the activation sorts first, so extractValuedHistory sees
			// that tier's balance rise before it falls.
			if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(rec1, "active", 373703110, true))) {
				return -1;
			}
			
			return 1;
		}
		
		
		/// <summary>
		/// Forwards the time to the change observable; nothing in this class calls it.
		/// </summary>
		public virtual void notifyOnChange(double time) {
			this.changeObservable.onFeaturesChanged(time);
		}
		
		
		/// <summary>
		/// A source already present, as found by indexOf, raises a wrapped exception; otherwise it
		/// is appended, so sources are consulted in registration order.
		/// </summary>
		public virtual void addSource(global::evtedor.modules.activated.IActivationSource source) {
			if (this.activationSources.indexOf(source, default(int?)) > ((int) (-1) )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Activation source ", global::haxe.root.Std.@string(source)) + " has already been added!");
			}
			
			this.activationSources.push(source);
		}
		
		
		/// <summary>
		/// Returns the ids of defined features whose type equals the argument and whose restriction
		/// is met, in orderedKeys order of the definitions object; whether a feature is active is
		/// not checked.
		/// </summary>
		public virtual global::haxe.root.Array getAllAvailableFeatureWithType(string type) {
			global::haxe.root.Array result = new global::haxe.root.Array();
			// Each key of this object is a feature id, and its value is a definition whose type
			// field is compared below.
			object featureDefinitions = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features"}));
			{
				int index = 0;
				global::haxe.root.Array featureIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(featureDefinitions);
				while (( index < featureIds.length )) {
					string id = global::haxe.lang.Runtime.toString(featureIds.__get(index));
					 ++ index;
					if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(featureDefinitions, id), "type", 1292432058, true)) == type ) && this.isFeatureAvailable(id) )) {
						result.push(id);
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Returns the highest tier level among features of this type that are active at time,
		/// boxed as an object, or null when none is active. Example: active features at levels 1
		/// and 3 give 3; a single level 0 feature gives 0, not null.
		/// </summary>
		public virtual object getActiveFeatureTierLevelWithType(string type, double time) {
			object tierLevel = default(object);
			object featureDefinitions = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features"}));
			{
				int index = 0;
				global::haxe.root.Array featureIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(featureDefinitions);
				while (( index < featureIds.length )) {
					string id = global::haxe.lang.Runtime.toString(featureIds.__get(index));
					 ++ index;
					bool skipFeature = default(bool);
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(featureDefinitions, id), "type", 1292432058, true)) != type )) {
						skipFeature = true;
					}
					else {
						skipFeature = ! (this.isFeatureActive(id, time));
					}
					
					if (skipFeature) {
						continue;
					}
					
					int currrentTierLevel = this.getFeatureTierLevel(id, time);
					bool hasHigherLevel = default(bool);
					// A null tierLevel means nothing has been found yet; otherwise ties and lower
					// levels keep the value already held.
					if (( tierLevel != default(object) )) {
						hasHigherLevel = ( global::haxe.lang.Runtime.toInt(tierLevel) >= currrentTierLevel );
					}
					else {
						hasHigherLevel = false;
					}
					
					if (hasHigherLevel) {
						continue;
					}
					
					tierLevel = ((object) (currrentTierLevel) );
				}
				
			}
			
			return tierLevel;
		}
		
		
		/// <summary>
		/// Unions the ids every source reports active at time, drops ids whose restriction is not
		/// met, and keeps only the first copy of an id reported by several sources. The order is
		/// source order, then each source's own order.
		/// </summary>
		public virtual global::haxe.root.Array getActiveFeatures(double time) {
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			{
				int sourceIndex = 0;
				global::haxe.root.Array sources = this.activationSources;
				while (( sourceIndex < sources.length )) {
					global::evtedor.modules.activated.IActivationSource source = ((global::evtedor.modules.activated.IActivationSource) (sources.__get(sourceIndex)) );
					 ++ sourceIndex;
					global::haxe.root.Array sourceIds = source.getActiveFeaturesIds(time);
					{
						int idIndex = 0;
						while (( idIndex < sourceIds.length )) {
							string id = global::haxe.lang.Runtime.toString(sourceIds.__get(idIndex));
							 ++ idIndex;
							if (! (this.isFeatureAvailable(id))) {
								continue;
							}
							
							// contains is a linear search, so the cost grows with the square of
							// the number of ids.
							if (! (global::haxe.root.ArrayExtentions.contains(result, id))) {
								result.push(id);
							}
							
						}
						
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Keeps the active ids whose definition type equals type; _gthis lets the closure read
		/// this module's defs.
		/// </summary>
		public virtual global::haxe.root.Array getAllActiveFeaturesWithType(string type, double time) {
			global::evtedor.modules.activated.ActivatedFeaturesModule _gthis = this;
			return this.getActiveFeatures(time).filter(((global::haxe.lang.Function) (new global::evtedor.modules.activated.ActivatedFeaturesModule_getAllActiveFeaturesWithType_79__Fun(type, _gthis)) ));
		}
		
		
		/// <summary>
		/// A restricted feature is reported inactive even if a source activates it; otherwise the
		/// first source that reports it active ends the search with true.
		/// </summary>
		public virtual bool isFeatureActive(string featureId, double time) {
			if (! (this.isFeatureAvailable(featureId))) {
				return false;
			}
			
			{
				int sourceIndex = 0;
				global::haxe.root.Array sources = this.activationSources;
				while (( sourceIndex < sources.length )) {
					global::evtedor.modules.activated.IActivationSource source = ((global::evtedor.modules.activated.IActivationSource) (sources.__get(sourceIndex)) );
					 ++ sourceIndex;
					if (source.isFeatureActive(featureId, time)) {
						return true;
					}
					
				}
				
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Availability is only the restriction check, so a feature with no restriction definition
		/// is available.
		/// </summary>
		public virtual bool isFeatureAvailable(string featureId) {
			return this.checkFeatureRestriction(featureId);
		}
		
		
		/// <summary>
		/// Returns an empty array for a restricted feature. Otherwise it merges every source's
		/// records, skipping sources that return null, sorts them with compareRecords, and reduces
		/// them with extractValuedHistory using the feature's tier count.
		/// </summary>
		public virtual global::haxe.root.Array getFeatureActivationHistory(string featureId) {
			if (! (this.isFeatureAvailable(featureId))) {
				return new global::haxe.root.Array(new object[]{});
			}
			
			global::haxe.root.Array history = new global::haxe.root.Array(new object[]{});
			{
				int sourceIndex = 0;
				global::haxe.root.Array sources = this.activationSources;
				while (( sourceIndex < sources.length )) {
					global::evtedor.modules.activated.IActivationSource source = ((global::evtedor.modules.activated.IActivationSource) (sources.__get(sourceIndex)) );
					 ++ sourceIndex;
					global::haxe.root.Array sourceHistory = source.getFeatureHistory(featureId);
					if (( sourceHistory == null )) {
						continue;
					}
					
					// Appends onto history, so records arrive in source order and are only put in
					// time order by the sort below.
					global::haxe.root.ArrayExtentions.concatInPlace(history, sourceHistory);
				}
				
			}
			
			global::evtedor.modules.activated.ActivatedFeaturesModule.sortFeatureActivationHistory(history);
			// The tiers array only supplies the count that sizes tierBalance in
			// extractValuedHistory.
			global::haxe.root.Array tiers = ((global::haxe.root.Array) (this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", featureId, "tiers"}))) );
			global::haxe.root.Array checkedTiers = default(global::haxe.root.Array);
			// A feature definition without tiers throws instead of returning a history.
			if (( tiers != default(global::haxe.root.Array) )) {
				checkedTiers = ((global::haxe.root.Array) (tiers) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/ActivatedFeaturesModule.hx:127: characters 26-86)");
			}
			
			return this.extractValuedHistory(history, checkedTiers.length);
		}
		
		
		/// <summary>
		/// Walks the sorted records and keeps a balance per tier, activations minus deactivations.
		/// It emits only changes to the highest active tier, currentTier, where -1 means none. A
		/// record is kept when it first activates a tier above currentTier or ends currentTier. A
		/// synthetic record at the same time then hands over between tiers. Example: tier 0 on at
		/// t1, tier 1 on at t2, tier 1 off at t3 gives: on 0 t1, off 0 t2, on 1 t2, off 1 t3, on 0
		/// t3.
		/// </summary>
		public virtual global::haxe.root.Array extractValuedHistory(global::haxe.root.Array sortedHistory, int tiersCount) {
			global::haxe.root.Array result = new global::haxe.root.Array();
			int currentTier = ((int) (-1) );
			// Each record's tier indexes this array directly, so it must lie in 0 to tiersCount-1,
			// or the access throws.
			int[] tierBalance = new int[tiersCount];
			{
				int index = 0;
				int count = tierBalance.Length;
				while (( index < count )) {
					int i = index++;
					tierBalance[i] = ((int) (0) );
				}
				
			}
			
			int recordIndex = 0;
			while (( recordIndex < sortedHistory.length )) {
				object historyRecord = sortedHistory.__get(recordIndex);
				 ++ recordIndex;
				// An activation adds 1 and a deactivation subtracts 1; a repeated activation lifts
				// the balance above 1 and is not emitted.
				tierBalance[global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(historyRecord, "tier", 1291633954, true))] = tierBalance[global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(historyRecord, "tier", 1291633954, true))] + ( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(historyRecord, "active", 373703110, true)) ? ((int) (1) ) : ((int) (-1) ) );
				bool tierEnded = ( tierBalance[global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(historyRecord, "tier", 1291633954, true))] == 0 );
				// Only a tier's first activation, when its balance reaches 1, counts, and only if
				// that tier outranks currentTier. A lower tier turning on under a higher one is
				// counted but not emitted.
				if (( ( ( tierBalance[global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(historyRecord, "tier", 1291633954, true))] == 1 ) && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(historyRecord, "active", 373703110, true)) ) && ( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(historyRecord, "tier", 1291633954, true)) > currentTier ) )) {
					// The outranked tier is closed at the same time, so the output never shows two
					// tiers active at once.
					if (( currentTier != -1 )) {
						object resetRecord = null;
						double resetTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(historyRecord, "time", 1291635725, true));
						// Synthetic deactivation of currentTier, built with the same active, tier
						// and time fields as source records.
						resetRecord = new global::haxe.lang.DynamicObject(new int[]{373703110}, new object[]{false}, new int[]{1291633954, 1291635725}, new double[]{currentTier, resetTime});
						result.push(resetRecord);
					}
					
					currentTier = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(historyRecord, "tier", 1291633954, true))) );
					result.push(historyRecord);
				}
				else if (( tierEnded && ( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(historyRecord, "tier", 1291633954, true)) == currentTier ) )) {
					// currentTier's balance fell to 0, so its end is emitted and the highest tier
					// still active takes over; other records are dropped.
					result.push(historyRecord);
					currentTier = ((int) (-1) );
					{
						// The scan keeps the last tier with a positive balance, which is the
						// highest index.
						int tierIndex = 0;
						int tierCount = tierBalance.Length;
						while (( tierIndex < tierCount )) {
							int tier = tierIndex++;
							if (( tierBalance[tier] > 0 )) {
								currentTier = ((int) (tier) );
							}
							
						}
						
					}
					
					// A remaining lower tier resumes at the same time through a synthetic
					// activation; if none remains, currentTier stays -1.
					if (( currentTier != -1 )) {
						object fallbackRecord = null;
						double fallbackTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(historyRecord, "time", 1291635725, true));
						fallbackRecord = new global::haxe.lang.DynamicObject(new int[]{373703110}, new object[]{true}, new int[]{1291633954, 1291635725}, new double[]{currentTier, fallbackTime});
						result.push(fallbackRecord);
					}
					
				}
				
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Takes the largest level any source reports for the feature at time, never below 0;
		/// availability is not checked here.
		/// </summary>
		public virtual int getFeatureTierLevel(string featureId, double time) {
			int level = ((int) (0) );
			{
				int sourceIndex = 0;
				global::haxe.root.Array sources = this.activationSources;
				while (( sourceIndex < sources.length )) {
					global::evtedor.modules.activated.IActivationSource source = ((global::evtedor.modules.activated.IActivationSource) (sources.__get(sourceIndex)) );
					 ++ sourceIndex;
					int sourceLevel = source.getFeatureTierLevel(featureId, time);
					if (( sourceLevel <= level )) {
						continue;
					}
					
					level = sourceLevel;
				}
				
			}
			
			return level;
		}
		
		
		/// <summary>
		/// Looks up the feature's optional restriction definition; if one exists the restrictions
		/// module decides, otherwise the feature is unrestricted.
		/// </summary>
		public virtual bool checkFeatureRestriction(string featureId) {
			object restriction = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", featureId, "restriction"}));
			if (( restriction != default(object) )) {
				global::evtedor.modules.RestrictionsModule restrictions = this.restrictions;
				return restrictions.areRestrictionsMet(restriction);
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Same test as getAllAvailableFeatureWithType, but it stops at the first match.
		/// </summary>
		public virtual bool hasAvailableFeatureWithType(string type) {
			object featureDefinitions = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features"}));
			{
				int index = 0;
				global::haxe.root.Array featureIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(featureDefinitions);
				while (( index < featureIds.length )) {
					string id = global::haxe.lang.Runtime.toString(featureIds.__get(index));
					 ++ index;
					if (( ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(featureDefinitions, id), "type", 1292432058, true)) == type ) && this.isFeatureAvailable(id) )) {
						return true;
					}
					
				}
				
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Assigns one of the five data fields by its name hash; unknown hashes go to the base
		/// class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1114002190:
				{
					this.defs = ((global::evtedor.core.DefStorage) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((global::evtedor.core.DataStorage) (value) );
					return value;
				}
				
				
				case 1109859047:
				{
					this.restrictions = ((global::evtedor.modules.RestrictionsModule) (value) );
					return value;
				}
				
				
				case 1705508162:
				{
					this.activationSources = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 224857875:
				{
					this.changeObservable = ((global::evtedor.modules.FeaturesStateChangeObservable) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reads a field by name hash; for method names it returns a Closure bound to this so the
		/// method can be called dynamically.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 906917479:
				{
					return new global::haxe.lang.Closure(this, "hasAvailableFeatureWithType", 906917479);
				}
				
				
				case 1733317598:
				{
					return new global::haxe.lang.Closure(this, "checkFeatureRestriction", 1733317598);
				}
				
				
				case 965424162:
				{
					return new global::haxe.lang.Closure(this, "getFeatureTierLevel", 965424162);
				}
				
				
				case 291925952:
				{
					return new global::haxe.lang.Closure(this, "extractValuedHistory", 291925952);
				}
				
				
				case 1903792766:
				{
					return new global::haxe.lang.Closure(this, "getFeatureActivationHistory", 1903792766);
				}
				
				
				case 1645964349:
				{
					return new global::haxe.lang.Closure(this, "isFeatureAvailable", 1645964349);
				}
				
				
				case 467459794:
				{
					return new global::haxe.lang.Closure(this, "isFeatureActive", 467459794);
				}
				
				
				case 1091806830:
				{
					return new global::haxe.lang.Closure(this, "getAllActiveFeaturesWithType", 1091806830);
				}
				
				
				case 497242137:
				{
					return new global::haxe.lang.Closure(this, "getActiveFeatures", 497242137);
				}
				
				
				case 2140389000:
				{
					return new global::haxe.lang.Closure(this, "getActiveFeatureTierLevelWithType", 2140389000);
				}
				
				
				case 1619366968:
				{
					return new global::haxe.lang.Closure(this, "getAllAvailableFeatureWithType", 1619366968);
				}
				
				
				case 1784014300:
				{
					return new global::haxe.lang.Closure(this, "addSource", 1784014300);
				}
				
				
				case 1300205528:
				{
					return new global::haxe.lang.Closure(this, "notifyOnChange", 1300205528);
				}
				
				
				case 1109859047:
				{
					return this.restrictions;
				}
				
				
				case 1705508162:
				{
					return this.activationSources;
				}
				
				
				case 224857875:
				{
					return this.changeObservable;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls a method by name hash after converting dynargs to its parameter types; addSource
		/// and notifyOnChange return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			switch (hash) {
				case 906917479:
				{
					return this.hasAvailableFeatureWithType(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1733317598:
				{
					return this.checkFeatureRestriction(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 965424162:
				{
					return ((object) (this.getFeatureTierLevel(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]))) );
				}
				
				
				case 291925952:
				{
					return this.extractValuedHistory(((global::haxe.root.Array) (dynargs[0]) ), global::haxe.lang.Runtime.toInt(dynargs[1]));
				}
				
				
				case 1903792766:
				{
					return this.getFeatureActivationHistory(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1645964349:
				{
					return this.isFeatureAvailable(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 467459794:
				{
					return this.isFeatureActive(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1091806830:
				{
					return this.getAllActiveFeaturesWithType(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 497242137:
				{
					return this.getActiveFeatures(global::haxe.lang.Runtime.toDouble(dynargs[0]));
				}
				
				
				case 2140389000:
				{
					return this.getActiveFeatureTierLevelWithType(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
				}
				
				
				case 1619366968:
				{
					return this.getAllAvailableFeatureWithType(global::haxe.lang.Runtime.toString(dynargs[0]));
				}
				
				
				case 1784014300:
				{
					this.addSource(((global::evtedor.modules.activated.IActivationSource) (dynargs[0]) ));
					break;
				}
				
				
				case 1300205528:
				{
					this.notifyOnChange(global::haxe.lang.Runtime.toDouble(dynargs[0]));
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
		/// Adds the names of the five data fields before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("defs");
			baseArr.push("storage");
			baseArr.push("restrictions");
			baseArr.push("activationSources");
			baseArr.push("changeObservable");
			base.__hx_getFields(baseArr);
		}
		
		
		/// <summary>
		/// Target of the notifications forwarded by notifyOnChange.
		/// </summary>
		public global::evtedor.modules.FeaturesStateChangeObservable changeObservable;
		
		/// <summary>
		/// Registered IActivationSource objects, queried in order by every lookup; addSource keeps
		/// them unique.
		/// </summary>
		public global::haxe.root.Array activationSources;
		
		public global::evtedor.modules.RestrictionsModule restrictions;
		
		/// <summary>
		/// Passed to the subscription source; this class does not read it otherwise.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Definition store, read through paths under activatedFeatures.features.
		/// </summary>
		public global::evtedor.core.DefStorage defs;
	}
}
