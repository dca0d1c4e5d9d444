/*
 * Grants daily gifts from activated features and keeps them pending in the player's stored data
 * until they are collected. DailyGiftsModule listens for feature changes, and each change runs
 * updateDailyGift. That pass works out, for every available gift feature, how many gifts each tier
 * is owed, resolves each tier's reward by the player's level and hands it to
 * DailyGiftsStorageMediator. The mediator reads and writes the tree under self.dailyGiftData:
 * lastGiftTime per gift id, which later counts start from, and giftStorage, which holds pending
 * chest and resource totals. collectReward passes the pending entries to the player module and
 * then deletes giftStorage; day boundaries come from the stored tzOffset and a period of 86400000
 * milliseconds.
 */
using System;
namespace evtedor.modules.activated{
	/// <summary>
	/// Implements IFeatureStateChangeListener so ActivatedFeaturesModule can push changes to it;
	/// its dependencies are public fields, which the reflective accessors below also read and
	/// assign.
	/// </summary>
	public class DailyGiftsModule : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.modules.activated.IFeatureStateChangeListener {
		/// <summary>
		/// Leaves every field null and registers no listener; only the six-argument constructor
		/// wires the module up.
		/// </summary>
		public    DailyGiftsModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public    DailyGiftsModule(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.player.CurrentLevelProvider levelProvider, global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeaturesModule, global::evtedor.modules.TimeZoneModule timeZone, global::evtedor.modules.PlayerModule player) {
			unchecked {
				global::evtedor.modules.activated.DailyGiftsModule.__hx_ctor_evtedor_modules_activated_DailyGiftsModule(this, storage, defs, levelProvider, activatedFeaturesModule, timeZone, player);
			}
		}
		
		
		/// <summary>
		/// Creates the mediator from the same storage and level provider, then registers this
		/// module as a listener last, after every field is set, so any change notification reaches
		/// a fully built object.
		/// </summary>
		protected static   void __hx_ctor_evtedor_modules_activated_DailyGiftsModule(global::evtedor.modules.activated.DailyGiftsModule __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defs, global::evtedor.modules.player.CurrentLevelProvider levelProvider, global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeaturesModule, global::evtedor.modules.TimeZoneModule timeZone, global::evtedor.modules.PlayerModule player) {
			unchecked {
				__hx_this.storage = storage;
				__hx_this.defs = defs;
				__hx_this.levelProvider = levelProvider;
				__hx_this.giftData = new global::evtedor.modules.activated.DailyGiftsStorageMediator(storage, levelProvider);
				__hx_this.activatedFeaturesModule = activatedFeaturesModule;
				__hx_this.timeZone = timeZone;
				__hx_this.player = player;
				__hx_this.activatedFeaturesModule.changeObservable.addListener(((global::evtedor.modules.activated.IFeatureStateChangeListener) (__hx_this) ));
			}
		}
		
		
		public    global::evtedor.core.DataStorage storage;
		
		public    global::evtedor.core.DefStorage defs;
		
		public    global::evtedor.modules.player.CurrentLevelProvider levelProvider;
		
		public    global::evtedor.modules.activated.ActivatedFeaturesModule activatedFeaturesModule;
		
		public    global::evtedor.modules.TimeZoneModule timeZone;
		
		public    global::evtedor.modules.PlayerModule player;
		
		/// <summary>
		/// Reads and writes the self.dailyGiftData subtree; built once in the constructor and
		/// shared by every method that reads or changes pending gifts.
		/// </summary>
		public    global::evtedor.modules.activated.DailyGiftsStorageMediator giftData;
		
