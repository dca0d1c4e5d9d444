/*
 * Decides whether a rewarded video ad may be shown and grants its reward once it has been watched.
 * It reads the player's saved state through storage and the ad definitions through defs.
 * startWatchAd checks the player conditions, the view-count cooldown and whether the reward can be
 * applied, then records the current ad id, its start time and an optional map item id under
 * self.rewardedVideoData. handleVideoRewardFinished later reads that record, runs the reward
 * method that matches the option's rewardType, increases the view count and deletes the current
 * id, so the two calls must alternate. Per-id view counts and spawn times, kept in the same
 * record, drive the wait time that adWaitTimeLeft reports.
 */
using haxe.lang;
using haxe.root;
using static haxe.root._DynamicObject;
using evtedor.core;
using evtedor.modules.heroes;
using evtedor.utils;

namespace evtedor.modules
{
	/// <summary>
	/// Holds no state of its own beyond references to the shared storages and modules; every
	/// decision is read from or written to those objects on each call.
	/// </summary>
	public class AdsModule : HxObject
	{
		/// <summary>
		/// Runtime-only constructor: it leaves every dependency field null, so an instance made
		/// this way needs __hx_setField or direct assignment before any other method is called.
		/// </summary>
		public AdsModule(EmptyObject empty)
		{
		}


		/// <summary>
		/// Normal constructor; the body only delegates to the static helper below, which stores all
		/// eight dependencies.
		/// </summary>
		public AdsModule(DataStorage storage, DefStorage defs, RandomModule random, PlayerModule player, UnitsModule units, HeroesModule heroes, PrizesModule prizes, StateMapStorage stateMapStorage)
		{
			AdsModule.__hx_ctor_rambo_modules_AdsModule(this, storage, defs, random, player, units, heroes, prizes, stateMapStorage);
		}


		/// <summary>
		/// Copies each dependency into its field in order; nothing is validated, so null arguments
		/// surface only later, when a method dereferences that field.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_AdsModule(AdsModule __hx_this, DataStorage storage, DefStorage defs, RandomModule random, PlayerModule player, UnitsModule units, HeroesModule heroes, PrizesModule prizes, StateMapStorage stateMapStorage)
		{
			__hx_this.storage = storage;
			__hx_this.defs = defs;
			__hx_this.random = random;
			__hx_this.player = player;
			__hx_this.units = units;
			__hx_this.heroes = heroes;
			__hx_this.prizes = prizes;
			__hx_this.stateMapStorage = stateMapStorage;
		}


		/// <summary>
		/// Walks the ads.adContentOptions list in defs and returns the first entry whose id,
		/// converted to string, equals the argument. If there are duplicate ids, the earliest entry
		/// wins. A missing id throws instead of returning null, so callers that pass an id from
		/// saved state fail loudly when the definitions no longer contain it.
		/// </summary>
		public virtual object getAdContentOptionById(string adContentOptionId)
		{
			// Assumes ads.adContentOptions exists in defs and is an array; the cast has no null
			// guard.
			Array adContentOptions = ((Array) (this.defs._get(new Array(new object[]{"ads", "adContentOptions"}))) );
			int index = 0;
			while (( index < adContentOptions.length )) 
			{
				object adContentOption = adContentOptions.__get(index);
				++index;
				// Comparison is on the string form of the id field, so the id stored in defs and
				// the argument must match exactly, case included.
				if (( Runtime.toString(Runtime.getField(adContentOption, "id", 23515, true)) == adContentOptionId )) 
				{
					return adContentOption;
				}
			}
			
			// Reached only after every entry has been checked without a match, including when the
			// list is empty.
			throw HaxeException.wrap("ad content not found");
		}


		/// <summary>
		/// Same linear search as getAdContentOptionById, but it matches on placementType and
		/// returns the first option for that placement. It is used by getTimespanOfAdSpeedup when
		/// the speedup table is absent.
		/// </summary>
		public virtual object getAdContentOptionByPlacement(string placement)
		{
			Array adContentOptions = ((Array) (this.defs._get(new Array(new object[]{"ads", "adContentOptions"}))) );
			int index = 0;
			while (( index < adContentOptions.length )) 
			{
				object adContentOption = adContentOptions.__get(index);
				++index;
				if (( Runtime.toString(Runtime.getField(adContentOption, "placementType", 1801199423, true)) == placement )) 
				{
					return adContentOption;
				}
			}
			
			// Thrown when no option carries the requested placementType.
			throw HaxeException.wrap("ad content not found");
		}


