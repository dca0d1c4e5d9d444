/*
 * Grants and withdraws rentable heroes by following timed "HeroRent" features. It also lets a
 * player recover resources lost in a player battle by spending an "insurance" charge, and it
 * counts spending of such charges against a limit that resets each day. RentableHeroesGranter
 * subscribes to the activated-features module, and each change runs addHeroes and then
 * updateFeatures; both read feature definitions at activatedFeatures/features/<id> and call the
 * heroes module. ResourceInsuranceModule registers itself in its constructor as the "insurance"
 * limit provider on RestorableResourcesExpensesModule. That module compares the expense stored
 * under self/restorableResources/expenses with the provider's limit, and resetExpenses clears the
 * expense record once a new day begins. All three classes also expose their fields and methods
 * through hash-keyed dynamic get, set and invoke dispatch.
 */
using System;
namespace evtedor.modules.activated{
	/// <summary>
	/// Keeps hero ownership and availability in line with each HeroRent feature's current tier and
	/// active flag. Its only state is the three collaborators; every result is recomputed from
	/// definitions, feature history and the time passed in.
	/// </summary>
	public class RentableHeroesGranter : global::haxe.lang.HxObject, global::evtedor.modules.activated.IFeatureStateChangeListener {
		/// <summary>
		/// Leaves all three collaborators null and does not subscribe to feature changes, so
		/// nothing calls onFeaturesChanged on an instance built this way unless its fields are set
		/// and it is registered elsewhere.
		/// </summary>
		public RentableHeroesGranter(global::haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// All setup, including the listener subscription, happens in the static initializer below.
		/// </summary>
		public RentableHeroesGranter(global::evtedor.core.DefStorage defs, global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeaturesModule, global::evtedor.modules.heroes.HeroesModule heroesModule) {
			unchecked {
				#line 9 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				global::evtedor.modules.activated.RentableHeroesGranter.__hx_ctor_rambo_modules_activated_RentableHeroesGranter(this, defs, activatedFeaturesModule, heroesModule);
			}
		}
		
		
		/// <summary>
		/// The three fields are assigned before addListener, so any later onFeaturesChanged call
		/// finds defs, activatedFeaturesModule and heroesModule already set.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_activated_RentableHeroesGranter(global::evtedor.modules.activated.RentableHeroesGranter __hx_this, global::evtedor.core.DefStorage defs, global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeaturesModule, global::evtedor.modules.heroes.HeroesModule heroesModule) {
			unchecked {
				#line 7 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				__hx_this.defs = defs;
				#line 8 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				__hx_this.activatedFeaturesModule = activatedFeaturesModule;
				#line 9 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				__hx_this.heroesModule = heroesModule;
				#line 11 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// From here on, every change notification from the features module reaches
				// onFeaturesChanged with the change time.
				__hx_this.activatedFeaturesModule.changeObservable.addListener(__hx_this);
			}
		}
		
		
		/// <summary>
		/// Listener callback required by IFeatureStateChangeListener; it only forwards the time to
		/// update.
		/// </summary>
		public virtual void onFeaturesChanged(double time) {
			unchecked {
				#line 16 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				this.update(time);
			}
		}
		
		
		/// <summary>
		/// The order matters: addHeroes first creates any missing heroes of the current tier, and
		/// updateFeatures then issues availability calls for every tier. Heroes added in this same
		/// pass are therefore also covered by the availability calls.
		/// </summary>
		public virtual void update(double time) {
			unchecked {
				#line 21 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				this.addHeroes(time);
				#line 22 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				this.updateFeatures(time);
			}
		}
		
		
		/// <summary>
		/// Walks every available HeroRent feature, not only the active ones. Features that have
		/// gone inactive still reach updateFeature, where their current-tier heroes are made
		/// unavailable.
		/// </summary>
		public virtual void updateFeatures(double time) {
			unchecked {
				#line 28 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// Uses the "available" query, unlike addHeroes, which uses the "active" query for
				// the same type string.
				global::haxe.root.Array featuredIds = this.activatedFeaturesModule.getAllAvailableFeatureWithType("HeroRent");
				{
					int index = 0;
					#line 29 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					while (( index < featuredIds.length )) {
						#line 29 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						string featureId = global::haxe.lang.Runtime.toString(featuredIds[index]);
						#line 29 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						 ++ index;
						#line 30 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						this.updateFeature(featureId, time);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Makes the heroes of every non-current tier unavailable, then makes the current tier's
		/// heroes available or unavailable according to the active flag. For example, with tiers
		/// [{h1,h2}, {h2,h3}], level 1 and the feature active, h1 and h2 get the unavailable call
		/// and then h2 and h3 get the available call. h2 appears in both calls, and the available
		/// call comes last.
		/// </summary>
		public virtual void updateFeature(string featureId, double time) {
			unchecked {
				#line 35 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				bool isActive = this.activatedFeaturesModule.isFeatureActive(featureId, time);
				#line 36 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The level is used directly as an index into the tiers array; nothing here checks
				// it against the array length.
				int level = this.activatedFeaturesModule.getFeatureTierLevel(featureId, time);
				#line 34 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				object featureData = this.defs._get(new global::haxe.root.Array<object>(new object[]{"activatedFeatures", "features", featureId}));
				// A feature id with no definition makes this throw before any hero call is made.
				if (( featureData == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/RentableHeroesGranter.hx:34: characters 16-70)");
				}
				
				#line 38 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The current tier is the definition's tiers entry at the level reported for this
				// time.
				object currentTier = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_HeroRentDef(featureData), "tiers", 271563025, true)) )[level];
				#line 40 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				{
					#line 40 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					int index = 0;
					#line 34 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					object tiersData = this.defs._get(new global::haxe.root.Array<object>(new object[]{"activatedFeatures", "features", featureId}));
					if (( tiersData == null )) {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/RentableHeroesGranter.hx:34: characters 16-70)");
					}
					
					#line 40 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					global::haxe.root.Array<object> tiers = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_HeroRentDef(tiersData), "tiers", 271563025, true)) );
					#line 40 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					while (( index < tiers.length )) {
						#line 40 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						object tier = tiers[index];
						#line 40 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						 ++ index;
						#line 42 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						// refEq checks identity, not contents, so two tiers with equal hero
						// records are still treated as different tiers.
						if ( ! (global::haxe.lang.Runtime.refEq(tier, currentTier)) ) {
							#line 44 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							// Hero definition ids are the keys of a tier's heroes record; the
							// number stored under each key is read elsewhere as that hero's unlock
							// figure.
							this.heroesModule.makeRentableHeroesUnavailable(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(tier, "heroes", 138740456, true)), time);
						}
						
					}
					
				}
				
				#line 46 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The current tier's heroes get exactly one call, chosen by whether the feature is
				// active at this time.
				if (isActive) {
					#line 48 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					this.heroesModule.makeRentableHeroesAvailable(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(currentTier, "heroes", 138740456, true)), time);
				}
				else {
					#line 52 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					this.heroesModule.makeRentableHeroesUnavailable(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(currentTier, "heroes", 138740456, true)), time);
				}
				
			}
		}
		
		
		/// <summary>
		/// Adds missing heroes for the active HeroRent features only, passing one running seed
		/// through all of them. For example, with time 1000, a first feature that adds two heroes
		/// uses seeds 1000 and 1001 and returns 1002, so the next feature's first new hero gets
		/// 1002.
		/// </summary>
		public virtual void addHeroes(double time) {
			unchecked {
				#line 57 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				global::haxe.root.Array activeFeaturesIds = this.activatedFeaturesModule.getAllActiveFeaturesWithType("HeroRent", time);
				#line 58 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The seed starts at the call time, so two calls at different times start from
				// different seeds.
				double randomSeed = time;
				#line 59 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				{
					int index = 0;
					#line 61 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					while (( index < activeFeaturesIds.length )) {
						#line 59 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						string featureId = global::haxe.lang.Runtime.toString(activeFeaturesIds[index]);
						#line 59 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						 ++ index;
						#line 59 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						// Each feature returns the next unused seed, which becomes the starting
						// seed for the following feature.
						randomSeed = this.addFeatureHeroes(featureId, time, randomSeed);
					}
				}
			}
		}
		
		
		/// <summary>
		/// For each hero in the feature's current tier that the player does not own yet, it adds a
		/// rentable hero. The hero starts with the progress built up over the feature's activation
		/// history. The method returns the seed to use next.
		/// </summary>
		public virtual double addFeatureHeroes(string featureId, double time, double randomSeed) {
			unchecked {
				#line 68 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The history is read once and reused for every hero of this feature.
				global::haxe.root.Array featureActivationHistory = this.activatedFeaturesModule.getFeatureActivationHistory(featureId);
				#line 34 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				object featureData = this.defs._get(new global::haxe.root.Array<object>(new object[]{"activatedFeatures", "features", featureId}));
				if (( featureData == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/RentableHeroesGranter.hx:34: characters 16-70)");
				}
				
				#line 70 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				object featureDef = global::evtedor.CastTools.to_HeroRentDef(featureData);
				#line 71 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The tier is chosen by the level at the call time, so only heroes of the current
				// tier are considered for adding.
				int tierLevel = this.activatedFeaturesModule.getFeatureTierLevel(featureId, time);
				#line 34 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				object tierData = this.defs._get(new global::haxe.root.Array<object>(new object[]{"activatedFeatures", "features", featureId}));
				if (( tierData == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/RentableHeroesGranter.hx:34: characters 16-70)");
				}
				
				#line 73 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				object tierDef = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_HeroRentDef(tierData), "tiers", 271563025, true)) )[tierLevel];
				#line 75 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// Passed to addRentableHero as the new hero's initial active flag.
				bool isFeatureActive = this.activatedFeaturesModule.isFeatureActive(featureId, time);
				#line 77 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				{
					#line 77 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					int index = 0;
					#line 77 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					global::haxe.root.Array<object> heroDefIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(tierDef, "heroes", 138740456, true));
					#line 77 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					while (( index < heroDefIds.length )) {
						#line 77 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						string heroDefId = global::haxe.lang.Runtime.toString(heroDefIds[index]);
						#line 77 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						 ++ index;
						#line 79 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						// Heroes the player already owns are left as they are and do not consume a
						// seed.
						if ( ! (this.heroesModule.hasHeroByDef(heroDefId)) ) {
							#line 81 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							// Despite its name, this is the progress built up across past and
							// current activation periods, computed by calculateInitialTimePassed.
							double timeToUnlock = this.calculateInitialTimePassed(heroDefId, time, featureActivationHistory, featureDef);
							#line 83 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							// The raw number stored under this hero in the current tier's heroes
							// record, passed on as the hero's total unlock figure.
							object totalUnlockTime = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(tierDef, "heroes", 138740456, true), heroDefId);
							#line 85 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							this.heroesModule.addRentableHero(heroDefId, isFeatureActive, timeToUnlock, global::haxe.lang.Runtime.toDouble(totalUnlockTime), time, randomSeed);
							#line 87 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							// The seed advances only when a hero is actually added, so each hero
							// added in one update pass gets its own seed value.
							randomSeed++;
						}
						
					}
					
				}
				
				#line 90 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The returned value is the next unused seed, not a count of added heroes.
				return randomSeed;
			}
		}
		
		
		/// <summary>
		/// Replays the activation history as a sequence of on and off transitions. Each closed
		/// active period adds its length times this hero's number in the tier that was active then,
		/// and any open period is counted up to the current time. For example, take history
		/// [{on,0,tier 0},{off,100},{on,200,tier 1}] at time 250, with the hero's number 2 in tier
		/// 0 and 3 in tier 1. The total is 100*2 + 50*3 = 350.
		/// </summary>
		public virtual double calculateInitialTimePassed(string heroDefId, double time, global::haxe.root.Array featureActivationHistory, object featureDef) {
			unchecked {
				#line 95 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// A hero that appears in no tier active during its periods ends with 0.
				double totalTimePassed = 0;
				#line 97 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The replay starts in the inactive state, so a leading record with active false
				// changes nothing.
				bool currentActiveState = false;
				#line 98 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				double lastActivationTime = 0.0;
				#line 99 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				int lastActivationTier = 0;
				#line 101 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				{
					#line 101 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					int index = 0;
					#line 101 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					while (( index < featureActivationHistory.length )) {
						#line 101 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						object historyRecord = featureActivationHistory[index];
						#line 101 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						 ++ index;
						#line 103 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						// A record that repeats the current state is skipped. With two activations
						// in a row, the first one's time and tier are kept for the period.
						if (( global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(historyRecord, "active", 373703110, true)) == currentActiveState )) {
							continue;
						}
						
						#line 106 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						currentActiveState = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(historyRecord, "active", 373703110, true));
						#line 108 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						// An activation only records the start time and tier. A deactivation
						// counts the period, but only when the hero belongs to the tier recorded
						// at the activation.
						if (currentActiveState) {
							#line 109 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							lastActivationTime = global::haxe.lang.Runtime.getField_f(historyRecord, "time", 1291635725, true);
							#line 110 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							// The tier is read as a number and truncated to an int before it is
							// used as a tiers index.
							lastActivationTier = ((int) (global::haxe.lang.Runtime.getField_f(historyRecord, "tier", 1291633954, true)) );
						}
						else if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(featureDef, "tiers", 271563025, true)) )[lastActivationTier], "heroes", 138740456, true), heroDefId)) {
							#line 113 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							object timeToUnlock = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(featureDef, "tiers", 271563025, true)) )[lastActivationTier], "heroes", 138740456, true), heroDefId);
							#line 115 "src/rambo/modules/activated/RentableHeroesGranter.hx"
							// The period ends at the deactivation record's time, which
							// calculateTimePassedForPeriod clamps to the current time. This means
							// history entries later than the current time add nothing beyond it.
							totalTimePassed += this.calculateTimePassedForPeriod(lastActivationTime, global::haxe.lang.Runtime.getField_f(historyRecord, "time", 1291635725, true), time, global::haxe.lang.Runtime.toDouble(timeToUnlock));
						}
						
					}
					
				}
				
				#line 117 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// A history that ends in the active state leaves a period open; it is counted only
				// if the hero is listed in the tier of the last activation.
				if (( currentActiveState && global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(featureDef, "tiers", 271563025, true)) )[lastActivationTier], "heroes", 138740456, true), heroDefId) )) {
					#line 119 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					object timeToUnlock1 = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(featureDef, "tiers", 271563025, true)) )[lastActivationTier], "heroes", 138740456, true), heroDefId);
					#line 121 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					// Passing time as both the end and the current time makes the period length
					// time minus the earlier of the start and time.
					totalTimePassed += this.calculateTimePassedForPeriod(lastActivationTime, time, time, ((double) (global::haxe.lang.Runtime.toDouble(timeToUnlock1)) ));
				}
				
				#line 123 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				return totalTimePassed;
			}
		}
		
		
		/// <summary>
		/// Clamps both ends of the period to currentTime and multiplies the length by the rate. For
		/// start 50, end 200 and current 120, the result is (120 - 50) * rate. For start 150 with
		/// the same end and current time, both ends clamp to 120 and the result is 0.
		/// </summary>
		public virtual double calculateTimePassedForPeriod(double periodStartTime, double periodEndTime, double currentTime, double unlockSpeed) {
			unchecked {
				#line 127 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				double passedTimePeriod = ( periodEndTime < currentTime ? periodEndTime : currentTime ) - ( periodStartTime < currentTime ? periodStartTime : currentTime );
				#line 129 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				return passedTimePeriod * unlockSpeed;
			}
		}
		
		
		/// <summary>
		/// Collects the hero ids of all tiers of one feature, in tier order, into a new array,
		/// merging each tier's keys with concatDistinctInPlace.
		/// </summary>
		public virtual global::haxe.root.Array<object> getRentableHeroesInFeature(string featureId) {
			unchecked {
				#line 133 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				global::haxe.root.Array<object> heroesArray = new global::haxe.root.Array<object>();
				#line 134 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				object rentDef = this.defs._get(new global::haxe.root.Array<object>(new object[]{"activatedFeatures", "features", featureId}));
				if (( rentDef == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/RentableHeroesGranter.hx:136: characters 26-80)");
				}
				
				#line 136 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// Only HeroRent definitions have tiers with hero records, so any other type
				// returns before the tiers are read.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(rentDef, "type", 1292432058, true)) != "HeroRent" )) {
					#line 138 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					return heroesArray;
				}
				
				#line 141 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				{
					#line 141 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					int index = 0;
					#line 141 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					global::haxe.root.Array<object> tiers = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_HeroRentDef(rentDef), "tiers", 271563025, true)) );
					#line 141 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					while (( index < tiers.length )) {
						#line 141 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						object tier = tiers[index];
						#line 141 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						 ++ index;
						#line 143 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						global::haxe.root.ArrayExtentions.concatDistinctInPlace(heroesArray, global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(tier, "heroes", 138740456, true)));
					}
					
				}
				
				#line 145 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				return heroesArray;
			}
		}
		
		
		/// <summary>
		/// Returns the index of the first tier, counting from 0, whose heroes record contains
		/// heroDefId. The index is returned boxed, and the method returns null when no tier lists
		/// the hero. Returning object lets null mean "not found" while tier 0 stays a valid answer.
		/// </summary>
		public virtual object getLowestTierWithRentableHero(string featureId, string heroDefId) {
			unchecked {
				#line 148 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				object rentData = this.defs._get(new global::haxe.root.Array<object>(new object[]{"activatedFeatures", "features", featureId}));
				if (( rentData == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/RentableHeroesGranter.hx:34: characters 16-70)");
				}
				
				object rentDef = global::evtedor.CastTools.to_HeroRentDef(rentData);
				#line 150 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				int tier = 0;
				#line 151 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				int index = 0;
				#line 151 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// The tier count is read once; the tiers array is read again on each pass to check
				// the current entry.
				int tiersCount = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(rentDef, "tiers", 271563025, true)) ).length;
				#line 151 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				while (( index < tiersCount )) {
					#line 151 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					int current = index++;
					#line 153 "src/rambo/modules/activated/RentableHeroesGranter.hx"
					// hasField checks whether the key is present, so a hero stored with a zero or
					// null value still counts as listed in that tier.
					if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(rentDef, "tiers", 271563025, true)) )[current], "heroes", 138740456, true), heroDefId)) {
						#line 155 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						tier = current;
						#line 156 "src/rambo/modules/activated/RentableHeroesGranter.hx"
						return tier;
					}
					
				}
				
				#line 159 "src/rambo/modules/activated/RentableHeroesGranter.hx"
				// Reached only when no tier contains the hero, including when the tiers array is
				// empty.
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Routes dynamic writes by field-name hash to the three collaborator fields and casts the
		/// value to each field's type, so a value of the wrong type makes the cast throw. Any other
		/// hash goes to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1506658740:
					{
						this.heroesModule = ((global::evtedor.modules.heroes.HeroesModule) (@value) );
						return @value;
					}
					
					
					case 2110091962:
					{
						this.activatedFeaturesModule = ((global::evtedor.modules.activated.ActivatedFeaturesModule) (@value) );
						return @value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (@value) );
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Method hashes return a Closure bound to this instance that can be invoked later; field
		/// hashes return the current field value. Unknown hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 189134941:
					{
						return ((object) (new global::haxe.lang.Closure(this, "getLowestTierWithRentableHero", 189134941)) );
					}
					
					
					case 1359841216:
					{
						return new global::haxe.lang.Closure(this, "getRentableHeroesInFeature", 1359841216);
					}
					
					
					case 1150653447:
					{
						return new global::haxe.lang.Closure(this, "calculateTimePassedForPeriod", 1150653447);
					}
					
					
					case 1730360507:
					{
						return new global::haxe.lang.Closure(this, "calculateInitialTimePassed", 1730360507);
					}
					
					
					case 906572637:
					{
						return new global::haxe.lang.Closure(this, "addFeatureHeroes", 906572637);
					}
					
					
					case 1080637417:
					{
						return new global::haxe.lang.Closure(this, "addHeroes", 1080637417);
					}
					
					
					case 1709922221:
					{
						return new global::haxe.lang.Closure(this, "updateFeature", 1709922221);
					}
					
					
					case 1208049702:
					{
						return new global::haxe.lang.Closure(this, "updateFeatures", 1208049702);
					}
					
					
					case 117802505:
					{
						return new global::haxe.lang.Closure(this, "update", 117802505);
					}
					
					
					case 773617432:
					{
						return new global::haxe.lang.Closure(this, "onFeaturesChanged", 773617432);
					}
					
					
					case 1506658740:
					{
						return this.heroesModule;
					}
					
					
					case 2110091962:
					{
						return this.activatedFeaturesModule;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Converts the positional dynamic arguments to each method's parameter types. Methods with
		/// a result return it directly, and void methods break out of the switch and fall through
		/// to the null return at the end.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 189134941:
					{
						return this.getLowestTierWithRentableHero(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
					}
					
					
					case 1359841216:
					{
						return this.getRentableHeroesInFeature(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					case 1150653447:
					{
						return this.calculateTimePassedForPeriod(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]), global::haxe.lang.Runtime.toDouble(dynargs[3]));
					}
					
					
					case 1730360507:
					{
						return this.calculateInitialTimePassed(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), ((global::haxe.root.Array) (dynargs[2]) ), dynargs[3]);
					}
					
					
					case 906572637:
					{
						return this.addFeatureHeroes(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
					}
					
					
					case 1080637417:
					{
						this.addHeroes(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 1709922221:
					{
						this.updateFeature(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
						break;
					}
					
					
					case 1208049702:
					{
						this.updateFeatures(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 117802505:
					{
						this.update(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 773617432:
					{
						this.onFeaturesChanged(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				
				// The result of a dynamic call to any of the void methods.
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Own field names are pushed first and the base class's names after them, into the
		/// caller's array.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			unchecked {
				baseArr.push("heroesModule");
				baseArr.push("activatedFeaturesModule");
				baseArr.push("defs");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
		/// <summary>
		/// Definition store, queried by path for feature definitions and their tiers.
		/// </summary>
		public global::evtedor.core.DefStorage defs;
		
		/// <summary>
		/// Source of the feature state, tier levels, activation history and change notifications
		/// used above.
		/// </summary>
		public global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeaturesModule;
		
		/// <summary>
		/// Receives every hero add and availability call made by this class.
		/// </summary>
		public global::evtedor.modules.heroes.HeroesModule heroesModule;
	}
}


namespace evtedor.modules.activated{
	/// <summary>
	/// Restores the resources a player lost in a player battle report. Each restore costs one
	/// "insurance" charge, and the number of charges per day comes from the dailyLimit of the
	/// resourceInsurance feature's current tier.
	/// </summary>
	public class ResourceInsuranceModule : global::haxe.lang.HxObject, global::evtedor.modules.activated.IRestorableResourceLimitProvider {
		/// <summary>
		/// Leaves both fields null and registers nothing as a provider.
		/// </summary>
		public ResourceInsuranceModule(global::haxe.lang.EmptyObject empty) {
		}
		
		public ResourceInsuranceModule(global::evtedor.Context context, global::evtedor.modules.activated.RestorableResourcesExpensesModule restorableResources) {
			unchecked {
				#line 11 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				global::evtedor.modules.activated.ResourceInsuranceModule.__hx_ctor_rambo_modules_activated_ResourceInsuranceModule(this, context, restorableResources);
			}
		}
		
		
		/// <summary>
		/// registerProvider throws if "insurance" already has a provider, so only one instance can
		/// be constructed this way per expenses module.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_activated_ResourceInsuranceModule(global::evtedor.modules.activated.ResourceInsuranceModule __hx_this, global::evtedor.Context context, global::evtedor.modules.activated.RestorableResourcesExpensesModule restorableResources) {
			unchecked {
				#line 13 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				__hx_this.context = context;
				#line 14 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				__hx_this.restorableResources = restorableResources;
				#line 15 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				// After this call, insurance counts and spending on restorableResources go through
				// this instance's getLimit.
				__hx_this.restorableResources.registerProvider("insurance", __hx_this);
			}
		}
		
		
		/// <summary>
		/// Returns true at the first key whose value converts to an int greater than 0; an empty
		/// record or one holding only zero or negative values gives false. For example, {a:0, b:5}
		/// returns true when it reaches b.
		/// </summary>
		public virtual bool hasResources(object resources) {
			unchecked {
				#line 27 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				{
					#line 27 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					int index = 0;
					#line 27 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resources);
					#line 27 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					while (( index < keys.length )) {
						#line 27 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
						string key = global::haxe.lang.Runtime.toString(keys[index]);
						#line 27 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
						 ++ index;
						#line 29 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
						if (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(resources, key)) > 0 )) {
							#line 30 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
							return true;
						}
						
					}
					
				}
				
				#line 33 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				return false;
			}
		}
		
		
		/// <summary>
		/// Checks, in this order, that the report exists, is of type player, has no gainedInsurance
		/// yet, has lostResources, that the feature is active, and that something positive was
		/// lost. It then spends one charge and adds the lost resources back. The gainedInsurance
		/// mark is written only after both of those calls return.
		/// </summary>
		public virtual void restoreResources(int reportId, double time) {
			unchecked {
				#line 36 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				// Each step of the path self, battleReports, report id is null-checked, so a
				// missing link at any level ends in the null exception just below.
				object self = global::haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				object battleReports = self != null ? global::haxe.lang.Runtime.getField(self, "battleReports", 755030759, true) : null;
				// Report keys are the report id converted to a string.
				object report = battleReports != null ? global::haxe.root.Reflect.field(battleReports, global::haxe.root.Std.@string(((object) (reportId) ))) : null;
				if (( report == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/ResourceInsuranceModule.hx:39: characters 28-84)");
				}
				
				object battleReport = report;
				#line 38 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReport, "type", 1292432058, true)) != "player" )) {
					#line 40 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Invalid battle report Type for insurance");
				}
				
				#line 43 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				// Any non-null gainedInsurance value blocks the restore, not only true.
				if (( global::haxe.lang.Runtime.getField(battleReport, "gainedInsurance", 444514972, true) != null )) {
					#line 45 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Insurance already gained");
				}
				
				#line 48 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				if (( global::haxe.lang.Runtime.getField(battleReport, "lostResources", 1348579681, true) == null )) {
					#line 50 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Insurance lost resources not exists");
				}
				
				#line 53 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				// Activity is checked at the call time, after the report checks and before the
				// lost resources are checked for positive values.
				if ( ! (this.isActive(time)) ) {
					#line 55 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Module not active");
				}
				
				#line 57 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				object lostResources = global::haxe.lang.Runtime.getField(battleReport, "lostResources", 1348579681, true);
				#line 57 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				if (( lostResources == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/ResourceInsuranceModule.hx:49: characters 25-58)");
				}
				
				#line 58 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				if ( ! (this.hasResources(lostResources)) ) {
					#line 60 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Has not lost resources for restoring");
				}
				
				#line 62 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				// Spending comes before the mark on the next line, so a spend that throws for lack
				// of charges leaves the report unmarked and open to a later attempt.
				this.useInsurance(lostResources, time);
				#line 64 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				// Writes true under self/battleReports/<id>/gainedInsurance, so a second restore
				// of the same report fails at the check above.
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", ((string) (global::haxe.root.Std.@string(((object) (((int) (reportId) )) ))) ), "gainedInsurance"}), ((object) (((bool) (true) )) ));
			}
		}
		
		
		/// <summary>
		/// spend throws when the day's charges are used up, and in that case addResources is never
		/// reached.
		/// </summary>
		public virtual void useInsurance(object resources, double time) {
			unchecked {
				#line 68 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				this.restorableResources.spend("insurance", 1, time);
				#line 69 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				this.context.modules.player.addResources(resources, global::evtedor.ResourceChangeReason.VIPinsurance);
			}
		}
		
		
		/// <summary>
		/// Called through RestorableResourcesExpensesModule.getLimit. The feature's tier level
		/// indexes its tiers, and that tier's dailyLimit is read as a number and truncated to an
		/// int. A missing definition throws.
		/// </summary>
		public virtual int getLimit(double time) {
			unchecked {
				#line 22 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				int tierLvl = this.context.modules.activatedFeatures.getFeatureTierLevel("resourceInsurance", time);
				#line 23 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				object insuranceData = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"activatedFeatures", "features", "resourceInsurance"}));
				if (( insuranceData == null )) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/activated/ResourceInsuranceModule.hx:22: characters 16-100)");
				}
				
				object insurance = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::evtedor.CastTools.to_ResourceInsuranceDef(insuranceData), "tiers", 271563025, true)) )[tierLvl];
				#line 24 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				return ((int) (global::haxe.lang.Runtime.getField_f(insurance, "dailyLimit", 1957412002, true)) );
			}
		}
		
		
		/// <summary>
		/// Depends on the time; isAvailable below does not take a time and asks the separate
		/// availability query.
		/// </summary>
		public virtual bool isActive(double time) {
			unchecked {
				#line 75 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				return this.context.modules.activatedFeatures.isFeatureActive("resourceInsurance", time);
			}
		}
		
		
		public virtual bool isAvailable() {
			unchecked {
				#line 78 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				return this.context.modules.activatedFeatures.isFeatureAvailable("resourceInsurance");
			}
		}
		
		
		/// <summary>
		/// The remaining charges, equal to the limit minus the stored expense and never below 0.
		/// </summary>
		public virtual int getConsumableCount(double time) {
			unchecked {
				#line 81 "src/rambo/modules/activated/ResourceInsuranceModule.hx"
				return this.restorableResources.getCount("insurance", time);
			}
		}
		
		
		/// <summary>
		/// Routes dynamic writes by field-name hash to the two fields, casting the value to each
		/// field's type; other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 282421076:
					{
						this.restorableResources = ((global::evtedor.modules.activated.RestorableResourcesExpensesModule) (@value) );
						return @value;
					}
					
					
					case 427267567:
					{
						this.context = ((global::evtedor.Context) (@value) );
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Method hashes return a Closure bound to this instance, field hashes return the field
		/// value, and others go to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 499024182:
					{
						return new global::haxe.lang.Closure(this, "getConsumableCount", 499024182);
					}
					
					
					case 1443106943:
					{
						return new global::haxe.lang.Closure(this, "isAvailable", 1443106943);
					}
					
					
					case 1857019216:
					{
						return new global::haxe.lang.Closure(this, "isActive", 1857019216);
					}
					
					
					case 1423453893:
					{
						return new global::haxe.lang.Closure(this, "getLimit", 1423453893);
					}
					
					
					case 1649524691:
					{
						return new global::haxe.lang.Closure(this, "useInsurance", 1649524691);
					}
					
					
					case 666826423:
					{
						return new global::haxe.lang.Closure(this, "restoreResources", 666826423);
					}
					
					
					case 1191361835:
					{
						return new global::haxe.lang.Closure(this, "hasResources", 1191361835);
					}
					
					
					case 282421076:
					{
						return this.restorableResources;
					}
					
					
					case 427267567:
					{
						return this.context;
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Int and bool results are returned boxed; the two void methods break out of the switch
		/// and end at the null return below.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 499024182:
					{
						return ((object) (this.getConsumableCount(global::haxe.lang.Runtime.toDouble(dynargs[0]))) );
					}
					
					
					case 1443106943:
					{
						return this.isAvailable();
					}
					
					
					case 1857019216:
					{
						return this.isActive(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 1423453893:
					{
						return ((object) (this.getLimit(global::haxe.lang.Runtime.toDouble(dynargs[0]))) );
					}
					
					
					case 1649524691:
					{
						this.useInsurance(dynargs[0], global::haxe.lang.Runtime.toDouble(dynargs[1]));
						break;
					}
					
					
					case 666826423:
					{
						this.restoreResources(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
						break;
					}
					
					
					case 1191361835:
					{
						return this.hasResources(dynargs[0]);
					}
					
					
					default:
					{
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Pushes the two own field names before the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			unchecked {
				baseArr.push("restorableResources");
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
		/// <summary>
		/// Gives access to player storage, definitions and the other modules, including the player
		/// module that receives the restored resources.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// The expenses module that counts insurance charges against getLimit.
		/// </summary>
		public global::evtedor.modules.activated.RestorableResourcesExpensesModule restorableResources;
	}
}


namespace evtedor.modules.activated{
	/// <summary>
	/// Counts spending of named restorable resources against limits supplied by one registered
	/// provider per name. Expenses are kept in storage under self/restorableResources, and
	/// resetExpenses empties them once a new day period starts.
	/// </summary>
	public class RestorableResourcesExpensesModule : global::haxe.lang.HxObject {
		public RestorableResourcesExpensesModule(global::haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// All setup happens in the static initializer below.
		/// </summary>
		public RestorableResourcesExpensesModule(global::evtedor.core.DataStorage dataStorage, global::evtedor.modules.TimeZoneModule timeZoneModule) {
			unchecked {
				#line 13 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				global::evtedor.modules.activated.RestorableResourcesExpensesModule.__hx_ctor_rambo_modules_activated_RestorableResourcesExpensesModule(this, dataStorage, timeZoneModule);
			}
		}
		
		
		protected static void __hx_ctor_rambo_modules_activated_RestorableResourcesExpensesModule(global::evtedor.modules.activated.RestorableResourcesExpensesModule __hx_this, global::evtedor.core.DataStorage dataStorage, global::evtedor.modules.TimeZoneModule timeZoneModule) {
			unchecked {
				#line 6 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				__hx_this.storage = dataStorage;
				#line 7 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				__hx_this.timeZoneModule = timeZoneModule;
				#line 9 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				// Maps each resource name to its limit provider; it starts empty and is filled
				// only through registerProvider.
				__hx_this.limits = new global::haxe.ds.StringMap<object>();
			}
		}
		
		
		/// <summary>
		/// A second provider for the same name throws instead of replacing the first one.
		/// </summary>
		public virtual void registerProvider(string resource, global::evtedor.modules.activated.IRestorableResourceLimitProvider provider) {
			unchecked {
				#line 12 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				if (this.limits.exists(resource)) {
					#line 14 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("You can have only one provider for ", resource), " resource"));
				}
				
				#line 15 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				this.limits.@set(resource, ((object) (provider) ));
			}
		}
		
		
		/// <summary>
		/// For example, a limit of 3 and an expense of 1 give 2. If the limit drops to 0 after a
		/// tier change while the expense is still 1, the difference of -1 is returned as 0.
		/// </summary>
		public virtual int getCount(string resourceType, double time) {
			unchecked {
				#line 18 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				int count = this.getLimit(resourceType, time) - this.getExpense(resourceType);
				#line 20 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				if (( count > 0 )) {
					#line 22 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					return count;
				}
				
				#line 25 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				return 0;
			}
		}
		
		
		public virtual int getLimit(string resource, double time) {
			unchecked {
				#line 27 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				// A name with no registered provider yields no provider here, and the getLimit
				// call on it fails.
				return ((global::evtedor.modules.activated.IRestorableResourceLimitProvider) (this.limits.@get(resource)) ).getLimit(time);
			}
		}
		
		
		/// <summary>
		/// Reads self/restorableResources/expenses/&lt;resourceType&gt; with a null check at each
		/// level, so a missing record, a missing level or an unspent resource all give 0.
		/// </summary>
		public virtual int getExpense(string resourceType) {
			unchecked {
				#line 33 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 33 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object restorableResources = self != null ? global::haxe.lang.Runtime.getField(self, "restorableResources", 282421076, true) : null;
				#line 33 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object expenses = restorableResources != null ? global::haxe.lang.Runtime.getField(restorableResources, "expenses", 1198834971, true) : null;
				#line 33 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object val = expenses != null ? global::haxe.root.Reflect.field(expenses, resourceType) : null;
				#line 35 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				if (( val != null )) {
					#line 37 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					return global::haxe.lang.Runtime.toInt(val);
				}
				
				#line 40 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				return 0;
			}
		}
		
		
		/// <summary>
		/// The check uses the total after spending. With a limit of 3 and an expense of 2, spending
		/// 1 gives 3, which is allowed; the next spend would give 4 and throw. Nothing is written
		/// when it throws.
		/// </summary>
		public virtual void spend(string resourceType, int count, double time) {
			unchecked {
				#line 43 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				int expense = this.getExpense(resourceType) + count;
				#line 45 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				if (( expense > this.getLimit(resourceType, time) )) {
					#line 47 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Not enough restorable resource of type : ", resourceType));
				}
				
				#line 49 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				// Stores the new running total, not the increment, at the same path that
				// getExpense reads.
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "restorableResources", "expenses", resourceType}), ((object) (((int) (expense) )) ));
			}
		}
		
		
		/// <summary>
		/// Works out the start of the current day in the stored time zone offset. If the stored
		/// lastResetTime is earlier than that, it replaces the record with empty expenses and sets
		/// lastResetTime to time. If nothing is stored, a default record with lastResetTime 0 is
		/// compared instead, so any positive day start triggers the reset and the write.
		/// </summary>
		public virtual void resetExpenses(double time) {
			unchecked {
				#line 52 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object restorableResources = default(object);
				#line 53 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 53 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object storedResources = self != null ? global::haxe.lang.Runtime.getField(self, "restorableResources", 282421076, true) : null;
				#line 53 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				if (( storedResources != null )) {
					#line 55 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					restorableResources = storedResources;
				}
				else {
					#line 58 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					// The default record is built with the same field hashes that are used
					// elsewhere to read expenses and lastResetTime, so the comparison below can
					// read it like a stored record.
					object expensesRecord = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					#line 58 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					restorableResources = new global::haxe.lang.DynamicObject(new int[]{1198834971}, new object[]{expensesRecord}, new int[]{287420486}, new double[]{((double) (0) )});
				}
				
				#line 62 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object self1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 62 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				object storedOffset = self1 != null ? global::haxe.lang.Runtime.getField(self1, "tzOffset", 1357535673, true) : null;
				#line 62 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				// A missing offset counts as 0.
				double tzOffset = ((double) (storedOffset != null ? global::haxe.lang.Runtime.toDouble(storedOffset) : default(double)) );
				#line 65 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				// The time is shifted by the offset, rounded down to a multiple of 8.64e+07,
				// shifted back, and then rounded to the nearest whole number. For example, with an
				// offset of 0 and a time of 129,600,000, the remainder 43,200,000 is removed and
				// day becomes 86,400,000.
				double day = global::System.Math.Floor(time + tzOffset - ( time + tzOffset ) % 8.64e+07 - tzOffset + 0.5);
				#line 67 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
				// The comparison is strict, so after one reset lastResetTime is at least day, and
				// further calls in the same period change nothing. For example, a lastResetTime of
				// 86,400,100 against a day of 86,400,000 causes no reset.
				if (( global::haxe.lang.Runtime.getField_f(restorableResources, "lastResetTime", 287420486, true) < day )) {
					#line 69 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					object expensesRecord1 = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
					#line 69 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					// The new lastResetTime is the call time, not the start of the day.
					restorableResources = new global::haxe.lang.DynamicObject(new int[]{1198834971}, new object[]{expensesRecord1}, new int[]{287420486}, new double[]{((double) (time) )});
					#line 72 "src/rambo/modules/activated/RestorableResourcesExpensesModule.hx"
					// Storage is written only when a reset happens; otherwise the stored record is
					// left as it was.
					this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "restorableResources"}), restorableResources);
				}
				
			}
		}
		
		
		/// <summary>
		/// Routes dynamic writes by field-name hash to limits, timeZoneModule or storage, casting
		/// the value to each field's type; other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1811559640:
					{
						this.limits = ((global::haxe.ds.StringMap<object>) (((global::haxe.ds.StringMap<object>) (@value) )) );
						return @value;
					}
					
					
					case 715552357:
					{
						this.timeZoneModule = ((global::evtedor.modules.TimeZoneModule) (@value) );
						return @value;
					}
					
					
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (@value) );
						return @value;
					}
					
					
					default:
					{
						return base.__hx_setField(@field, hash, @value, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Method hashes return a Closure bound to this instance, field hashes return the field
		/// value, and others go to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 2014556682:
					{
						return new global::haxe.lang.Closure(this, "resetExpenses", 2014556682);
					}
					
					
					case 23699294:
					{
						return new global::haxe.lang.Closure(this, "spend", 23699294);
					}
					
					
					case 1914965602:
					{
						return new global::haxe.lang.Closure(this, "getExpense", 1914965602);
					}
					
					
					case 1423453893:
					{
						return new global::haxe.lang.Closure(this, "getLimit", 1423453893);
					}
					
					
					case 708465753:
					{
						return new global::haxe.lang.Closure(this, "getCount", 708465753);
					}
					
					
					case 570224308:
					{
						return new global::haxe.lang.Closure(this, "registerProvider", 570224308);
					}
					
					
					case 1811559640:
					{
						return this.limits;
					}
					
					
					case 715552357:
					{
						return this.timeZoneModule;
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					default:
					{
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Int results are returned boxed; resetExpenses, spend and registerProvider break out of
		/// the switch and end at the null return below.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 2014556682:
					{
						this.resetExpenses(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 23699294:
					{
						this.spend(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
						break;
					}
					
					
					case 1914965602:
					{
						return ((object) (this.getExpense(global::haxe.lang.Runtime.toString(dynargs[0]))) );
					}
					
					
					case 1423453893:
					{
						return ((object) (this.getLimit(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]))) );
					}
					
					
					case 708465753:
					{
						return ((object) (this.getCount(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]))) );
					}
					
					
					case 570224308:
					{
						this.registerProvider(global::haxe.lang.Runtime.toString(dynargs[0]), ((global::evtedor.modules.activated.IRestorableResourceLimitProvider) (dynargs[1]) ));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Pushes the three own field names before the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			unchecked {
				baseArr.push("limits");
				baseArr.push("timeZoneModule");
				baseArr.push("storage");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
		
		/// <summary>
		/// Player data store that holds the expense record read and written above.
		/// </summary>
		public global::evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Set by the constructor; resetExpenses reads its offset from storage rather than from
		/// this field.
		/// </summary>
		public global::evtedor.modules.TimeZoneModule timeZoneModule;
		
		/// <summary>
		/// Resource name to limit provider, stored as object and cast back to
		/// IRestorableResourceLimitProvider on each getLimit call.
		/// </summary>
		public global::haxe.ds.StringMap<object> limits;
	}
}