		/// <summary>
		/// Grants what each available DailyGift feature owes at the given time. For each gift it
		/// reads the def, gets a per-tier count array, and for every tier with a positive count
		/// adds that tier's level-resolved reward count times. Example: counts [0,2,1] add tier 1's
		/// reward twice and tier 2's once, and then time is recorded as the gift's last gain.
		/// </summary>
		public virtual   void updateDailyGift(double time) {
			unchecked {
				// Only features reported as available with type DailyGift are scanned; with none,
				// nothing is written.
				global::haxe.root.Array giftIds = this.activatedFeaturesModule.getAllAvailableFeatureWithType("DailyGift");
				int giftIndex = 0;
				while (giftIndex < giftIds.length) {
					#line 36 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					string giftId = global::haxe.lang.Runtime.toString(giftIds.__get(giftIndex));
					++giftIndex;
					#line 38 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					// The def path is activatedFeatures.features.<giftId>; a missing def aborts
					// the whole pass, including gifts later in the list, while gifts already
					// processed keep their writes.
					object tiersDef = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", giftId}));
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					if (tiersDef == null) {
						#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:37: characters 16-70)" +
						"");
					}
					
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					object giftDef = CastTools.to_DailyGiftDef(tiersDef);
					#line 39 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					// The accumulative flag picks between counting every owed day from activation
					// history and at most one gift for the current tier.
					int[] giftsByTiers = this.evaluateGiftsNumber(giftId, global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(giftDef, "accumulative", 903694933, true)), time);
					bool gotGifts = false;
					int tierIndex = 0;
					int tierCount = giftsByTiers.Length;
					while (tierIndex < tierCount) {
						int tier = tierIndex++;
						#line 42 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						int giftCount = giftsByTiers[tier];
						#line 42 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						// Zero-count tiers are skipped, so their rewards are never resolved;
						// getActualReward would throw for a tier with no matching level.
						if (giftCount <= 0) {
							#line 43 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							continue;
						}
						
						#line 45 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						// Both count methods size their arrays from this same tiers array, so the
						// tier index is always a valid position in it.
						object tierDef = this.getActualReward(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(giftDef, "tiers", 271563025, true)) ).__get(tier));
						// The accumulative flag is passed on so the mediator decides whether
						// existing pending amounts are added to or kept.
						this.giftData.addGifts(giftId, tierDef, giftCount, global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(giftDef, "accumulative", 903694933, true)));
						gotGifts = true;
					}
					
					#line 50 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					// The gain is recorded only when something was added; stamping time on an
					// empty pass would move lastGiftTime forward, making todayGiftGained true for
					// the day and making the history count skip that day.
					if (gotGifts) {
						this.giftData.recordGiftGain(giftId, time);
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Callback from ActivatedFeaturesModule; every feature change reruns the full grant pass
		/// for that time.
		/// </summary>
		public virtual   void onFeaturesChanged(double time) {
			unchecked {
				#line 55 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				this.updateDailyGift(time);
			}
		}
		
		
		/// <summary>
		/// True whenever a giftStorage object exists, even one holding no entries; the delete in
		/// collectReward is what turns it false.
		/// </summary>
		public virtual   bool giftAvailable() {
			unchecked {
				#line 60 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return !(this.giftData.isEmpty());
			}
		}
		
		
		/// <summary>
		/// Reads pending rewards without clearing them, unlike collectReward; when nothing is
		/// stored, getPendingReward supplies a new empty object.
		/// </summary>
		public virtual   object getDailyGiftContents() {
			unchecked {
				#line 65 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return global::evtedor.core.CopyObject.copyObjectDynamic(this.giftData.getPendingReward());
			}
		}
		
		
		/// <summary>
		/// Maps each available gift id to the reward of its current tier at the given time,
		/// resolved for the player's level. Throws like updateDailyGift when a def is missing or no
		/// level key fits.
		/// </summary>
		public virtual   object getAllAvailableDailyGifts(double time) {
			unchecked {
				#line 69 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				#line 70 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				global::haxe.root.Array giftIds = this.activatedFeaturesModule.getAllAvailableFeatureWithType("DailyGift");
				int giftIndex = 0;
				while (giftIndex < giftIds.length) {
					#line 70 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					string giftId = global::haxe.lang.Runtime.toString(giftIds.__get(giftIndex));
					++giftIndex;
					#line 71 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					// The tier index comes from the feature module and is used directly as an
					// index into the def's tiers array.
					int tier = this.activatedFeaturesModule.getFeatureTierLevel(giftId, time);
					#line 72 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					object tiersDef = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", giftId}));
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					if (tiersDef == null) {
						#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:37: characters 16-70)" +
						"");
					}
					
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					object giftDef = CastTools.to_DailyGiftDef(tiersDef);
					#line 73 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					object tierDef = this.getActualReward(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(giftDef, "tiers", 271563025, true)) ).__get(tier));
					#line 74 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					// The result is keyed by gift id, so a repeated id would overwrite the earlier
					// entry.
					global::haxe.root.Reflect.setField(result, giftId, tierDef);
				}
				
				#line 76 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return result;
			}
		}
		
		
		/// <summary>
		/// Like getAllAvailableDailyGifts, but it always takes the last entry of each def's tiers
		/// array, ignoring the feature's current tier and needing no time.
		/// </summary>
		public virtual   object getHighestTierDailyGifts() {
			unchecked {
				#line 79 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				#line 80 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				global::haxe.root.Array giftIds = this.activatedFeaturesModule.getAllAvailableFeatureWithType("DailyGift");
				int giftIndex = 0;
				while (giftIndex < giftIds.length) {
					#line 80 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					string giftId = global::haxe.lang.Runtime.toString(giftIds.__get(giftIndex));
					++giftIndex;
					#line 82 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					object tiersDef = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", giftId}));
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					if (tiersDef == null) {
						#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:37: characters 16-70)" +
						"");
					}
					
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					object giftDef = CastTools.to_DailyGiftDef(tiersDef);
					#line 83 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					// Resolving the last tier still goes through the level lookup, so it can throw
					// the same way as the current-tier methods.
					global::haxe.root.Reflect.setField(result, giftId, this.getActualReward(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(giftDef, "tiers", 271563025, true)) ).__get(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(giftDef, "tiers", 271563025, true)) ).length - 1)));
				}
				
				#line 85 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return result;
			}
		}
		
		
		/// <summary>
		/// Only checks whether any DailyGift feature is available; it says nothing about pending
		/// rewards, which giftAvailable reports.
		/// </summary>
		public virtual   bool hasAvailableDailyGifts() {
			unchecked {
				#line 88 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return this.activatedFeaturesModule.getAllAvailableFeatureWithType("DailyGift").length > 0;
			}
		}
		
		
		/// <summary>
		/// Uses getAllActiveFeaturesWithType, while the other methods here use
		/// getAllAvailableFeatureWithType.
		/// </summary>
		public virtual   global::haxe.root.Array getAllActivatedGiftIds(double time) {
			unchecked {
				#line 91 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return this.activatedFeaturesModule.getAllActiveFeaturesWithType("DailyGift", time);
			}
		}
		
		
		/// <summary>
		/// Picks a reward from tierDef.rewardByLevel, whose keys are level numbers as strings.
		/// Every key whose parsed level is at most the current level overwrites reward, so the last
		/// such key in orderedKeys order wins. Example: keys 1, 5, 10 in that order at level 7: 1
		/// and then 5 match, 10 does not, so the reward under 5 is returned. Throws if no key is at
		/// or below the level.
		/// </summary>
		public virtual   object getActualReward(object tierDef) {
			unchecked {
				#line 93 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object reward = default(object);
				#line 94 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				int currentLevel = ((int) (this.levelProvider.getCurrentLevel()) );
				#line 95 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				int keyIndex = 0;
				global::haxe.root.Array levelKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(tierDef, "rewardByLevel", 710315134, true));
				while (keyIndex < levelKeys.length) {
					string levelStr = global::haxe.lang.Runtime.toString(levelKeys.__get(keyIndex));
					++keyIndex;
					#line 96 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					if (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(levelStr)) <= currentLevel) {
						#line 97 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						reward = global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(tierDef, "rewardByLevel", 710315134, true), levelStr);
					}
					
				}
				
				#line 100 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (reward == null) {
					#line 100 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Unable to choose daily gift reward");
				}
				
				#line 101 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return reward;
			}
		}
		
		
		/// <summary>
		/// Non-accumulative gifts give at most one gift per call; accumulative ones count every
		/// owed day from the activation history since the last gain.
		/// </summary>
		public virtual   int[] evaluateGiftsNumber(string giftId, bool accumulative, double time) {
			unchecked {
				#line 103 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (accumulative) {
					#line 104 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					return this.getGiftCountByHistory(giftId, time);
				}
				
				#line 105 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return this.getGiftCount(giftId, time);
			}
		}
		
		
		/// <summary>
		/// Returns the instant at which the local day containing time began. Adding tzOffset shifts
		/// into local time, subtracting the remainder modulo 86400000 drops to the day start,
		/// subtracting tzOffset shifts back, and Floor(x + 0.5) rounds to a whole number. Example:
		/// tzOffset 3600000, time 90000000: 93600000 minus 7200000 is 86400000, minus 3600000 gives
		/// 82800000.
		/// </summary>
		public virtual   double getCurrentGiftTime(double time) {
			unchecked {
				#line 108 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object tzOffsetValue = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "tzOffset", 1357535673, true) : null );
				double tzOffset = 0.0;
				#line 109 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// A missing self object or tzOffset throws rather than falling back to 0; the 0.0
				// above is overwritten on every path that returns.
				if (tzOffsetValue == null) {
					#line 109 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:133: characters 28" +
					"-61)");
				}
				
				#line 109 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				tzOffset = global::haxe.lang.Runtime.toDouble(tzOffsetValue);
				double localTime = ( ( ( time + tzOffset ) - ( ( time + tzOffset ) % 86400000.0 ) ) - tzOffset );
				double gmtTime = System.Math.Floor(( localTime + 0.5 ));
				#line 112 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return gmtTime;
			}
		}
		
		
		/// <summary>
		/// Same day-start computation as getCurrentGiftTime plus one day, so with the example there
		/// it returns 169200000.
		/// </summary>
		public virtual   double getNextGiftTime(double time) {
			unchecked {
				#line 136 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object tzOffsetValue = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "tzOffset", 1357535673, true) : null );
				double tzOffset = 0.0;
				#line 137 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (tzOffsetValue == null) {
					#line 137 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:138: characters 28" +
					"-61)");
				}
				
				#line 137 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				tzOffset = global::haxe.lang.Runtime.toDouble(tzOffsetValue);
				double localTime = ( ( ( time + tzOffset ) - ( ( time + tzOffset ) % 86400000.0 ) ) - tzOffset );
				double gmtTime = System.Math.Floor(( localTime + 0.5 ));
				#line 140 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return gmtTime + 86400000.0;
			}
		}
		
		
		/// <summary>
		/// True when the last recorded gain is strictly after the start of the current local day.
		/// With day start 82800000, a gain stamped at 90000000 counts as today, one stamped exactly
		/// at 82800000 does not, and a never-gained gift reads 0.0 and does not count for any day
		/// start at or after 0.
		/// </summary>
		public virtual   bool todayGiftGained(string giftId, double time) {
			unchecked {
				#line 143 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double lastGiftTime = this.giftData.getGiftLastAddTime(giftId);
				#line 144 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double gtime = ((double) (this.getCurrentGiftTime(time)) );
				#line 146 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return gtime < lastGiftTime;
			}
		}
		
		
		/// <summary>
		/// Counts for non-accumulative gifts: an array of zeros sized to the def's tiers, with a
		/// single 1 at the current tier when the feature is active and no gain was recorded today.
		/// Example: three tiers, active, current tier 2 and nothing gained today give [0,0,1].
		/// </summary>
		public virtual   int[] getGiftCount(string giftId, double time) {
			unchecked {
				#line 149 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object tiersDef = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", giftId}));
				#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (tiersDef == null) {
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:37: characters 16-70)" +
					"");
				}
				
				#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object giftDef = CastTools.to_DailyGiftDef(tiersDef);
				#line 150 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				int tierCount = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(giftDef, "tiers", 271563025, true)) ).length;
				#line 151 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				int[] counts = new int[tierCount];
				{
					int i = 0;
					int length = counts.Length;
					while (i < length) {
						#line 152 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						counts[i++] = 0;
					}
					
				}
				
				#line 154 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// Returning zeros on either check keeps a gift from being granted while the
				// feature is inactive or a second time on the same local day.
				if (( ! (this.activatedFeaturesModule.isFeatureActive(giftId, time)) ) || this.todayGiftGained(giftId, time)) {
					#line 155 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					return counts;
				}
				
				#line 157 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// The tier level must lie within 0 to tierCount - 1, or the array write throws.
				counts[this.activatedFeaturesModule.getFeatureTierLevel(giftId, time)] = 1;
				#line 158 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return counts;
			}
		}
		
		
		/// <summary>
		/// Counts owed gifts per tier from the feature's activation history, read in order. An
		/// active entry opens a period, and a later active entry replaces one already open; an
		/// inactive entry closes it. Each closed period ending after lastGiftTime adds its gift
		/// days to the opening entry's tier. lastGiftTime then moves to the close time, so the next
		/// period counts only from the following day. A period still open at the end is counted up
		/// to time.
		/// </summary>
		public virtual   int[] getGiftCountByHistory(string giftId, double time) {
			unchecked {
				#line 161 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double lastGiftTime = this.giftData.getGiftLastAddTime(giftId);
				#line 165 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// History entries are read for their active, time and tier fields below.
				global::haxe.root.Array activationHistory = this.activatedFeaturesModule.getFeatureActivationHistory(giftId);
				#line 168 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object tzOffsetValue = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "tzOffset", 1357535673, true) : null );
				double tzOffset = 0.0;
				#line 169 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (tzOffsetValue == null) {
					#line 169 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:172: characters 28" +
					"-61)");
				}
				
				#line 169 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				tzOffset = global::haxe.lang.Runtime.toDouble(tzOffsetValue);
				object tiersDef = this.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", giftId}));
				#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (tiersDef == null) {
					#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/activated/DailyGiftsModule.hx:37: characters 16-70)" +
					"");
				}
				
				#line 37 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object giftDef = CastTools.to_DailyGiftDef(tiersDef);
				#line 173 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				int tierCount = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(giftDef, "tiers", 271563025, true)) ).length;
				#line 174 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				int[] counts = new int[tierCount];
				{
					int i = 0;
					int length = counts.Length;
					while (i < length) {
						#line 175 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						counts[i++] = 0;
					}
					
				}
				
				#line 177 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object lastHistory = default(object);
				{
					int historyIndex = 0;
					while (historyIndex < activationHistory.length) {
						#line 177 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						object history = activationHistory.__get(historyIndex);
						#line 177 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						++historyIndex;
						#line 178 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(history, "active", 373703110, true))) {
							#line 179 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							lastHistory = history;
						}
						else {
							#line 181 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							// An inactive entry with no open period has nothing to close and is
							// ignored.
							if (lastHistory == null) {
								#line 182 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								continue;
							}
							
							#line 185 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							// Periods that ended at or before the last gain were already paid and
							// add nothing; the open period is still cleared below.
							if (( global::haxe.lang.Runtime.getField_f(history, "time", 1291635725, true) > lastGiftTime )) {
								#line 187 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								double periodEnd = ((double) (global::haxe.lang.Runtime.getField_f(history, "time", 1291635725, true)) );
								#line 188 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								// Example with tzOffset 0: a period opened at 50000000 and closed
								// at 400000000, with time 300000000 and lastGiftTime 100000000, is
								// clipped to 172800000..300000000 and yields 2 days for the
								// opening entry's tier.
								int count = ((int) (this.calculateDaysWithGifts(((double) (global::haxe.lang.Runtime.getField_f(lastHistory, "time", 1291635725, true)) ), ((double) (periodEnd) ), ((double) (time) ), ((double) (lastGiftTime) ), ((double) (tzOffset) ))) );
								#line 189 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								int tier = ((int) (global::haxe.lang.Runtime.getField_f(lastHistory, "tier", 1291633954, true)) );
								#line 190 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								// The tier stored in the opening entry must be a valid index into
								// counts, which is sized from the def's tiers.
								counts[tier] = counts[tier] + count;
								#line 191 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								lastGiftTime = periodEnd;
							}
							
							#line 193 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							lastHistory = default(object);
						}
						
					}
				}
				
				#line 195 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// A period with no closing entry is still running, so it is counted up to the
				// current time.
				if (lastHistory != null) {
					#line 197 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					double periodEnd1 = ((double) (time) );
					#line 198 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					int count1 = ((int) (this.calculateDaysWithGifts(((double) (global::haxe.lang.Runtime.getField_f(lastHistory, "time", 1291635725, true)) ), ((double) (periodEnd1) ), ((double) (time) ), ((double) (lastGiftTime) ), ((double) (tzOffset) ))) );
					#line 199 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					int tier1 = ((int) (global::haxe.lang.Runtime.getField_f(lastHistory, "tier", 1291633954, true)) );
					#line 200 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					counts[tier1] = counts[tier1] + count1;
				}
				
				#line 202 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return counts;
			}
		}
		
		
		/// <summary>
		/// Number of local days in a period that are owed a gift. The start moves to the later of
		/// the period start and the day after the last gain's day; the end moves to the earlier of
		/// the period end and now. Example with offset 0 and lastGiftTime 100000000: its day starts
		/// at 86400000, so lastGt is 172800000 and the gain's own day is never counted again.
		/// </summary>
		public virtual   int calculateDaysWithGifts(double periodStartTime, double periodEndTime, double currentTime, double lastGiftTime, double userTzOffset) {
			unchecked {
				#line 205 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// lgt is the local day start of the last gain; one day is added next to reach the
				// first day still owed. A never-gained gift reads 0.0 here, so with offset 0
				// counting starts at 86400000.
				double lgt = ( ( ( lastGiftTime + userTzOffset ) - ( ( lastGiftTime + userTzOffset ) % 86400000.0 ) ) - userTzOffset );
				#line 206 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double lastGt = System.Math.Floor(( lgt + 0.5 )) + 86400000.0;
				#line 207 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double periodStart = ( ( periodStartTime > lastGt ) ? periodStartTime : lastGt );
				#line 208 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double periodEnd = ( ( periodEndTime < currentTime ) ? periodEndTime : currentTime );
				#line 209 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return this.getDaysBetween(periodStart, periodEnd, userTzOffset);
			}
		}
		
		
		/// <summary>
		/// Counts the local calendar days touched by time1..time2, both ends included. Each time is
		/// floored to its local day start, and the gap in days plus one is returned; a reversed
		/// range gives 0. Example, offset 0: 172800000 and 300000000 floor to 172800000 and
		/// 259200000, so (259200000 + 86400000 - 172800000) / 86400000 = 2. Two times on the same
		/// day give 1.
		/// </summary>
		public virtual   int getDaysBetween(double time1, double time2, double tzOffset) {
			unchecked {
				#line 212 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (time1 > time2) {
					#line 213 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					return 0;
				}
				
				#line 216 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double time1_n = System.Math.Floor(( ( ( ( time1 + tzOffset ) - ( ( time1 + tzOffset ) % 86400000.0 ) ) - tzOffset ) + 0.5 ));
				#line 218 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				double time2_n = System.Math.Floor(( ( ( ( time2 + tzOffset ) - ( ( time2 + tzOffset ) % 86400000.0 ) ) - tzOffset ) + 0.5 ));
				#line 220 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return ((int) (( ( time2_n + 86400000.0 ) - time1_n ) / 86400000.0) );
			}
		}
		
		
		/// <summary>
		/// Hands every pending entry to the player and clears the pending store. Keys of the
		/// pending object are gift ids. Each gift's stored chests and resources object goes to
		/// recieveRewards with one shared notification object, the VIPreward reason, false and
		/// time, and every returned item is appended to one flat array.
		/// </summary>
		public virtual   global::haxe.root.Array collectReward(double time) {
			unchecked {
				#line 222 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// With nothing pending this is a new empty object, so the loop runs zero times,
				// the delete still runs and an empty array is returned.
				object reward = this.giftData.getPendingReward();
				#line 224 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// One notification object with a single true field is built once and reused for
				// every entry.
				object notificationData = new global::haxe.lang.DynamicObject(new int[]{571062572}, new object[]{true}, new int[]{}, new double[]{});
				#line 225 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				ResourceChangeReason reason = ResourceChangeReason.VIPreward;
				#line 227 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
				#line 228 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				{
					int keyIndex = 0;
					#line 228 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(reward);
					while (keyIndex < keys.length) {
						#line 228 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						string key = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
						++keyIndex;
						#line 230 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						global::haxe.root.Array rewards = this.player.recieveRewards(global::haxe.root.Reflect.@field(reward, key), notificationData, reason, false, time);
						{
							int rewardIndex = 0;
							while (rewardIndex < rewards.length) {
								result.push(rewards.__get(rewardIndex));
								++rewardIndex;
							}
							
						}
						
					}
					
				}
				
				#line 232 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				// giftStorage is deleted only after every entry has been passed on, so an
				// exception from recieveRewards leaves the pending data stored. After the delete
				// isEmpty reports true, and lastGiftTime is left intact so the next grant pass
				// still starts from it.
				this.giftData.flushStorage();
				#line 233 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return result;
			}
		}
		
		
		/// <summary>
		/// Reflective setter: the hash argument selects which of the seven fields to assign,
		/// casting the value to that field's type; other hashes go to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1371028026:
					{
						this.giftData = ((global::evtedor.modules.activated.DailyGiftsStorageMediator) (@value) );
						return @value;
					}
					
					
					case 934865761:
					{
						this.player = ((global::evtedor.modules.PlayerModule) (@value) );
						return @value;
					}
					
					
					case 1901733081:
					{
						this.timeZone = ((global::evtedor.modules.TimeZoneModule) (@value) );
						return @value;
					}
					
					
					case 2110091962:
					{
						this.activatedFeaturesModule = ((global::evtedor.modules.activated.ActivatedFeaturesModule) (@value) );
						return @value;
					}
					
					
					case 476440277:
					{
						this.levelProvider = ((global::evtedor.modules.player.CurrentLevelProvider) (@value) );
						return @value;
					}
					
					
					case 1114002190:
					{
						this.defs = ((global::evtedor.core.DefStorage) (@value) );
						return @value;
					}
					
					
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (@value) );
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
		/// Reflective getter: method hashes return a Closure bound to this instance, field hashes
		/// return the field's value, and anything else is passed to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1742327993:
					{
						return new global::haxe.lang.Closure(this, "collectReward", 1742327993);
					}
					
					
					case 1417691899:
					{
						return new global::haxe.lang.Closure(this, "getDaysBetween", 1417691899);
					}
					
					
					case 1206199232:
					{
						return new global::haxe.lang.Closure(this, "calculateDaysWithGifts", 1206199232);
					}
					
					
					case 919839668:
					{
						return new global::haxe.lang.Closure(this, "getGiftCountByHistory", 919839668);
					}
					
					
					case 883723081:
					{
						return new global::haxe.lang.Closure(this, "getGiftCount", 883723081);
					}
					
					
					case 2071231951:
					{
						return new global::haxe.lang.Closure(this, "todayGiftGained", 2071231951);
					}
					
					
					case 691728870:
					{
						return new global::haxe.lang.Closure(this, "getNextGiftTime", 691728870);
					}
					
					
					case 1667828096:
					{
						return new global::haxe.lang.Closure(this, "getCurrentGiftTime", 1667828096);
					}
					
					
					case 483558867:
					{
						return new global::haxe.lang.Closure(this, "evaluateGiftsNumber", 483558867);
					}
					
					
					case 1667468883:
					{
						return new global::haxe.lang.Closure(this, "getActualReward", 1667468883);
					}
					
					
					case 654108962:
					{
						return new global::haxe.lang.Closure(this, "getAllActivatedGiftIds", 654108962);
					}
					
					
					case 349756377:
					{
						return new global::haxe.lang.Closure(this, "hasAvailableDailyGifts", 349756377);
					}
					
					
					case 1307426938:
					{
						return new global::haxe.lang.Closure(this, "getHighestTierDailyGifts", 1307426938);
					}
					
					
					case 796430248:
					{
						return new global::haxe.lang.Closure(this, "getAllAvailableDailyGifts", 796430248);
					}
					
					
					case 1333286189:
					{
						return new global::haxe.lang.Closure(this, "getDailyGiftContents", 1333286189);
					}
					
					
					case 464108473:
					{
						return new global::haxe.lang.Closure(this, "giftAvailable", 464108473);
					}
					
					
					case 773617432:
					{
						return new global::haxe.lang.Closure(this, "onFeaturesChanged", 773617432);
					}
					
					
					case 2038963488:
					{
						return new global::haxe.lang.Closure(this, "updateDailyGift", 2038963488);
					}
					
					
					case 1371028026:
					{
						return this.giftData;
					}
					
					
					case 934865761:
					{
						return this.player;
					}
					
					
					case 1901733081:
					{
						return this.timeZone;
					}
					
					
					case 2110091962:
					{
						return this.activatedFeaturesModule;
					}
					
					
					case 476440277:
					{
						return this.levelProvider;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Reflective call: converts the dynargs entries with the Runtime helpers to each method's
		/// parameter types. Methods with a result return it directly; the two void methods break
		/// and reach the null return at the end.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1742327993:
					{
						return this.collectReward(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 1417691899:
					{
						return this.getDaysBetween(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
					}
					
					
					case 1206199232:
					{
						return this.calculateDaysWithGifts(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toDouble(dynargs[4]));
					}
					
					
					case 919839668:
					{
						return this.getGiftCountByHistory(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 883723081:
					{
						return this.getGiftCount(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 2071231951:
					{
						return this.todayGiftGained(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 691728870:
					{
						return this.getNextGiftTime(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 1667828096:
					{
						return this.getCurrentGiftTime(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 483558867:
					{
						return this.evaluateGiftsNumber(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toBool(dynargs[1]), global::haxe.lang.Runtime.toDouble(dynargs[2]));
					}
					
					
					case 1667468883:
					{
						return this.getActualReward(dynargs[0]);
					}
					
					
					case 654108962:
					{
						return this.getAllActivatedGiftIds(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 349756377:
					{
						return this.hasAvailableDailyGifts();
					}
					
					
					case 1307426938:
					{
						return this.getHighestTierDailyGifts();
					}
					
					
					case 796430248:
					{
						return this.getAllAvailableDailyGifts(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 1333286189:
					{
						return this.getDailyGiftContents();
					}
					
					
					case 464108473:
					{
						return this.giftAvailable();
					}
					
					
					case 773617432:
					{
						this.onFeaturesChanged(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					case 2038963488:
					{
						this.updateDailyGift(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds the seven field names ahead of whatever the base class appends.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("giftData");
				baseArr.push("player");
				baseArr.push("timeZone");
				baseArr.push("activatedFeaturesModule");
				baseArr.push("levelProvider");
				baseArr.push("defs");
				baseArr.push("storage");
				{
					#line 7 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
	}
}


namespace evtedor.modules.activated{
	/// <summary>
	/// Reads walk self.dailyGiftData with a null check at each step and treat any missing level as
	/// absent; writes go through storage._set or _delete with a full path starting at self.
	/// </summary>
	public class DailyGiftsStorageMediator : global::haxe.lang.HxObject {
		/// <summary>
		/// Leaves storage and levelProvider null.
		/// </summary>
		public    DailyGiftsStorageMediator(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public    DailyGiftsStorageMediator(global::evtedor.core.DataStorage storage, global::evtedor.modules.player.CurrentLevelProvider levelProvider) {
			unchecked {
				global::evtedor.modules.activated.DailyGiftsStorageMediator.__hx_ctor_evtedor_modules_activated_DailyGiftsStorageMediator(this, storage, levelProvider);
			}
		}
		
		
		protected static   void __hx_ctor_evtedor_modules_activated_DailyGiftsStorageMediator(global::evtedor.modules.activated.DailyGiftsStorageMediator __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.modules.player.CurrentLevelProvider levelProvider) {
			unchecked {
				__hx_this.storage = storage;
				__hx_this.levelProvider = levelProvider;
			}
		}
		
		
		public    global::evtedor.core.DataStorage storage;
		
		public    global::evtedor.modules.player.CurrentLevelProvider levelProvider;
		
		/// <summary>
		/// Last gain time for a gift from self.dailyGiftData.lastGiftTime.&lt;id&gt;; a missing
		/// step anywhere on the path yields 0.0.
		/// </summary>
		public virtual    double getGiftLastAddTime(string dailyGiftId) {
			unchecked {
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object giftDataObject = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "dailyGiftData", 48412467, true) : null );
				object lastGiftTimes = ( ( giftDataObject != null ) ? global::haxe.lang.Runtime.getField(giftDataObject, "lastGiftTime", 1038335123, true) : null );
				object lastGiftTime = ( ( lastGiftTimes != null ) ? global::haxe.root.Reflect.@field(lastGiftTimes, dailyGiftId) : null );
				if (lastGiftTime != null) {
					#line 24 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					return global::haxe.lang.Runtime.toDouble(lastGiftTime);
				}
				
				#line 25 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return 0.0;
			}
		}
		
		
		/// <summary>
		/// Returns the stored giftStorage object when present, otherwise a new empty object that is
		/// not written to storage.
		/// </summary>
		public virtual   object getPendingReward() {
			unchecked {
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object giftDataObject = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "dailyGiftData", 48412467, true) : null );
				object giftStorage = ( ( giftDataObject != null ) ? global::haxe.lang.Runtime.getField(giftDataObject, "giftStorage", 1091429675, true) : null );
				object pending = ( ( giftStorage != null ) ? ((object) (giftStorage) ) : ((object) (null) ) );
				#line 29 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (pending == null) {
					#line 29 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					pending = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				}
				
				#line 28 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				return pending;
			}
		}
		
		
		/// <summary>
		/// Deletes only giftStorage; dailyGiftData and its lastGiftTime stay, so the gain history
		/// survives a collect.
		/// </summary>
		public virtual   void flushStorage() {
			unchecked {
				#line 33 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "dailyGiftData", "giftStorage"}));
			}
		}
		
		
		/// <summary>
		/// Overwrites the gift's last gain time with time; later history counts start from the day
		/// after this one.
		/// </summary>
		public virtual   void recordGiftGain(string defId, double time) {
			unchecked {
				#line 36 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyGiftData", "lastGiftTime", defId}), ((object) (time) ));
			}
		}
		
		
		/// <summary>
		/// Adds count copies of one reward to the gift's pending entry, keeping chests and
		/// resources as per-type totals under giftStorage.&lt;giftId&gt;. Both assure calls run
		/// first so the containers along the write paths exist.
		/// </summary>
		public virtual   void addGifts(string giftId, object reward, int count, bool accumulative) {
			unchecked {
				#line 39 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				this.assureGiftData();
				this.assureGiftStorage(giftId);
				#line 39 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object chestsToAdd = global::haxe.lang.Runtime.getField(reward, "chests", 974865042, true);
				#line 41 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (chestsToAdd != null) {
					#line 41 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					{
						int keyIndex = 0;
						#line 42 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						global::haxe.root.Array chestTypes = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chestsToAdd);
						while (keyIndex < chestTypes.length) {
							#line 42 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							string chestType = global::haxe.lang.Runtime.toString(chestTypes.__get(keyIndex));
							#line 42 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							++keyIndex;
							
							// The stored total is read again from storage for each type, so
							// earlier writes in the same call are seen.
							object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
							object giftDataObject = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "dailyGiftData", 48412467, true) : null );
							object giftStorage = ( ( giftDataObject != null ) ? global::haxe.lang.Runtime.getField(giftDataObject, "giftStorage", 1091429675, true) : null );
							object giftEntry = ( ( giftStorage != null ) ? global::haxe.root.Reflect.@field(giftStorage, giftId) : null );
							object storedChests = ( ( giftEntry != null ) ? global::haxe.lang.Runtime.getField(giftEntry, "chests", 974865042, true) : null );
							object storedCount = ( ( storedChests != null ) ? global::haxe.root.Reflect.@field(storedChests, chestType) : null );
							int currentCount = ( ( storedCount != null ) ? global::haxe.lang.Runtime.toInt(storedCount) : 0 );
							#line 45 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							// For a non-accumulative gift a type that is already pending is left
							// as it is, so uncollected daily gifts do not stack; a type that is
							// absent or at 0 is filled. Example: 2 pending gold and a reward of 2
							// gold with count 1 stays 2 when non-accumulative and becomes 4 when
							// accumulative.
							if (( ! (accumulative) ) && ( currentCount > 0 )) {
								#line 46 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								continue;
							}
							
							#line 48 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							// Example: a reward holding 3 of a chest type with count 4 adds 12 to
							// the stored total.
							currentCount += count * global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(chestsToAdd, chestType));
							this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyGiftData", "giftStorage", giftId, "chests", chestType}), ((object) (currentCount) ));
						}
						
					}
					
				}
				
				#line 51 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (global::haxe.lang.Runtime.getField(reward, "heroAbilities", 2106764590, true) != null) {
					#line 52 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Not implemented");
				}
				
				#line 54 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (global::haxe.lang.Runtime.getField(reward, "consumables", 1021241968, true) != null) {
					#line 55 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Not implemented");
				}
				
				#line 57 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object resourcesToAdd = global::haxe.lang.Runtime.getField(reward, "resources", 967890917, true);
				#line 58 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (resourcesToAdd != null) {
					#line 58 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					{
						int keyIndex = 0;
						#line 59 "src/evtedor/modules/activated/DailyGiftsModule.hx"
						global::haxe.root.Array resourceTypes = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(resourcesToAdd);
						while (keyIndex < resourceTypes.length) {
							#line 59 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							string resourceNameType = global::haxe.lang.Runtime.toString(resourceTypes.__get(keyIndex));
							#line 59 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							++keyIndex;
							
							object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
							object giftDataObject = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "dailyGiftData", 48412467, true) : null );
							object giftStorage = ( ( giftDataObject != null ) ? global::haxe.lang.Runtime.getField(giftDataObject, "giftStorage", 1091429675, true) : null );
							object giftEntry = ( ( giftStorage != null ) ? global::haxe.root.Reflect.@field(giftStorage, giftId) : null );
							object storedResources = ( ( giftEntry != null ) ? global::haxe.lang.Runtime.getField(giftEntry, "resources", 967890917, true) : null );
							object storedCount = ( ( storedResources != null ) ? global::haxe.root.Reflect.@field(storedResources, resourceNameType) : null );
							int currentCount = ( ( storedCount != null ) ? global::haxe.lang.Runtime.toInt(storedCount) : 0 );
							#line 61 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							// Same non-accumulative rule as for chests: a resource type already
							// pending is kept, not added to.
							if (( ! (accumulative) ) && ( currentCount > 0 )) {
								#line 62 "src/evtedor/modules/activated/DailyGiftsModule.hx"
								continue;
							}
							
							#line 64 "src/evtedor/modules/activated/DailyGiftsModule.hx"
							currentCount += global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(resourcesToAdd, resourceNameType)) * count;
							this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyGiftData", "giftStorage", giftId, "resources", resourceNameType}), ((object) (currentCount) ));
						}
						
					}
					
				}
				
				#line 68 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (global::haxe.lang.Runtime.getField(reward, "heroes", 138740456, true) != null) {
					#line 69 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Not implemented");
				}
				
				#line 71 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				if (global::haxe.lang.Runtime.getField(reward, "heroParts", 2041093830, true) != null) {
					#line 72 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					throw global::haxe.lang.HaxeException.wrap("Not implemented");
				}
				
			}
		}
		
		
		/// <summary>
		/// Creates dailyGiftData with empty lastGiftTime and giftStorage objects only when
		/// dailyGiftData is missing. After flushStorage, dailyGiftData exists without giftStorage,
		/// so this returns early and giftStorage is reached again through the deeper path that
		/// assureGiftStorage writes.
		/// </summary>
		public virtual   void assureGiftData() {
			unchecked {
				#line 76 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object giftDataObject = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "dailyGiftData", 48412467, true) : null );
				if (giftDataObject != null) {
					#line 78 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					return;
				}
				
				#line 79 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object data = default(object);
				#line 80 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object lastGiftTimeObject = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				#line 81 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object giftStorageObject = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				#line 82 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				data = new global::haxe.lang.DynamicObject(new int[]{1038335123, 1091429675}, new object[]{lastGiftTimeObject, giftStorageObject}, new int[]{}, new double[]{});
				#line 84 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyGiftData"}), data);
			}
		}
		
		
		/// <summary>
		/// Writes an empty object at giftStorage.&lt;giftId&gt; only when that entry is missing, so
		/// an existing pending entry is kept and added to rather than replaced.
		/// </summary>
		public virtual   void assureGiftStorage(string giftId) {
			unchecked {
				#line 87 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object giftDataObject = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "dailyGiftData", 48412467, true) : null );
				object giftStorage = ( ( giftDataObject != null ) ? global::haxe.lang.Runtime.getField(giftDataObject, "giftStorage", 1091429675, true) : null );
				object giftEntry = ( ( giftStorage != null ) ? global::haxe.root.Reflect.@field(giftStorage, giftId) : null );
				if (giftEntry != null) {
					#line 90 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					return;
				}
				
				#line 98 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyGiftData", "giftStorage", giftId}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
		}
		
		
		/// <summary>
		/// Reports empty only when giftStorage is absent; an existing but empty object, as
		/// assureGiftData creates, counts as not empty.
		/// </summary>
		public virtual   bool isEmpty() {
			unchecked {
				#line 101 "src/evtedor/modules/activated/DailyGiftsModule.hx"
				object selfData = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				object giftDataObject = ( ( selfData != null ) ? global::haxe.lang.Runtime.getField(selfData, "dailyGiftData", 48412467, true) : null );
				object giftStorage = ( ( giftDataObject != null ) ? global::haxe.lang.Runtime.getField(giftDataObject, "giftStorage", 1091429675, true) : null );
				return giftStorage == null;
			}
		}
		
		
		/// <summary>
		/// Reflective setter for the mediator's two fields; other hashes go to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 476440277:
					{
						this.levelProvider = ((global::evtedor.modules.player.CurrentLevelProvider) (@value) );
						return @value;
					}
					
					
					case 1151917883:
					{
						this.storage = ((global::evtedor.core.DataStorage) (@value) );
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
		/// Method hashes return a Closure bound to this instance, the two field hashes return their
		/// values, and anything else is passed to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 207609411:
					{
						return new global::haxe.lang.Closure(this, "isEmpty", 207609411);
					}
					
					
					case 616794532:
					{
						return new global::haxe.lang.Closure(this, "assureGiftStorage", 616794532);
					}
					
					
					case 228327457:
					{
						return new global::haxe.lang.Closure(this, "assureGiftData", 228327457);
					}
					
					
					case 223877282:
					{
						return new global::haxe.lang.Closure(this, "addGifts", 223877282);
					}
					
					
					case 947159104:
					{
						return new global::haxe.lang.Closure(this, "recordGiftGain", 947159104);
					}
					
					
					case 51266775:
					{
						return new global::haxe.lang.Closure(this, "flushStorage", 51266775);
					}
					
					
					case 1862872240:
					{
						return new global::haxe.lang.Closure(this, "getPendingReward", 1862872240);
					}
					
					
					case 883040530:
					{
						return new global::haxe.lang.Closure(this, "getGiftLastAddTime", 883040530);
					}
					
					
					case 476440277:
					{
						return this.levelProvider;
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Same dispatch as the module's: methods with a result return it, and the void methods
		/// break to the null return at the end.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 207609411:
					{
						return this.isEmpty();
					}
					
					
					case 616794532:
					{
						this.assureGiftStorage(global::haxe.lang.Runtime.toString(dynargs[0]));
						break;
					}
					
					
					case 228327457:
					{
						this.assureGiftData();
						break;
					}
					
					
					case 223877282:
					{
						this.addGifts(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1], global::haxe.lang.Runtime.toInt(dynargs[2]), global::haxe.lang.Runtime.toBool(dynargs[3]));
						break;
					}
					
					
					case 947159104:
					{
						this.recordGiftGain(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
						break;
					}
					
					
					case 51266775:
					{
						this.flushStorage();
						break;
					}
					
					
					case 1862872240:
					{
						return this.getPendingReward();
					}
					
					
					case 883040530:
					{
						return this.getGiftLastAddTime(global::haxe.lang.Runtime.toString(dynargs[0]));
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
		}
		
		
		/// <summary>
		/// Adds the two field names ahead of whatever the base class appends.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			unchecked {
				baseArr.push("levelProvider");
				baseArr.push("storage");
				{
					#line 15 "src/evtedor/modules/activated/DailyGiftsModule.hx"
					base.__hx_getFields(baseArr);
				}
				
			}
		}
		
	}
}