		/// <summary>
		/// Applies the gating rules from one ad option to the current player, in a fixed order:
		/// enabled flag, headquarters level, user level, session count, rich/poor permission,
		/// paying-user flag, then minimum money spent. The first failing rule logs a trace and
		/// returns false. Every threshold that is absent in the option defaults to 0 (or true for
		/// the flags), so an option with no rules at all passes.
		/// </summary>
		public virtual bool validateConditions(object adContentOption)
		{
			object enabled = Runtime.getField(adContentOption, "enabled", 2117141633, true);
			// A missing enabled field counts as enabled; only an explicit false blocks the option.
			if (( ! (( enabled != null ) ? Runtime.toBool(enabled) : true) )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "ad option not enabled", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"validateConditions", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{47})) ));
				return false;
			}
			
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object levels = ( ( self != null ) ? Runtime.getField(self, "levels", 609205871, true) : null );
			object headquarters = ( ( levels != null ) ? Reflect.field(levels, "headquarters") : null );
			// The stored headquarters level is treated as zero-based and shifted by one. With a
			// stored value of 2 the player counts as level 3, so an option with
			// minHeadquartersLevel 4 is rejected and one with 3 passes. A missing value becomes
			// level 1.
			int headquartersLevel = ( ( ( headquarters != null ) ? Runtime.toInt(headquarters) : 0 ) + 1 );
			object minHeadquartersLevel = Runtime.getField(adContentOption, "minHeadquartersLevel", 1931506219, true);
			if (( ( ( minHeadquartersLevel != null ) ? Runtime.toInt(minHeadquartersLevel) : 0 ) > headquartersLevel )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat("User headquaters level :", Runtime.toString(((object) (headquartersLevel) ))), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"validateConditions", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{52})) ));
				return false;
			}
			
			// The user level from PlayerModule is shifted by one in the same way. A current level
			// of 0 compares as 1 against minUserLevel.
			int userLevel = ( this.player.getCurrentLevel() + 1 );
			object minUserLevel = Runtime.getField(adContentOption, "minUserLevel", 935579463, true);
			if (( ( ( minUserLevel != null ) ? Runtime.toInt(minUserLevel) : 0 ) > userLevel )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat("user level:", Runtime.toString(((object) (userLevel) ))), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"validateConditions", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{57})) ));
				return false;
			}
			
			// The session count is read with the float accessor and then converted to int. With no
			// self object or no sessionNumber the player counts as session 0, so any positive
			// minSessionNumber rejects.
			object sessionNumber = ( ( self != null ) ? ((object) (Runtime.getField_f(self, "sessionNumber", 294139583, true)) ) : null );
			int userSession = ( ( sessionNumber != null ) ? Runtime.toInt(sessionNumber) : 0 );
			object minSessionNumber = Runtime.getField(adContentOption, "minSessionNumber", 1789419981, true);
			if (( ( ( minSessionNumber != null ) ? Runtime.toInt(minSessionNumber) : 0 ) > userSession )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat("user session:", Runtime.toString(((object) (userSession) ))), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"validateConditions", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{62})) ));
				return false;
			}
			
			// maxIapPurchased being non-null is the only signal of a paying player here and in
			// getSpawnTime. Its content is never inspected.
			string maxIapPurchased = ( ( self != null ) ? Runtime.toString(Runtime.getField(self, "maxIapPurchased", 1694498191, true)) : null );
			object permissions = Runtime.getField(adContentOption, "playerPermission", 183682000, true);
			if (( permissions != null )) 
			{
				// When playerPermission is present, a paying player needs rich to be true and a
				// non-paying player needs poor to be true. A missing rich or poor flag converts to
				// false and blocks that group.
				if (( ( ! (Runtime.toBool(Runtime.getField(permissions, "rich", 1269454364, true))) && ( maxIapPurchased != null ) ) || ( ! (Runtime.toBool(Runtime.getField(permissions, "poor", 1247576290, true))) && ( maxIapPurchased == null ) ) )) 
				{
					global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "no player permission", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"validateConditions", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{69})) ));
					return false;
				}
				
			}
			
			object enableForPayingUsers = Runtime.getField(adContentOption, "enableForPayingUsers", 1360553544, true);
			// Only blocks paying players, and only when enableForPayingUsers is explicitly false;
			// when the field is missing, paying players are allowed.
			if (( ! (( enableForPayingUsers != null ) ? Runtime.toBool(enableForPayingUsers) : true) && ( maxIapPurchased != null ) )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "is paying user true", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"validateConditions", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{73})) ));
				return false;
			}
			
			object moneySpentIapPurchased = ( ( self != null ) ? Runtime.getField(self, "moneySpentIapPurchased", 1884821241, true) : null );
			// Both amounts default to 0, so with no minMoneySpent the check always passes. With
			// minMoneySpent 500 and 300 spent it fails and logs both numbers.
			int moneySpent = ( ( moneySpentIapPurchased != null ) ? Runtime.toInt(moneySpentIapPurchased) : 0 );
			object minMoneySpentValue = Runtime.getField(adContentOption, "minMoneySpent", 1216916800, true);
			int minMoneySpent = ( ( minMoneySpentValue != null ) ? Runtime.toInt(minMoneySpentValue) : 0 );
			if (( minMoneySpent > moneySpent )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat(Runtime.concat(Runtime.concat("Not enough paying user. Spent ", Runtime.toString(((object) (moneySpent) ))), ". Need at least "), Runtime.toString(((object) (minMoneySpent) ))), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"validateConditions", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{80})) ));
				return false;
			}
			
			return true;
		}


		/// <summary>
		/// Converts an operation's total duration into the number of seconds an ad speedup removes.
		/// When ads.itemSpeedUpTable exists, its keys are parsed as integer durations. In the order
		/// given by the comparer, the first key whose value is at least the operation duration is
		/// chosen, and the value stored under that key is returned. If no key is large enough, the
		/// last key is used. Without the table, the option for the BuildingSpeedup placement
		/// supplies a single speedupSpan.
		/// </summary>
		public virtual double getTimespanOfAdSpeedup(double operationDuration)
		{
			// defs._get walks the path and may return null; that null selects the fallback branch
			// below.
			object spanOptions = this.defs._get(new Array(new object[]{"ads", "itemSpeedUpTable"}));
			double timespan = 0.0;
			if (( spanOptions != null )) 
			{
				// orderedKeys yields the table's field names as strings, so each one must parse as
				// an integer for the comparison in the loop.
				Array keys = DynamicObject_Impl_.orderedKeys(spanOptions);
				AdsModule_getTimespanOfAdSpeedup_94__Fun compareKeys;
				// The comparer is created once and cached in a static field, so later calls reuse
				// the same instance instead of allocating a new one.
				if (( AdsModule_getTimespanOfAdSpeedup_94__Fun.__hx_current != null )) 
				{
					compareKeys = AdsModule_getTimespanOfAdSpeedup_94__Fun.__hx_current;
				}
				 else 
				{
					compareKeys = new AdsModule_getTimespanOfAdSpeedup_94__Fun();
					AdsModule_getTimespanOfAdSpeedup_94__Fun.__hx_current = compareKeys;
				}
				
				keys.sort(compareKeys);
				// Starts from the first key so that key is set even before the loop runs. For an
				// empty table it holds whatever index 0 yields.
				string key = Runtime.toString(keys.__get(0));
				int index = 0;
				while (( index < keys.length )) 
				{
					string candidate = Runtime.toString(keys.__get(index));
					++index;
					// The candidate is assigned before the test, so when no key reaches the
					// duration the loop ends with the last key. For example, with keys ordered 60,
					// 300, 900 and a duration of 200 it stops at 300; with a duration of 1000 it
					// keeps 900.
					key = candidate;
					if (( Runtime.toDouble(Std.parseInt(candidate)) >= operationDuration )) 
					{
						break;
					}
					
				}
				
				// The result is the table value under the chosen key, not the key itself.
				timespan = Runtime.toDouble(Reflect.field(spanOptions, key));
			}
			 else 
			{
				// Fallback path; getAdContentOptionByPlacement throws if no BuildingSpeedup option
				// exists, and a missing speedupSpan throws just below.
				object speedupSpan = Runtime.getField(this.getAdContentOptionByPlacement("BuildingSpeedup"), "speedupSpan", 148549004, true);
				if (( speedupSpan == null )) 
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:107: characters 33-114)");
				}
				
				timespan = Runtime.toDouble(speedupSpan);
			}
			
			return timespan;
		}


		/// <summary>
		/// Answers whether the given ad can be started at commandTime. The ad is refused if any
		/// other ad is already in progress. Then validateConditions must pass, and finally
		/// adWaitTimeLeft must report exactly zero seconds left. startWatchAd uses this as one of
		/// its gates.
		/// </summary>
		public virtual bool isAvailable(string adContentId, double commandTime)
		{
			// getAdContentOptionById throws for an unknown id, so an unknown id leads to an
			// exception rather than to the false branch below.
			object adContentOption = this.getAdContentOptionById(adContentId);
			if (( adContentOption == null )) 
			{
				return false;
			}
			
			bool anotherAdWarchIsInProgress = false;
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			string currentAdContentId = ( ( rewardedVideoData != null ) ? Runtime.toString(Runtime.getField(rewardedVideoData, "currentAdContentId", 455903320, true)) : null );
			// Any recorded currentAdContentId counts as an ad in progress, with one exception:
			// when both the requested id and the in-progress id are the single literal id checked
			// below, the in-progress ad does not block the request.
			if (( currentAdContentId != null )) 
			{
				bool sameBoatAdInProgress = ( ( adContentId == "FyberBoat" ) && ( currentAdContentId == "FyberBoat" ) );
				anotherAdWarchIsInProgress = ! (sameBoatAdInProgress);
			}
			
			if (anotherAdWarchIsInProgress) 
			{
				return false;
			}
			
			// Conditions are checked before the cooldown, so a rule failure is logged even if the
			// ad is also cooling down.
			bool conditionsResult = this.validateConditions(adContentOption);
			if (conditionsResult) 
			{
				double timetToWait = this.adWaitTimeLeft(adContentId, commandTime);
				// Requires an exact zero. adWaitTimeLeft returns 0 whenever there is no limit,
				// views are below the limit, or the spawn time has passed.
				return timetToWait == 0;
			}
			
			return false;
		}


		/// <summary>
		/// Expires a stale ad session. If an ad started at currentAdStartTime and more than
		/// commonVariables.videoOfferResponeTimeout has elapsed by commandTime, the current id and
		/// the surprise-ready flag are cleared. For example, with a start at 100, a timeout of 30
		/// and a command at 140, 130 &lt; 140, so the data is cleared; at 125 nothing happens.
		/// </summary>
		public virtual void updateLastReward(double commandTime)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			object currentAdStartTime = ( ( rewardedVideoData != null ) ? Runtime.getField(rewardedVideoData, "currentAdStartTime", 280789107, true) : null );
			// The comparison is strict, so a command exactly at start plus timeout keeps the
			// session. The timeout is read from defs on every call and is assumed to be numeric.
			if (( ( currentAdStartTime != null ) && ( ( Runtime.toDouble(currentAdStartTime) + Runtime.toDouble(this.defs._get(new Array(new object[]{"commonVariables", "videoOfferResponeTimeout"}))) ) < commandTime ) )) 
			{
				this.clearLastVideoOfferData();
			}
			
		}


		/// <summary>
		/// Begins an ad view. It first expires any timed-out session, then rejects the call if an
		/// ad is still recorded, if isAvailable fails, or if checkRewardAvailability fails for the
		/// optional map item. On success it records the ad id and the start time, plus
		/// mapIdForSpeedUp when one is given. All checks run before any write, so a rejected call
		/// leaves storage unchanged apart from the expiry.
		/// </summary>
		public virtual void startWatchAd(double commandTime, string adContentOptionId, string mapIdForSpeedUp)
		{
			// Must run before the in-progress check, otherwise a session whose result never
			// arrived would block new ads forever.
			this.updateLastReward(commandTime);
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			// Re-reads storage after updateLastReward, so a session just expired here no longer
			// counts as in progress.
			if (( ( ( rewardedVideoData != null ) ? Runtime.toString(Runtime.getField(rewardedVideoData, "currentAdContentId", 455903320, true)) : null ) != null )) 
			{
				throw HaxeException.wrap("attempt to start watching add before handle previous result");
			}
			
			// isAvailable also checks for an in-progress ad, but the check above has already
			// thrown in that case, so here it effectively tests conditions and cooldown.
			if (( ! (this.isAvailable(adContentOptionId, commandTime)) )) 
			{
				throw HaxeException.wrap("ad is unavailable");
			}
			
			// The map item id is only relevant for the speedup reward type; other types ignore it
			// or have no target.
			if (( ! (this.checkRewardAvailability(adContentOptionId, mapIdForSpeedUp)) )) 
			{
				throw HaxeException.wrap("ad reward is unavailable");
			}
			
			this.storage._set(new Array(new object[]{"self", "rewardedVideoData", "currentAdContentId"}), ((object) (adContentOptionId) ));
			this.storage._set(new Array(new object[]{"self", "rewardedVideoData", "currentAdStartTime"}), ((object) (commandTime) ));
			// When no map id is given, any mapIdForSpeedUp left from an earlier session stays in
			// currentRewards; rewardSpeedup deletes it after using it.
			if (( mapIdForSpeedUp != null )) 
			{
				this.storage._set(new Array(new object[]{"self", "rewardedVideoData", "currentRewards", "mapIdForSpeedUp"}), ((object) (mapIdForSpeedUp) ));
			}
			
		}


		/// <summary>
		/// Completes the recorded ad session at the given time. If no ad is recorded, it returns
		/// null and changes nothing. Otherwise it rechecks reward availability with the stored map
		/// item id and, when that passes, grants the reward for the option's rewardType and
		/// increases the view count. In both cases it then deletes currentAdContentId. The return
		/// value is a stats object holding the ad id, plus speedupTimeSpan for speedups, or null
		/// when the reward could not be granted.
		/// </summary>
		public virtual object handleVideoRewardFinished(double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			string currentAdContentId = ( ( rewardedVideoData != null ) ? Runtime.toString(Runtime.getField(rewardedVideoData, "currentAdContentId", 455903320, true)) : null );
			if (( currentAdContentId != null )) 
			{
				// Throws if the recorded id has disappeared from defs, and in that case
				// currentAdContentId is not deleted.
				object currentAdContentOption = this.getAdContentOptionById(currentAdContentId);
				string rewardType = Runtime.toString(Runtime.getField(currentAdContentOption, "rewardType", 320871881, true));
				object currentSelf = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object currentVideoData = ( ( currentSelf != null ) ? Runtime.getField(currentSelf, "rewardedVideoData", 679231703, true) : null );
				object currentRewards = ( ( currentVideoData != null ) ? Runtime.getField(currentVideoData, "currentRewards", 961698539, true) : null );
				// Availability is checked again at finish time because the state may have changed
				// while the video played, for example a building finishing its upgrade.
				bool mapIsAlvailableForRewarded = this.checkRewardAvailability(currentAdContentId, ( ( currentRewards != null ) ? Runtime.toString(Runtime.getField(currentRewards, "mapIdForSpeedUp", 2129921584, true)) : null ));
				// The stats object starts with a single field holding the ad id. The speedup case
				// adds the applied timespan to it.
				object adEndStats = new DynamicObject(new int[]{596681745}, new object[]{currentAdContentId}, new int[0], new double[0]);
				if (( ! (mapIsAlvailableForRewarded) )) 
				{
					global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat(Runtime.concat("Cant handle reward ", currentAdContentId), "!"), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"handleVideoRewardFinished", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{159})) ));
					// A refused reward returns null and does not increase the view count, but the
					// in-progress id is still cleared below.
					adEndStats = null;
				}
				 else 
				{
					switch (rewardType)
					{
						// Each case delegates to one reward method. Unknown types only log, yet
						// still reach increaseAdCount below.
						case "battleBonus":
						{
							this.rewardBattle(currentAdContentOption);
							break;
						}
						
						
						case "reinforce":
						{
							this.rewardInstantRecruit(time, currentAdContentOption);
							break;
						}
						
						
						case "reinforceSpeedup":
						{
							this.rewardSpeedupTraining(time, currentAdContentOption);
							break;
						}
						
						
						case "speedup":
						{
							Runtime.setField(adEndStats, "speedupTimeSpan", 1464449337, ((object) (this.rewardSpeedup(currentAdContentOption)) ));
							break;
						}
						
						
						case "squadsSpeedup":
						{
							this.rewardSquadsSpeedup(time, currentAdContentOption);
							break;
						}
						
						
						case "surprise":
						{
							// The surprise reward is not paid here; it only sets a flag that
							// recieveRewardSurprise requires before it drops prizes.
							this.storage._set(new Array(new object[]{"self", "rewardedVideoData", "preprocessedPrizesReadyForClaim"}), ((object) (true) ));
							break;
						}
						
						
						default:
						{
							global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "unkown reward type", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"handleVideoRewardFinished", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{176})) ));
							break;
						}
						
					}
					
					// Counted only for granted rewards. Counting drives the cooldown reported by
					// adWaitTimeLeft.
					this.increaseAdCount(currentAdContentOption, time);
				}
				
				// Deleting the id is what lets startWatchAd accept the next ad.
				this.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "currentAdContentId"}));
				return adEndStats;
			}
			
			return null;
		}


		/// <summary>
		/// Tells whether the reward of the given ad option can currently be applied. Offerwall
		/// options are always refused. The remaining types map to a state check: battle bonus needs
		/// a matching last battle, reinforceSpeedup needs a squad in training, speedup needs a map
		/// item that is being built or upgraded, and squadsSpeedup needs a dead hero or a training
		/// squad on the player's own map. Reinforce and surprise are always allowed, and any other
		/// type is refused.
		/// </summary>
		public virtual bool checkRewardAvailability(string currentAdContentId, string mapIdForSpeedUp)
		{
			object currentAdContentOption = this.getAdContentOptionById(currentAdContentId);
			string rewardType = Runtime.toString(Runtime.getField(currentAdContentOption, "rewardType", 320871881, true));
			// Checked before the switch, so offerwall is never treated as an unknown type.
			if (( rewardType == "offerwall" )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "ad cannot be offerwall", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"checkRewardAvailability", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{194})) ));
				return false;
			}
			
			switch (rewardType)
			{
				case "battleBonus":
				{
					return this.canReceiveBattleRewardBonus(currentAdContentId);
				}
				
				
				case "reinforce":
				{
					return true;
				}
				
				
				case "reinforceSpeedup":
				{
					return this.canRecieveSpeedUpTraining();
				}
				
				
				case "speedup":
				{
					// A speedup has no target without a map item id, so it is refused instead of
					// looking up a missing item.
					if (( mapIdForSpeedUp == null )) 
					{
						return false;
					}
					
					return this.canRecieveSpeedup(mapIdForSpeedUp);
				}
				
				
				case "squadsSpeedup":
				{
					return this.canRecieveSquadSpeedUp();
				}
				
				
				case "surprise":
				{
					return true;
				}
				
				
				default:
				{
					global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "unkown reward type", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"checkRewardAvailability", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{214})) ));
					return false;
				}
				
			}
			
		}


		/// <summary>
		/// Returns true when at least one squad has something that an ad can speed up: either its
		/// hero has a deathEndTime set, or the squad's map item is in the training state. It first
		/// requires the current map to be the player's primary owned map and logs a message when it
		/// is not. Squads are visited in key order and the loop stops at the first hit.
		/// </summary>
		public virtual bool canRecieveSquadSpeedUp()
		{
			if (( ! (this.stateMapStorage.queries.isPrimaryOwnedMap()) )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "нельзя получить награду за рекламу не на своей карте", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canRecieveSquadSpeedUp", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{223})) ));
				return false;
			}
			
			bool squadSpeedUpIsAvailable = false;
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object squads = ( ( self != null ) ? Runtime.getField(self, "squads", 1492251769, true) : null );
			if (( squads != null )) 
			{
				int index = 0;
				Array squadIds = DynamicObject_Impl_.orderedKeys(squads);
				while (( index < squadIds.length )) 
				{
					string squadId = Runtime.toString(squadIds.__get(index));
					++index;
					object squad = Reflect.field(squads, squadId);
					// Map items are read from stateMapStorage's storage and looked up by the squad
					// id, so each squad id must also be a map item key.
					object map = Runtime.getField(this.stateMapStorage.storage.data, "map", 5442204, true);
					object mapItems = ( ( map != null ) ? Runtime.getField(map, "items", 1108126720, true) : null );
					object mapItem = ( ( mapItems != null ) ? Reflect.field(mapItems, squadId) : null );
					// A squad without a matching map item throws rather than being skipped.
					if (( mapItem == null )) 
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:230: characters 31-71)");
					}
					
					object heroId = Runtime.getField(squad, "heroId", 138734197, true);
					if (( heroId != null )) 
					{
						object heroSelf = Runtime.getField(this.storage.data, "self", 1280347020, true);
						object heroesData = ( ( heroSelf != null ) ? Runtime.getField(heroSelf, "heroes", 138740456, true) : null );
						// Hero ids are stored as numbers on the squad and converted to their
						// string form to index the heroes object.
						object hero = ( ( heroesData != null ) ? Reflect.field(heroesData, Std.@string(((object) (Runtime.toInt(heroId)) ))) : null );
						// Only the presence of deathEndTime matters; its value is not compared
						// with any time.
						if (( ( ( hero != null ) ? Runtime.getField(hero, "deathEndTime", 823340212, true) : null ) != null )) 
						{
							squadSpeedUpIsAvailable = true;
						}
						
					}
					
					// Evaluated even when the hero check already matched; the break below then
					// ends the loop.
					if (( Runtime.toString(Runtime.getField(Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true)) == "training" )) 
					{
						squadSpeedUpIsAvailable = true;
					}
					
					if (squadSpeedUpIsAvailable) 
					{
						break;
					}
					
				}
				
			}
			
			if (( ! (squadSpeedUpIsAvailable) )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "нечего ускорять (canRecieveSquadSpeedUp)", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canRecieveSquadSpeedUp", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{243})) ));
			}
			
			return squadSpeedUpIsAvailable;
		}


		/// <summary>
		/// Returns true when at least one squad's map item is in the training state. It logs a
		/// message when none is. Unlike canRecieveSquadSpeedUp, it reads the map from this.storage
		/// rather than from stateMapStorage, and it has no owned-map check.
		/// </summary>
		public virtual bool canRecieveSpeedUpTraining()
		{
			bool trainingIsAvaliable = false;
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object squads = ( ( self != null ) ? Runtime.getField(self, "squads", 1492251769, true) : null );
			if (( squads != null )) 
			{
				int i = 0;
				Array array = DynamicObject_Impl_.orderedKeys(squads);
				while (( i < array.length )) 
				{
					// The index is advanced inside the read, so the continue below cannot loop
					// forever.
					string squadIdString = Runtime.toString(array.__get(i++));
					object map = Runtime.getField(this.storage.data, "map", 5442204, true);
					object mapItems = ( ( map != null ) ? Runtime.getField(map, "items", 1108126720, true) : null );
					object mapItem = ( ( mapItems != null ) ? Reflect.field(mapItems, squadIdString) : null );
					if (( mapItem == null )) 
					{
						throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:252: characters 26-64)");
					}
					
					// The map item is cast to a training ground before its state is read. The loop
					// only cares whether stateId is training.
					if (( Runtime.toString(Runtime.getField(Runtime.getField(CastTools.to_TrainingGround(mapItem), "state", 67859985, true), "stateId", 912399436, true)) != "training" )) 
					{
						continue;
					}
					
					trainingIsAvaliable = true;
					break;
				}
				
			}
			
			if (( ! (trainingIsAvaliable) )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "нечего ускорять (canRecieveSpeedUpTraining)", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canRecieveSpeedUpTraining", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{260})) ));
			}
			
			return trainingIsAvaliable;
		}


		/// <summary>
		/// Returns true only when the map item exists in stateMapStorage and its stateId is upgrade
		/// or building. A missing item or any other state logs a message and returns false.
		/// </summary>
		public virtual bool canRecieveSpeedup(string mapItemId)
		{
			bool result = false;
			object map = Runtime.getField(this.stateMapStorage.storage.data, "map", 5442204, true);
			object mapItems = ( ( map != null ) ? Runtime.getField(map, "items", 1108126720, true) : null );
			object mapItem = ( ( mapItems != null ) ? Reflect.field(mapItems, mapItemId) : null );
			if (( mapItem == null )) 
			{
				// Missing item: result stays false, so the method returns false without throwing.
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat(Runtime.concat("Нельзя ускорить здание id: ", mapItemId), " так как его нет"), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canRecieveSpeedup", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{272})) ));
			}
			 else 
			{
				string state = Runtime.toString(Runtime.getField(Runtime.getField(mapItem, "state", 67859985, true), "stateId", 912399436, true));
				result = ( ( state == "upgrade" ) || ( state == "building" ) );
				if (( ! (result) )) 
				{
					global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat(Runtime.concat(Runtime.concat("Нельзя ускорить здание id: ", mapItemId), " state: "), state), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canRecieveSpeedup", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{271})) ));
				}
				
			}
			
			return result;
		}


		/// <summary>
		/// Allows the battle bonus only after a recorded battle. A missing lastBattleType is
		/// treated as none and refused. When the option specifies a battleType, it must equal the
		/// last battle's type; when it does not, any recorded battle type passes.
		/// </summary>
		public virtual bool canReceiveBattleRewardBonus(string adContentOptionId)
		{
			bool result = true;
			object adContentOption = this.getAdContentOptionById(adContentOptionId);
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			string lastBattleType = ( ( rewardedVideoData != null ) ? Runtime.toString(Runtime.getField(rewardedVideoData, "lastBattleType", 1308390920, true)) : null );
			// Substituting none keeps the null case and the explicit none value on the same path.
			string lastBattleType1 = ( ( lastBattleType != null ) ? lastBattleType : "none" );
			if (( lastBattleType1 == "none" )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "Нельзя получить награду BattleRewardBonus, lastBattleType == AdBattleType.None", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canReceiveBattleRewardBonus", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{281})) ));
				return false;
			}
			
			string battleType = Runtime.toString(Runtime.getField(adContentOption, "battleType", 1517674514, true));
			// With no battleType on the option, result stays true.
			if (( battleType != null )) 
			{
				result = ( battleType == lastBattleType1 );
			}
			
			if (( ! (result) )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), Runtime.concat(Runtime.concat(Runtime.concat("Нельзя получить награду BattleRewardBonus, adContentOptionId : ", adContentOptionId), ", lastBattleType : "), lastBattleType1), ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canReceiveBattleRewardBonus", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{288})) ));
			}
			
			return result;
		}


		/// <summary>
		/// Pays out a surprise reward that handleVideoRewardFinished marked as ready. It throws if
		/// the ready flag is missing or false, or if currentRewards.preprocessedPrizes is absent.
		/// It then removes the flag and returns whatever prizes.dropPrizes produces for the time.
		/// Removing the flag first means a second call throws instead of paying twice.
		/// </summary>
		public virtual object recieveRewardSurprise(double time)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			object ready = ( ( rewardedVideoData != null ) ? Runtime.getField(rewardedVideoData, "preprocessedPrizesReadyForClaim", 1955627914, true) : null );
			if (( ( ready == null ) || ( ! (Runtime.toBool(ready)) ) )) 
			{
				throw HaxeException.wrap("attempt to claim reward before receiving service");
			}
			
			object currentSelf = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object currentVideoData = ( ( currentSelf != null ) ? Runtime.getField(currentSelf, "rewardedVideoData", 679231703, true) : null );
			object currentVideoOfferPrizes = ( ( currentVideoData != null ) ? Runtime.getField(currentVideoData, "currentRewards", 961698539, true) : null );
			// The prize list itself is not read here; its presence is only a precondition, and the
			// drop is left to PrizesModule.
			if (( ( ( currentVideoOfferPrizes != null ) ? Runtime.getField(currentVideoOfferPrizes, "preprocessedPrizes", 771630092, true) : null ) == null )) 
			{
				throw HaxeException.wrap("preprocess reward before calling recieve");
			}
			
			this.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "preprocessedPrizesReadyForClaim"}));
			return this.prizes.dropPrizes(time);
		}


		/// <summary>
		/// Applies a building speedup to the map item recorded at start. The total duration is
		/// endTime minus startTime of the item's state, and getTimespanOfAdSpeedup turns that
		/// duration into a timespan. The method deletes the stored map id, asks stateMapStorage to
		/// speed up that item by the timespan and returns the timespan. With no stored map id it
		/// returns 0 and changes nothing.
		/// </summary>
		public virtual double rewardSpeedup(object adContentOption)
		{
			double timespan = 0.0;
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			object currentRewards = ( ( rewardedVideoData != null ) ? Runtime.getField(rewardedVideoData, "currentRewards", 961698539, true) : null );
			string mapIdForSpeedUp = ( ( currentRewards != null ) ? Runtime.toString(Runtime.getField(currentRewards, "mapIdForSpeedUp", 2129921584, true)) : null );
			if (( mapIdForSpeedUp != null )) 
			{
				object map = Runtime.getField(this.stateMapStorage.storage.data, "map", 5442204, true);
				object mapItems = ( ( map != null ) ? Runtime.getField(map, "items", 1108126720, true) : null );
				object mapItem = ( ( mapItems != null ) ? Reflect.field(mapItems, mapIdForSpeedUp) : null );
				// A stored id whose map item has since disappeared throws here.
				if (( mapItem == null )) 
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:308: characters 25-69)");
				}
				
				object state = Runtime.getField(mapItem, "state", 67859985, true);
				// The timespan depends on the whole duration of the operation, not on the time
				// still left. For example, a state running from 1000 to 1600 passes 600 to the
				// lookup.
				double speedupTimespan = this.getTimespanOfAdSpeedup(( Runtime.getField_f(state, "endTime", 790726024, true) - Runtime.getField_f(state, "startTime", 99632527, true) ));
				// The id is deleted before the speedup is applied, so a later session cannot reuse
				// it.
				this.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "currentRewards", "mapIdForSpeedUp"}));
				// The map item id is stored as a string and parsed back to an int for
				// stateMapStorage.
				this.stateMapStorage.speedupState(Runtime.toInt(Std.parseInt(mapIdForSpeedUp)), speedupTimespan);
				timespan = speedupTimespan;
			}
			
			return timespan;
		}


		/// <summary>
		/// Grants a share of the last battle reward. rewardCount is read as a percent and
		/// lastBattleReward is scaled by it; for example 50 multiplies each resource by 0.5. The
		/// last battle data is then removed so it cannot be claimed twice, the bonus is stored in
		/// currentRewards.adRewardBonus, and the bonus is added to the player. No battle reward, or
		/// a percent of 0 or less, returns without changes.
		/// </summary>
		public virtual void rewardBattle(object adContentOption)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			object adRewardBonus = ( ( rewardedVideoData != null ) ? Runtime.getField(rewardedVideoData, "lastBattleReward", 1383042621, true) : null );
			if (( adRewardBonus == null )) 
			{
				return;
			}
			
			object rewardCount = Runtime.getField(adContentOption, "rewardCount", 1485948640, true);
			int percent = ( ( rewardCount != null ) ? Runtime.toInt(rewardCount) : 0 );
			if (( percent <= 0 )) 
			{
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "RewordCount is 0", ((double) (0) ), ((DynamicObject) (new DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"rewardBattle", "rambo.modules.AdsModule", "AdsModule.hx"}, new int[]{1981972957}, new double[]{329})) ));
				return;
			}
			
			// Division by 100.0 keeps the factor fractional; integer division would turn any
			// percent below 100 into 0.
			object resources = ResourceTools.mul(adRewardBonus, ( percent / 100.0 ));
			this.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "lastBattleReward"}));
			this.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "lastBattleType"}));
			this.storage._set(new Array(new object[]{"self", "rewardedVideoData", "currentRewards", "adRewardBonus"}), resources);
			// The resources are added last, after the state has been cleared and recorded.
			this.player.addResources(resources, ResourceChangeReason.VideoOfferReward("BattleRewardBonus"));
		}


		/// <summary>
		/// For every squad, in key order, shortens a hero's death when that hero has a
		/// deathEndTime, and calls speedUpTraining for the squad id. All calls are tagged as
		/// ad-driven. A missing squads object, or a squad without a map item, throws. The
		/// adContentOption argument is not read.
		/// </summary>
		public virtual void rewardSquadsSpeedup(double commandTime, object adContentOption)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object squads = ( ( self != null ) ? Runtime.getField(self, "squads", 1492251769, true) : null );
			if (( squads == null )) 
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:335: characters 22-53)");
			}
			
			int index = 0;
			Array squadIds = DynamicObject_Impl_.orderedKeys(squads);
			while (( index < squadIds.length )) 
			{
				string squadId = Runtime.toString(squadIds.__get(index));
				++index;
				object squad = Reflect.field(squads, squadId);
				object map = Runtime.getField(this.stateMapStorage.storage.data, "map", 5442204, true);
				object mapItems = ( ( map != null ) ? Runtime.getField(map, "items", 1108126720, true) : null );
				object mapItem = ( ( mapItems != null ) ? Reflect.field(mapItems, squadId) : null );
				if (( mapItem == null )) 
				{
					// The map item is only fetched to enforce that it exists; its state is not
					// inspected here.
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:338: characters 27-67)");
				}
				
				object squadHeroId = Runtime.getField(squad, "heroId", 138734197, true);
				if (( squadHeroId != null )) 
				{
					int heroId = Runtime.toInt(squadHeroId);
					object heroSelf = Runtime.getField(this.storage.data, "self", 1280347020, true);
					object heroesData = ( ( heroSelf != null ) ? Runtime.getField(heroSelf, "heroes", 138740456, true) : null );
					object hero = ( ( heroesData != null ) ? Reflect.field(heroesData, Std.@string(((object) (heroId) ))) : null );
					if (( ( ( hero != null ) ? Runtime.getField(hero, "deathEndTime", 823340212, true) : null ) != null )) 
					{
						this.heroes.speedUpHeroDeath(commandTime, heroId, InstantType.ForAd);
					}
					
				}
				
				// Called for every squad, not only for those whose map item is training.
				this.units.speedUpTraining(Runtime.toInt(Std.parseInt(squadId)), commandTime, InstantType.ForAd);
			}
			
		}


		/// <summary>
		/// Recruits units into every squad through UnitsModule, passing false as the first flag and
		/// the ad instant type. The option argument is not read.
		/// </summary>
		public virtual void rewardInstantRecruit(double commandTime, object adContentOption)
		{
			this.units.recruitUnitsToAllSquads(false, InstantType.ForAd, commandTime);
		}


		/// <summary>
		/// Calls speedUpTraining for each squad id in key order, tagged as ad-driven. It throws if
		/// squads are missing or if a squad has no map item in this.storage. The adContentOption
		/// argument is not read.
		/// </summary>
		public virtual void rewardSpeedupTraining(double commandTime, object adContentOption)
		{
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object squads = ( ( self != null ) ? Runtime.getField(self, "squads", 1492251769, true) : null );
			if (( squads == null )) 
			{
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:351: characters 22-53)");
			}
			
			int index = 0;
			Array squadIds = DynamicObject_Impl_.orderedKeys(squads);
			while (( index < squadIds.length )) 
			{
				string key = Runtime.toString(squadIds.__get(index));
				++index;
				object map = Runtime.getField(this.storage.data, "map", 5442204, true);
				object mapItems = ( ( map != null ) ? Runtime.getField(map, "items", 1108126720, true) : null );
				object mapItem = ( ( mapItems != null ) ? Reflect.field(mapItems, key) : null );
				if (( mapItem == null )) 
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:353: characters 26-64)");
				}
				
				// The cast result is discarded; only the cast itself is performed before the
				// training call.
				CastTools.to_TrainingGround(mapItem);
				this.units.speedUpTraining(Runtime.toInt(Std.parseInt(key)), commandTime, InstantType.ForAd);
			}
			
		}


		/// <summary>
		/// Clears the in-progress ad id and the surprise-ready flag. updateLastReward calls it once
		/// a session has timed out. View counts, spawn times and currentRewards are not touched.
		/// </summary>
		public virtual void clearLastVideoOfferData()
		{
			this.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "preprocessedPrizesReadyForClaim"}));
			this.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "currentAdContentId"}));
		}


		/// <summary>
		/// Returns how many seconds the player must still wait before this ad may be shown again,
		/// or 0 when no wait applies. There is no wait when the option has no limit, or while fewer
		/// views than the limit have been made. Once the limit is reached, the wait is the stored
		/// spawn time minus commandTime, for example 1000 - 940 = 60, and 0 when the spawn time has
		/// passed or none is stored.
		/// </summary>
		public virtual double adWaitTimeLeft(string adContentId, double commandTime)
		{
			object adContentOption = this.getAdContentOptionById(adContentId);
			int adLimit = this.getAdLimit(adContentOption);
			// A limit of 0 comes from getAdLimit when the option has no spawnTime, so such an ad
			// never cools down.
			if (( adLimit == 0 )) 
			{
				return 0;
			}
			
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			object offersViewCounts = ( ( rewardedVideoData != null ) ? Runtime.getField(rewardedVideoData, "videoOffersViewCounts", 4784603, true) : null );
			int viewsMade = 0;
			// View counts are keyed by the option's id field, while spawn times below are keyed by
			// the adContentId argument; the two keys are equal whenever the lookup succeeded.
			if (( ( offersViewCounts != null ) && Reflect.hasField(offersViewCounts, Runtime.toString(Runtime.getField(adContentOption, "id", 23515, true))) )) 
			{
				viewsMade = Runtime.toInt(Reflect.field(offersViewCounts, Runtime.toString(Runtime.getField(adContentOption, "id", 23515, true))));
			}
			
			// The view count only reaches the limit after increaseAdCount, which starts a new
			// cycle on the next view.
			if (( viewsMade >= adLimit )) 
			{
				object spawnSelf = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object spawnVideoData = ( ( spawnSelf != null ) ? Runtime.getField(spawnSelf, "rewardedVideoData", 679231703, true) : null );
				object spawnTimes = ( ( spawnVideoData != null ) ? Runtime.getField(spawnVideoData, "videoOfferSpawnTimes", 1708578316, true) : null );
				if (( ( spawnTimes != null ) && Reflect.hasField(spawnTimes, adContentId) )) 
				{
					double adSpawnTime = Runtime.toDouble(Reflect.field(spawnTimes, adContentId));
					if (( adSpawnTime > commandTime )) 
					{
						return adSpawnTime - commandTime;
					}
					
				}
				
			}
			
			return 0;
		}


		/// <summary>
		/// Increments the stored view count for the option, wrapping back to 1 once it would exceed
		/// the limit. Each time the count becomes 1, a new spawn time is generated. With a limit of
		/// 3, counts go 1, 2, 3, then 1 again, and a fresh spawn time is drawn on the first view of
		/// each cycle. Options without a limit are not counted at all.
		/// </summary>
		public virtual void increaseAdCount(object adContent, double commandTime)
		{
			int adLimit = this.getAdLimit(adContent);
			if (( adLimit == 0 )) 
			{
				return;
			}
			
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			object rewardedVideoData = ( ( self != null ) ? Runtime.getField(self, "rewardedVideoData", 679231703, true) : null );
			object value = ( ( rewardedVideoData != null ) ? Runtime.getField(rewardedVideoData, "videoOffersViewCounts", 4784603, true) : null );
			// An empty object stands in when no counts exist yet. It is only read from; the write
			// below goes through storage by path.
			object offersViewCounts = ( ( value != null ) ? value : new DynamicObject(new int[0], new object[0], new int[0], new double[0]) );
			int viewsMade = 0;
			if (Reflect.hasField(offersViewCounts, Runtime.toString(Runtime.getField(adContent, "id", 23515, true)))) 
			{
				viewsMade = Runtime.toInt(Reflect.field(offersViewCounts, Runtime.toString(Runtime.getField(adContent, "id", 23515, true))));
			}
			
			viewsMade++;
			// Wrapping here is what ends a cooldown: the next view after the limit starts a new
			// cycle instead of pushing the count further.
			if (( viewsMade > adLimit )) 
			{
				viewsMade = 1;
			}
			
			if (( viewsMade == 1 )) 
			{
				this.generateNewSpawnTime(adContent, commandTime);
			}
			
			// Writes by path under self.rewardedVideoData; storage._set is relied on to create the
			// intermediate objects.
			this.storage._set(new Array(new object[]{"self", "rewardedVideoData", "videoOffersViewCounts", Runtime.toString(Runtime.getField(adContent, "id", 23515, true))}), ((object) (viewsMade) ));
		}


		/// <summary>
		/// Stores, under videoOfferSpawnTimes keyed by the option id, the time at which the ad
		/// becomes available again: commandTime plus a random whole number of seconds between min
		/// and max from getSpawnTime. With no spawn range the offset is 0. If random() returns
		/// values in [0, 1), min 60 and max 120 give 60 plus int(r * 61), for example r = 0.5 gives
		/// 60 + 30 = 90.
		/// </summary>
		public virtual void generateNewSpawnTime(object adContentOption, double commandTime)
		{
			object spawnTimeObject = this.getSpawnTime(adContentOption);
			double spawnTime = 0;
			if (( spawnTimeObject != null )) 
			{
				// min and max are read as floats and truncated to int before use.
				int min = ((int) (Runtime.getField_f(spawnTimeObject, "min", 5443986, true)) );
				int max = ((int) (Runtime.getField_f(spawnTimeObject, "max", 5442212, true)) );
				// Adding 1 to the span lets max itself be drawn.
				spawnTime = ( min + ((int) (( this.random.random() * (( ( max - min ) + 1 )) )) ) );
			}
			
			this.storage._set(new Array(new object[]{"self", "rewardedVideoData", "videoOfferSpawnTimes", Runtime.toString(Runtime.getField(adContentOption, "id", 23515, true))}), ((object) (( commandTime + spawnTime )) ));
		}


		/// <summary>
		/// Chooses the spawnTime settings for the player's payment group. A non-null
		/// maxIapPurchased selects the rich entry and anything else selects poor. It returns null
		/// when the option has no spawnTime; a missing group entry also yields null.
		/// </summary>
		public virtual object getSpawnTime(object adContentOption)
		{
			object st = Runtime.getField(adContentOption, "spawnTime", 747098088, true);
			if (( st == null )) 
			{
				return null;
			}
			
			object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
			string maxIapPurchased = ( ( self != null ) ? Runtime.toString(Runtime.getField(self, "maxIapPurchased", 1694498191, true)) : null );
			if (( maxIapPurchased != null )) 
			{
				return Runtime.getField(st, "rich", 1269454364, true);
			}
			
			return Runtime.getField(st, "poor", 1247576290, true);
		}


		/// <summary>
		/// Returns how many views an option allows per cycle, with 0 meaning unlimited. Options
		/// without spawnTime settings get 0. Otherwise the default is the length of the
		/// videoOfferPrizePacks list in defs, replaced by RangeChooser's pick from the group's
		/// limits when limits exist.
		/// </summary>
		public virtual int getAdLimit(object adContentOption)
		{
			object spawnTime = this.getSpawnTime(adContentOption);
			if (( spawnTime == null )) 
			{
				return 0;
			}
			
			// Read even when limits override it, so videoOfferPrizePacks must exist in defs as an
			// array for any option that has spawnTime settings.
			int maxAds = ((Array) (this.defs._get(new Array(new object[]{"videoOfferPrizePacks"}))) ).length;
			object limits = Runtime.getField(spawnTime, "limits", 1811559640, true);
			if (( limits != null )) 
			{
				object self = Runtime.getField(this.storage.data, "self", 1280347020, true);
				object levels = ( ( self != null ) ? Runtime.getField(self, "levels", 609205871, true) : null );
				object headquarters = ( ( levels != null ) ? Reflect.field(levels, "headquarters") : null );
				// Unlike validateConditions, a missing headquarters level throws here, and the raw
				// stored value is passed on without the +1 shift.
				if (( headquarters == null )) 
				{
					throw HaxeException.wrap("Value is null! (at src/rambo/modules/AdsModule.hx:441: characters 31-90)");
				}
				
				maxAds = Runtime.toInt(global::evtedor.utils.RangeChooser.pick(limits, Runtime.toInt(headquarters)));
			}
			
			return maxAds;
		}


		/// <summary>
		/// Dynamic field setter: matches the hash of a dependency field name, casts the value to
		/// that field's type and assigns it. Any other hash goes to the base implementation. A
		/// value of the wrong type fails at the cast.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 267051376:
				{
					this.stateMapStorage = ((StateMapStorage) (value) );
					return value;
				}
				
				
				case 829087137:
				{
					this.prizes = ((PrizesModule) (value) );
					return value;
				}
				
				
				case 138740456:
				{
					this.heroes = ((HeroesModule) (value) );
					return value;
				}
				
				
				case 652700015:
				{
					this.units = ((UnitsModule) (value) );
					return value;
				}
				
				
				case 934865761:
				{
					this.player = ((PlayerModule) (value) );
					return value;
				}
				
				
				case 932127235:
				{
					this.random = ((RandomModule) (value) );
					return value;
				}
				
				
				case 1114002190:
				{
					this.defs = ((DefStorage) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((DataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}


		/// <summary>
		/// Dynamic field getter: the eight dependency hashes return the field values, each public
		/// method hash returns a new closure bound to this instance, and everything else is
		/// deferred to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 267051376:
				{
					return this.stateMapStorage;
				}
				
				
				case 829087137:
				{
					return this.prizes;
				}
				
				
				case 138740456:
				{
					return this.heroes;
				}
				
				
				case 652700015:
				{
					return this.units;
				}
				
				
				case 934865761:
				{
					return this.player;
				}
				
				
				case 932127235:
				{
					return this.random;
				}
				
				
				case 1114002190:
				{
					return this.defs;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				case 350366050:
				{
					// A new closure is allocated on every lookup, so two lookups of the same
					// method do not return the same object.
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getAdLimit", 350366050)) );
				}
				
				
				case 1004432498:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getSpawnTime", 1004432498)) );
				}
				
				
				case 890960445:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "generateNewSpawnTime", 890960445)) );
				}
				
				
				case 1910673738:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "increaseAdCount", 1910673738)) );
				}
				
				
				case 1692698572:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "adWaitTimeLeft", 1692698572)) );
				}
				
				
				case 705630158:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "clearLastVideoOfferData", 705630158)) );
				}
				
				
				case 899318573:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "rewardSpeedupTraining", 899318573)) );
				}
				
				
				case 2089798316:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "rewardInstantRecruit", 2089798316)) );
				}
				
				
				case 1749699898:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "rewardSquadsSpeedup", 1749699898)) );
				}
				
				
				case 811602439:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "rewardBattle", 811602439)) );
				}
				
				
				case 956569075:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "rewardSpeedup", 956569075)) );
				}
				
				
				case 2060662835:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "recieveRewardSurprise", 2060662835)) );
				}
				
				
				case 1935934757:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "canReceiveBattleRewardBonus", 1935934757)) );
				}
				
				
				case 568596407:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "canRecieveSpeedup", 568596407)) );
				}
				
				
				case 1734929681:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "canRecieveSpeedUpTraining", 1734929681)) );
				}
				
				
				case 44392435:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "canRecieveSquadSpeedUp", 44392435)) );
				}
				
				
				case 1925766610:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "checkRewardAvailability", 1925766610)) );
				}
				
				
				case 1528183060:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "handleVideoRewardFinished", 1528183060)) );
				}
				
				
				case 452895952:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "startWatchAd", 452895952)) );
				}
				
				
				case 534826446:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "updateLastReward", 534826446)) );
				}
				
				
				case 1443106943:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "isAvailable", 1443106943)) );
				}
				
				
				case 1126468571:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getTimespanOfAdSpeedup", 1126468571)) );
				}
				
				
				case 273070:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "validateConditions", 273070)) );
				}
				
				
				case 1143671897:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getAdContentOptionByPlacement", 1143671897)) );
				}
				
				
				case 1994011367:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "getAdContentOptionById", 1994011367)) );
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}


		/// <summary>
		/// Dynamic method dispatch: converts the entries of dynargs to the declared parameter types
		/// and calls the method matching the hash. Methods returning void break out of the switch
		/// and fall through to return null. Too few arguments fail when dynargs is indexed.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			switch (hash)
			{
				case 350366050:
				{
					return this.getAdLimit(((object) (dynargs[0]) ));
				}
				
				
				case 1004432498:
				{
					return this.getSpawnTime(((object) (dynargs[0]) ));
				}
				
				
				case 890960445:
				{
					this.generateNewSpawnTime(((object) (dynargs[0]) ), Runtime.toDouble(((object) (dynargs[1]) )));
					break;
				}
				
				
				case 1910673738:
				{
					this.increaseAdCount(((object) (dynargs[0]) ), Runtime.toDouble(((object) (dynargs[1]) )));
					break;
				}
				
				
				case 1692698572:
				{
					return this.adWaitTimeLeft(Runtime.toString(((object) (dynargs[0]) )), Runtime.toDouble(((object) (dynargs[1]) )));
				}
				
				
				case 705630158:
				{
					this.clearLastVideoOfferData();
					break;
				}
				
				
				case 899318573:
				{
					this.rewardSpeedupTraining(Runtime.toDouble(((object) (dynargs[0]) )), ((object) (dynargs[1]) ));
					break;
				}
				
				
				case 2089798316:
				{
					this.rewardInstantRecruit(Runtime.toDouble(((object) (dynargs[0]) )), ((object) (dynargs[1]) ));
					break;
				}
				
				
				case 1749699898:
				{
					this.rewardSquadsSpeedup(Runtime.toDouble(((object) (dynargs[0]) )), ((object) (dynargs[1]) ));
					break;
				}
				
				
				case 811602439:
				{
					this.rewardBattle(((object) (dynargs[0]) ));
					break;
				}
				
				
				case 956569075:
				{
					return this.rewardSpeedup(((object) (dynargs[0]) ));
				}
				
				
				case 2060662835:
				{
					return this.recieveRewardSurprise(Runtime.toDouble(((object) (dynargs[0]) )));
				}
				
				
				case 1935934757:
				{
					return this.canReceiveBattleRewardBonus(Runtime.toString(((object) (dynargs[0]) )));
				}
				
				
				case 568596407:
				{
					return this.canRecieveSpeedup(Runtime.toString(((object) (dynargs[0]) )));
				}
				
				
				case 1734929681:
				{
					return this.canRecieveSpeedUpTraining();
				}
				
				
				case 44392435:
				{
					return this.canRecieveSquadSpeedUp();
				}
				
				
				case 1925766610:
				{
					return this.checkRewardAvailability(Runtime.toString(((object) (dynargs[0]) )), Runtime.toString(((object) (dynargs[1]) )));
				}
				
				
				case 1528183060:
				{
					return this.handleVideoRewardFinished(Runtime.toDouble(((object) (dynargs[0]) )));
				}
				
				
				case 452895952:
				{
					// A missing mapIdForSpeedUp must arrive as null in dynargs[2] so that
					// startWatchAd skips storing it.
					this.startWatchAd(Runtime.toDouble(((object) (dynargs[0]) )), Runtime.toString(((object) (dynargs[1]) )), Runtime.toString(((object) (dynargs[2]) )));
					break;
				}
				
				
				case 534826446:
				{
					this.updateLastReward(Runtime.toDouble(((object) (dynargs[0]) )));
					break;
				}
				
				
				case 1443106943:
				{
					return this.isAvailable(Runtime.toString(((object) (dynargs[0]) )), Runtime.toDouble(((object) (dynargs[1]) )));
				}
				
				
				case 1126468571:
				{
					return this.getTimespanOfAdSpeedup(Runtime.toDouble(((object) (dynargs[0]) )));
				}
				
				
				case 273070:
				{
					return this.validateConditions(((object) (dynargs[0]) ));
				}
				
				
				case 1143671897:
				{
					return this.getAdContentOptionByPlacement(Runtime.toString(((object) (dynargs[0]) )));
				}
				
				
				case 1994011367:
				{
					return this.getAdContentOptionById(Runtime.toString(((object) (dynargs[0]) )));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			// Result for the void methods whose cases break out of the switch above.
			return default(object);
		}


		/// <summary>
		/// Adds the eight dependency field names to the list, then lets the base class append its
		/// own fields.
		/// </summary>
		public override void __hx_getFields(Array baseArr)
		{
			baseArr.push("stateMapStorage");
			baseArr.push("prizes");
			baseArr.push("heroes");
			baseArr.push("units");
			baseArr.push("player");
			baseArr.push("random");
			baseArr.push("defs");
			baseArr.push("storage");
			base.__hx_getFields(baseArr);
		}


		/// <summary>
		/// Player save data; every rewardedVideoData path read or written by this class lives under
		/// self in this store.
		/// </summary>
		public DataStorage storage;

		/// <summary>
		/// Static definitions: ad options, the speedup table, timeouts and prize pack lists are
		/// read from here.
		/// </summary>
		public DefStorage defs;

		/// <summary>
		/// Source of the random fraction used to pick spawn-time offsets.
		/// </summary>
		public RandomModule random;

		public PlayerModule player;

		public UnitsModule units;

		public HeroesModule heroes;

		public PrizesModule prizes;

		/// <summary>
		/// Map state used for owned-map checks, map item lookups in most checks and building
		/// speedups.
		/// </summary>
		public StateMapStorage stateMapStorage;

		private static System.Collections.Generic.Dictionary<string, int> dm;

		private static System.Collections.Generic.Dictionary<string, int> dn;
	}


}
