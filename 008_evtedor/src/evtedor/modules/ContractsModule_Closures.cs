namespace evtedor.modules {
	/// <summary>
	/// Wraps a weights object as a one-argument callable that maps a contract type key to its
	/// numeric weight, read at call time.
	/// </summary>
	public class ContractsModule_getRandomContractType_300__Fun : haxe.lang.Function {
		/// <summary>
		/// Keeps the object by reference rather than reading it now, so each call sees the fields
		/// the object holds at that moment.
		/// </summary>
		public ContractsModule_getRandomContractType_300__Fun(object weights) : base(1, 1) {
			this.weights = weights;
		}
		
		/// <summary>
		/// The argument arrives either in the float slot or in the dynamic slot; when the dynamic
		/// slot holds Runtime.undefined, the number from the float slot is turned into a string so
		/// it can serve as a field name.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string type = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
			// Reads the field named by the key through Reflect.field and returns it as a double,
			// so a weights object such as {a: 3, b: 1} gives 3 for "a".
			return global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.weights, type));
		}
		
		
		/// <summary>
		/// Object whose field names are type keys and whose field values are numeric weights; it is
		/// set once by the constructor.
		/// </summary>
		public object weights;
		
	}
}

namespace evtedor.modules {
	/// <summary>
	/// Same shape as the weights callable, but it looks keys up in a contents object, so each
	/// category key maps to the number stored under it.
	/// </summary>
	public class ContractsModule_chooseOptionalContractRewardCategory_397__Fun : haxe.lang.Function {
		public ContractsModule_chooseOptionalContractRewardCategory_397__Fun(object contents) : base(1, 1) {
			this.contents = contents;
		}
		
		/// <summary>
		/// Normalizes the argument the same way: a value passed in the float slot is turned into a
		/// string key.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string v = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
			// The field value is turned into a double, so a numeric field of 2 yields 2.0.
			return global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.contents, v));
		}
		
		
		/// <summary>
		/// Object keyed by category name whose field values are read as numbers by the callable.
		/// </summary>
		public object contents;
		
	}
}

namespace evtedor.modules {
	/// <summary>
	/// Callable that takes an entry object and returns its integer weight.
	/// </summary>
	public class ContractsModule_chooseContractRewardCategory_436__Fun : haxe.lang.Function {
		public ContractsModule_chooseContractRewardCategory_436__Fun() : base(1, 1) {
		}
		
		/// <summary>
		/// Static slot for one shared instance; the callable keeps no per-instance state, so one
		/// instance can serve every caller.
		/// </summary>
		public static evtedor.modules.ContractsModule_chooseContractRewardCategory_436__Fun __hx_current;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// Uses the dynamic value when present, otherwise boxes the number that came in the
			// float slot.
			object x = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
			// getField_f reads "weight" as a double, and the int cast truncates toward zero before
			// the value is returned as a double again, so a weight of 2.9 yields 2.
			return ((int) (haxe.lang.Runtime.getField_f(x, "weight", 27685240, true)) );
		}
		
	}
}

namespace evtedor.modules {
	/// <summary>
	/// Gates the chat-message recolor setting on the customColors feature: the flag lives in
	/// context.storage under self.customColors.recolorChatMessage, and the color id comes from defs
	/// under activatedFeatures.features.customColors.
	/// </summary>
	public class CustomColorsModule : haxe.lang.HxObject {
		/// <summary>
		/// Builds an instance without setting context, so context must be assigned before any
		/// method that reads it is called.
		/// </summary>
		public CustomColorsModule(haxe.lang.EmptyObject empty) {
		}
		
		/// <summary>
		/// Runs the shared construction body on this new instance.
		/// </summary>
		public CustomColorsModule(evtedor.Context context) {
			unchecked {
				#line 2 "src/rambo/modules/CustomColorsModule.hx"
				global::evtedor.modules.CustomColorsModule.__hx_ctor_rambo_modules_CustomColorsModule(this, context);
			}
		}
		
		
		/// <summary>
		/// Holds the construction logic as a static method that takes the target instance, so it
		/// can be run on an existing object.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_CustomColorsModule(evtedor.modules.CustomColorsModule __hx_this, evtedor.Context context) {
			unchecked {
				#line 3 "src/rambo/modules/CustomColorsModule.hx"
				__hx_this.context = context;
			}
		}
		
		
		/// <summary>
		/// Shared access point for storage, defs and modules.activatedFeatures; every method in
		/// this class reads through it.
		/// </summary>
		public evtedor.Context context;
		
		/// <summary>
		/// Throws a HaxeException unless customColors is both active at the given time and
		/// available. The time-based activity check runs first, so a feature that is inactive
		/// reports that message even when it is also unavailable.
		/// </summary>
		public virtual void ensureCanChangeState(double time) {
			unchecked {
				#line 6 "src/rambo/modules/CustomColorsModule.hx"
				if (( ! (bool) (this.context.modules.activatedFeatures.isFeatureActive("customColors", time)) )) {
					#line 7 "src/rambo/modules/CustomColorsModule.hx"
					throw haxe.lang.HaxeException.wrap("Can\'t change custom colors state. Feature not active.");
				}
				
				#line 9 "src/rambo/modules/CustomColorsModule.hx"
				// The availability check takes no time argument, unlike the activity check above
				// it.
				if (( ! (bool) (this.context.modules.activatedFeatures.isFeatureAvailable("customColors")) )) {
					#line 10 "src/rambo/modules/CustomColorsModule.hx"
					throw haxe.lang.HaxeException.wrap("Can\'t change custom colors state. Feature not available.");
				}
				
			}
		}
		
		
		/// <summary>
		/// The guard runs before the write, so nothing is stored when the feature is inactive or
		/// unavailable and the call throws instead.
		/// </summary>
		public virtual void setRecolorChatMessageState(bool recolor, double time) {
			unchecked {
				#line 13 "src/rambo/modules/CustomColorsModule.hx"
				this.ensureCanChangeState(time);
				#line 14 "src/rambo/modules/CustomColorsModule.hx"
				// The path array names the nested location self, then customColors, then
				// recolorChatMessage, and the bool is stored there.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "customColors", "recolorChatMessage"}), recolor);
			}
		}
		
		
		/// <summary>
		/// Returns true only when the stored flag is not false and the feature is active at the
		/// given time.
		/// </summary>
		public virtual bool getRecolorChatMessageState(double time) {
			unchecked {
				#line 18 "src/rambo/modules/CustomColorsModule.hx"
				object tmp = null;
				#line 18 "src/rambo/modules/CustomColorsModule.hx"
				// The lookup walks self, then customColors, then recolorChatMessage; a missing
				// object at any step yields null, not an error.
				object value = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
				#line 18 "src/rambo/modules/CustomColorsModule.hx"
				if ((value != null)) {
					#line 18 "src/rambo/modules/CustomColorsModule.hx"
					tmp = haxe.lang.Runtime.getField(value, "customColors", 1176771649, true);
				}
				else {
					#line 18 "src/rambo/modules/CustomColorsModule.hx"
					tmp = null;
				}
				
				#line 18 "src/rambo/modules/CustomColorsModule.hx"
				object tmp1 = null;
				#line 18 "src/rambo/modules/CustomColorsModule.hx"
				if ((tmp != null)) {
					#line 18 "src/rambo/modules/CustomColorsModule.hx"
					tmp1 = haxe.lang.Runtime.getField(tmp, "recolorChatMessage", 980315871, true);
				}
				else {
					#line 18 "src/rambo/modules/CustomColorsModule.hx"
					tmp1 = null;
				}
				
				#line 18 "src/rambo/modules/CustomColorsModule.hx"
				// A missing flag counts as true, so a player who never set the flag gets recolored
				// whenever the feature is active. Stored false returns false at once; stored true
				// or null falls through to the activity check.
				if (( ! ((tmp1 != null) ? global::haxe.lang.Runtime.toBool(tmp1) : true) )) {
					#line 19 "src/rambo/modules/CustomColorsModule.hx"
					return false;
				}
				
				#line 21 "src/rambo/modules/CustomColorsModule.hx"
				// The final answer depends on time: the same stored flag can give true at one time
				// and false at another.
				return this.context.modules.activatedFeatures.isFeatureActive("customColors", time);
			}
		}
		
		
		/// <summary>
		/// Returns the chat color id from defs when recoloring is on, otherwise the default string,
		/// which is null.
		/// </summary>
		public virtual string getChatMessageColorId(double time) {
			unchecked {
				#line 25 "src/rambo/modules/CustomColorsModule.hx"
				if (this.getRecolorChatMessageState(time)) {
					#line 26 "src/rambo/modules/CustomColorsModule.hx"
					// The def is read only on the recolor path, so a missing def causes no error
					// while recoloring is off.
					object tmp = this.context.defs._get(new global::haxe.root.Array(new object[]{"activatedFeatures", "features", "customColors"}));
					#line 26 "src/rambo/modules/CustomColorsModule.hx"
					#line 26 "src/rambo/modules/CustomColorsModule.hx"
					if ((tmp != null)) {
					}
					else {
						#line 26 "src/rambo/modules/CustomColorsModule.hx"
						// Throws when recoloring is on but the customColors def is absent.
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/CustomColorsModule.hx:14: characters 16-95)");
					}
					
					#line 26 "src/rambo/modules/CustomColorsModule.hx"
					// Casts the def with CastTools.to_CustomColorsDef and reads its
					// chatMessageColor field as a string.
					return global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(CastTools.to_CustomColorsDef(tmp), "chatMessageColor", 1439557908, true));
				}
				
				#line 28 "src/rambo/modules/CustomColorsModule.hx"
				return default(string);
			}
		}
		
		
		/// <summary>
		/// Dynamic field write by name hash; only context is handled here, and every other hash
		/// goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 427267567:
					{
						// The C# cast throws InvalidCastException if the value is not a Context.
						this.context = ((global::evtedor.Context) (value) );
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
		/// Dynamic field read by hash: context returns the field, each method name returns a
		/// Closure bound to this instance, and unknown hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 427267567:
					{
						return this.context;
					}
					
					
					case 855906373:
					{
						return new global::haxe.lang.Closure(this, "getChatMessageColorId", 855906373);
					}
					
					
					case 1478813884:
					{
						return new global::haxe.lang.Closure(this, "getRecolorChatMessageState", 1478813884);
					}
					
					
					case 934915888:
					{
						return new global::haxe.lang.Closure(this, "setRecolorChatMessageState", 934915888);
					}
					
					
					case 1475376815:
					{
						return new global::haxe.lang.Closure(this, "ensureCanChangeState", 1475376815);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call by hash. Arguments are converted from dynargs in order; a method that
		/// returns nothing breaks out of the switch and the call returns null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 855906373:
					{
						return this.getChatMessageColorId(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 1478813884:
					{
						return this.getRecolorChatMessageState(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 934915888:
					{
						// The first argument becomes the bool flag and the second becomes the
						// time, matching the order of the parameters.
						this.setRecolorChatMessageState(global::haxe.lang.Runtime.toBool(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
						break;
					}
					
					
					case 1475376815:
					{
						this.ensureCanChangeState(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return null;
			}
		}
		
		
		/// <summary>
		/// Adds this class's one instance field name ahead of the base class names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
	}
}

namespace evtedor.modules {
	/// <summary>
	/// Runs a daily reward chain. Per-player state sits in storage at self.dailyRewardsChainData,
	/// with claimedIds, streakCount and lastUpdateTime. The defs entry dailyRewardsChain holds
	/// rewardTable, which maps numeric day keys to reward ids, and rewards, which maps ids to
	/// grants. updateDailyRewardChain creates the chain and caches the largest table key.
	/// claimReward and the getters that require the chain throw until the chain exists.
	/// </summary>
	public class DailyRewardsModule : haxe.lang.HxObject {
		/// <summary>
		/// Builds an instance with no fields set, so _rewardTableMaxKey stays 0 rather than the -1
		/// sentinel the main constructor sets.
		/// </summary>
		public DailyRewardsModule(haxe.lang.EmptyObject empty) {
		}
		
		
		public DailyRewardsModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.PlayerModule player, evtedor.modules.chests.ChestsModule chestModule, evtedor.modules.heroes.HeroesModule heroes, evtedor.modules.ConsumablesModule consumables, evtedor.modules.TimeZoneModule timeZone) {
			unchecked {
				#line 14 "src/rambo/modules/DailyRewardsModule.hx"
				global::evtedor.modules.DailyRewardsModule.__hx_ctor_rambo_modules_DailyRewardsModule(this, storage, defs, player, chestModule, heroes, consumables, timeZone);
			}
		}
		
		
		/// <summary>
		/// Sets _rewardTableMaxKey to the -1 sentinel before storing the collaborators;
		/// updateDailyRewardChain uses this value to know that the key has not been computed yet.
		/// </summary>
		protected static void __hx_ctor_rambo_modules_DailyRewardsModule(evtedor.modules.DailyRewardsModule __hx_this, evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.PlayerModule player, evtedor.modules.chests.ChestsModule chestModule, evtedor.modules.heroes.HeroesModule heroes, evtedor.modules.ConsumablesModule consumables, evtedor.modules.TimeZoneModule timeZone) {
			unchecked {
				#line 3 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this._rewardTableMaxKey = -1;
				#line 15 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this.storage = storage;
				#line 16 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this.defs = defs;
				#line 17 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this.player = player;
				#line 18 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this.chestModule = chestModule;
				#line 19 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this.heroes = heroes;
				#line 20 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this.consumables = consumables;
				#line 21 "src/rambo/modules/DailyRewardsModule.hx"
				__hx_this.timeZone = timeZone;
			}
			#line default
		}
		
		
		/// <summary>
		/// Cached largest numeric key of rewardTable; -1 means not computed. It is filled once by
		/// updateDailyRewardChain and never recomputed, so changes to the defs table after that are
		/// not seen by this instance.
		/// </summary>
		public int _rewardTableMaxKey;
		
		/// <summary>
		/// Player data store; every read and write of chain state goes through its data field and
		/// its _set method.
		/// </summary>
		public evtedor.core.DataStorage storage;
		
		/// <summary>
		/// Read-only definitions, looked up by path arrays such as dailyRewardsChain, rewards, and
		/// an id.
		/// </summary>
		public evtedor.core.DefStorage defs;
		
		public evtedor.modules.PlayerModule player;
		
		public evtedor.modules.chests.ChestsModule chestModule;
		
		public evtedor.modules.heroes.HeroesModule heroes;
		
		public evtedor.modules.ConsumablesModule consumables;
		
		public evtedor.modules.TimeZoneModule timeZone;
		
		/// <summary>
		/// Creates the chain on first call, or else advances streakCount by one when no reward is
		/// waiting and at least one day has passed since lastUpdateTime. Both branches use the same
		/// start-of-day value.
		/// </summary>
		public virtual void updateDailyRewardChain(double time) {
			unchecked {
				#line 26 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp = null;
				#line 26 "src/rambo/modules/DailyRewardsModule.hx"
				object value = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 26 "src/rambo/modules/DailyRewardsModule.hx"
				if ((value != null)) {
					#line 26 "src/rambo/modules/DailyRewardsModule.hx"
					tmp = haxe.lang.Runtime.getField(value, "tzOffset", 1357535673, true);
				}
				else {
					#line 26 "src/rambo/modules/DailyRewardsModule.hx"
					tmp = null;
				}
				
				#line 26 "src/rambo/modules/DailyRewardsModule.hx"
				// A missing tzOffset counts as 0, so days are then counted from UTC midnight.
				double tzOffset = ((tmp != null)) ? (global::haxe.lang.Runtime.toDouble(tmp)) : 0.0;
				#line 27 "src/rambo/modules/DailyRewardsModule.hx"
				// Rounds time down to the start of the local day, in the same units as time. For
				// example, time 100,000,000 with offset 3,600,000 gives 103,600,000 minus
				// (103,600,000 mod 86,400,000 = 17,200,000) minus 3,600,000, which is 82,800,000.
				// The +0.5 before Floor snaps the value to a whole number.
				double startOfDayTime = global::System.Math.Floor(((double) ((time + tzOffset - (time + tzOffset) % 8.64e+07 - tzOffset + 0.5)) ));
				#line 30 "src/rambo/modules/DailyRewardsModule.hx"
				object dailyRewardsChainDef = this.defs._get(new global::haxe.root.Array(new object[]{"dailyRewardsChain"}));
				#line 31 "src/rambo/modules/DailyRewardsModule.hx"
				// The maximum key is computed only while the sentinel is still in place.
				if ((this._rewardTableMaxKey == -1)) {
					#line 32 "src/rambo/modules/DailyRewardsModule.hx"
					// Reflect.fields returns the keys as strings with no order promised, so they
					// are sorted next.
					global::haxe.root.Array rewardTableKeys = global::haxe.root.Reflect.fields(haxe.lang.Runtime.getField(dailyRewardsChainDef, "rewardTable", 420624927, true));
					#line 34 "src/rambo/modules/DailyRewardsModule.hx"
					// Reuses the shared comparator instance and creates and stores it on first
					// use.
					global::evtedor.modules.DailyRewardsModule_updateDailyRewardChain_36__Fun compareKeys = global::evtedor.modules.DailyRewardsModule_updateDailyRewardChain_36__Fun.__hx_current;
					#line 34 "src/rambo/modules/DailyRewardsModule.hx"
					if ((compareKeys == null)) {
						#line 34 "src/rambo/modules/DailyRewardsModule.hx"
						compareKeys = new global::evtedor.modules.DailyRewardsModule_updateDailyRewardChain_36__Fun();
						#line 34 "src/rambo/modules/DailyRewardsModule.hx"
						global::evtedor.modules.DailyRewardsModule_updateDailyRewardChain_36__Fun.__hx_current = compareKeys;
					}
					
					#line 34 "src/rambo/modules/DailyRewardsModule.hx"
					// Sorts numerically, not as text; as text, "7" would sort after "10" and the
					// wrong maximum would be taken.
					rewardTableKeys.sort(compareKeys);
					#line 37 "src/rambo/modules/DailyRewardsModule.hx"
					// pop takes the last key, which is the largest after the sort. For keys "2",
					// "10" and "7", the sort gives 2, 7, 10, and 10 is cached.
					this._rewardTableMaxKey = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(global::haxe.lang.Runtime.toString(rewardTableKeys.pop())));
				}
				
				#line 40 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 40 "src/rambo/modules/DailyRewardsModule.hx"
				// No chain yet: start one instead of advancing a streak.
				if (( ((tmp1 != null) ? (haxe.lang.Runtime.getField(tmp1, "dailyRewardsChainData", 532406016, true)) : default(object)) == null )) {
					#line 41 "src/rambo/modules/DailyRewardsModule.hx"
					object tmp2 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					#line 41 "src/rambo/modules/DailyRewardsModule.hx"
					if (( ((tmp2 != null) ? (haxe.lang.Runtime.getField(tmp2, "dailyRewardsChainData", 532406016, true)) : default(object)) != null )) {
						#line 42 "src/rambo/modules/DailyRewardsModule.hx"
						return ;
					}
					
					#line 45 "src/rambo/modules/DailyRewardsModule.hx"
					object chainData = default(object);
					#line 45 "src/rambo/modules/DailyRewardsModule.hx"
					// The new chain has an empty claimedIds array, streakCount 1 and
					// lastUpdateTime at today's start. The hashes match the claimedIds,
					// streakCount and lastUpdateTime reads made elsewhere in this class.
					chainData = new global::haxe.lang.DynamicObject(new int[]{331323421}, new object[]{new global::haxe.root.Array()}, new int[]{1836226417, 2033732780}, new double[]{1.0, startOfDayTime});
					#line 45 "src/rambo/modules/DailyRewardsModule.hx"
					this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyRewardsChainData"}), chainData);
				}
				 else {
					#line 50 "src/rambo/modules/DailyRewardsModule.hx"
					// The streak does not grow while any reward is claimable, so the player must
					// claim before the count moves on.
					if ((this.getAvailableRewards().length > 0)) {
						#line 52 "src/rambo/modules/DailyRewardsModule.hx"
						return ;
					}
					
					#line 55 "src/rambo/modules/DailyRewardsModule.hx"
					object tmp3 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					#line 55 "src/rambo/modules/DailyRewardsModule.hx"
					object temp = default(object);
					#line 55 "src/rambo/modules/DailyRewardsModule.hx"
					object tmp4 = ((tmp3 != null) ? (haxe.lang.Runtime.getField(tmp3, "dailyRewardsChainData", 532406016, true)) : default(object));
					#line 55 "src/rambo/modules/DailyRewardsModule.hx"
					if ((tmp4 != null)) {
						#line 55 "src/rambo/modules/DailyRewardsModule.hx"
						temp = tmp4;
					}
					else {
						#line 55 "src/rambo/modules/DailyRewardsModule.hx"
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/DailyRewardsModule.hx:46: characters 24-70)");
					}
					
					#line 57 "src/rambo/modules/DailyRewardsModule.hx"
					// Advances only when at least one full day separates today's start from
					// lastUpdateTime. It adds one even when several days have passed: with
					// lastUpdateTime 0 and today's start at 172,800,000, streakCount goes up by
					// one, not two.
					if (( (startOfDayTime - haxe.lang.Runtime.getField_f(temp, "lastUpdateTime", 2033732780, true)) >= 8.64e+07 )) {
						#line 58 "src/rambo/modules/DailyRewardsModule.hx"
						// The new count is the old count truncated to int plus one.
						this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyRewardsChainData", "streakCount"}), ((int) (haxe.lang.Runtime.getField_f(temp, "streakCount", 1836226417, true)) + 1 ));
						#line 59 "src/rambo/modules/DailyRewardsModule.hx"
						// Moving lastUpdateTime to today means the next increment needs another
						// full day to pass.
						this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyRewardsChainData", "lastUpdateTime"}), startOfDayTime);
					}
					
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Grants the reward under one table key and returns the drop entries for hero parts,
		/// consumables and heroes. It throws if the chain is missing, the key is not claimable, or
		/// the def lookups fail.
		/// </summary>
		public virtual global::haxe.root.Array claimReward(string rewardKeyInTable, double time) {
			unchecked {
				#line 64 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 64 "src/rambo/modules/DailyRewardsModule.hx"
				// Nothing is read or written before this check, so a missing chain fails with no
				// side effects.
				if (( ((tmp != null) ? (haxe.lang.Runtime.getField(tmp, "dailyRewardsChainData", 532406016, true)) : default(object)) == null )) {
					#line 65 "src/rambo/modules/DailyRewardsModule.hx"
					throw haxe.lang.HaxeException.wrap("DailyRewardsChainData is null!");
				}
				
				#line 67 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 67 "src/rambo/modules/DailyRewardsModule.hx"
				object dailyRewardsChainData = default(object);
				#line 67 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp2 = ((tmp1 != null) ? (haxe.lang.Runtime.getField(tmp1, "dailyRewardsChainData", 532406016, true)) : default(object));
				#line 67 "src/rambo/modules/DailyRewardsModule.hx"
				if ((tmp2 != null)) {
					#line 67 "src/rambo/modules/DailyRewardsModule.hx"
					dailyRewardsChainData = tmp2;
				}
				else {
					#line 67 "src/rambo/modules/DailyRewardsModule.hx"
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/DailyRewardsModule.hx:57: characters 23-69)");
				}
				
				#line 71 "src/rambo/modules/DailyRewardsModule.hx"
				// Claimability is computed afresh from storage and defs, so the check reflects the
				// current claimedIds and streakCount.
				global::haxe.root.Array availableKeys = this.getAvailableRewards();
				#line 73 "src/rambo/modules/DailyRewardsModule.hx"
				// Rejects any key not in the list, including keys already claimed and keys above
				// streakCount; an empty list always fails.
				if (( (availableKeys.length <= 0) || ( availableKeys.indexOf(rewardKeyInTable, default(object)) == -1 ) )) {
					#line 74 "src/rambo/modules/DailyRewardsModule.hx"
					throw haxe.lang.HaxeException.wrap("Reward is not available to claim!");
				}
				
				#line 77 "src/rambo/modules/DailyRewardsModule.hx"
				global::haxe.root.Array dropList = new global::haxe.root.Array();
				#line 78 "src/rambo/modules/DailyRewardsModule.hx"
				// Works on the result of CopyObject.copyObjectDynamic rather than on the stored
				// array, and the list with the new key is written back through _set below.
				global::haxe.root.Array claimedIds = ((global::haxe.root.Array) (global::evtedor.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (haxe.lang.Runtime.getField(dailyRewardsChainData, "claimedIds", 331323421, true)) ))) );
				#line 79 "src/rambo/modules/DailyRewardsModule.hx"
				// Stores the key as an int; getAvailableRewards compares claimedIds against parsed
				// ints, so the string "3" is recorded as 3.
				claimedIds.push(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(rewardKeyInTable)));
				#line 82 "src/rambo/modules/DailyRewardsModule.hx"
				// The table key maps to a reward id, which then indexes dailyRewardsChain.rewards.
				string rewardId = global::haxe.lang.Runtime.toString(this.defs._get(new global::haxe.root.Array(new object[]{"dailyRewardsChain", "rewardTable", rewardKeyInTable})));
				#line 83 "src/rambo/modules/DailyRewardsModule.hx"
				#line 83 "src/rambo/modules/DailyRewardsModule.hx"
				if ((rewardId != null)) {
				}
				else {
					#line 83 "src/rambo/modules/DailyRewardsModule.hx"
					// Both def lookups fail before any storage write or grant takes place.
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/DailyRewardsModule.hx:68: characters 28-92)");
				}
				
				#line 85 "src/rambo/modules/DailyRewardsModule.hx"
				object rewardDef = this.defs._get(new global::haxe.root.Array(new object[]{"dailyRewardsChain", "rewards", rewardId}));
				#line 86 "src/rambo/modules/DailyRewardsModule.hx"
				#line 86 "src/rambo/modules/DailyRewardsModule.hx"
				if ((rewardDef != null)) {
				}
				else {
					#line 86 "src/rambo/modules/DailyRewardsModule.hx"
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/DailyRewardsModule.hx:69: characters 26-78)");
				}
				
				#line 88 "src/rambo/modules/DailyRewardsModule.hx"
				// claimedIds is written before any grant runs, so every grant below happens with
				// the key already marked as claimed.
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyRewardsChainData", "claimedIds"}), claimedIds);
				#line 91 "src/rambo/modules/DailyRewardsModule.hx"
				// Each reward category is optional; a null field skips that category.
				object rewardChests = haxe.lang.Runtime.getField(rewardDef, "chests", 974865042, true);
				#line 91 "src/rambo/modules/DailyRewardsModule.hx"
				#line 91 "src/rambo/modules/DailyRewardsModule.hx"
				if ((rewardChests != null)) {
					#line 92 "src/rambo/modules/DailyRewardsModule.hx"
					{
						#line 92 "src/rambo/modules/DailyRewardsModule.hx"
						int _g = 0;
						#line 92 "src/rambo/modules/DailyRewardsModule.hx"
						// orderedKeys fixes the order in which the ids of each map are visited.
						global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rewardChests);
						#line 92 "src/rambo/modules/DailyRewardsModule.hx"
						while ((_g < _g1.length)) {
							#line 92 "src/rambo/modules/DailyRewardsModule.hx"
							string chestDefId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
							#line 92 "src/rambo/modules/DailyRewardsModule.hx"
							 ++_g;
							#line 93 "src/rambo/modules/DailyRewardsModule.hx"
							// Chests go to chestModule with their count converted to int and a
							// one-field option object set to true. They add no drop entry, so the
							// returned list does not show them.
							this.chestModule.addChests(chestDefId, time, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(rewardChests, chestDefId)), new global::haxe.lang.DynamicObject(new int[]{1085880360}, new object[]{true}, new int[]{}, new double[]{}));
						}
						
					}
					
				}
				
				#line 97 "src/rambo/modules/DailyRewardsModule.hx"
				object rewardHeroParts = haxe.lang.Runtime.getField(rewardDef, "heroParts", 2041093830, true);
				#line 98 "src/rambo/modules/DailyRewardsModule.hx"
				#line 98 "src/rambo/modules/DailyRewardsModule.hx"
				if ((rewardHeroParts != null)) {
					#line 99 "src/rambo/modules/DailyRewardsModule.hx"
					{
						#line 99 "src/rambo/modules/DailyRewardsModule.hx"
						int _g2 = 0;
						#line 99 "src/rambo/modules/DailyRewardsModule.hx"
						global::haxe.root.Array _g11 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rewardHeroParts);
						#line 99 "src/rambo/modules/DailyRewardsModule.hx"
						while ((_g2 < _g11.length)) {
							#line 99 "src/rambo/modules/DailyRewardsModule.hx"
							string heroId = global::haxe.lang.Runtime.toString(_g11.__get(_g2));
							#line 99 "src/rambo/modules/DailyRewardsModule.hx"
							 ++_g2;
							#line 100 "src/rambo/modules/DailyRewardsModule.hx"
							// Adds the parts for each hero id, then converts the result for the
							// drop list.
							object res = this.heroes.addHeroParts(heroId, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(rewardHeroParts, heroId)), new global::haxe.lang.DynamicObject(new int[]{1085880360}, new object[]{true}, new int[]{}, new double[]{}), time);
							#line 102 "src/rambo/modules/DailyRewardsModule.hx"
							object drop = default(object);
							#line 102 "src/rambo/modules/DailyRewardsModule.hx"
							// The int read from the result's heroId field, the string key and the
							// raw result are all passed to convertAddHeroPartsResult, and the
							// converted value is wrapped in a one-field drop object.
							object convertedRes = this.heroes.convertAddHeroPartsResult(((int) (haxe.lang.Runtime.getField_f(res, "heroId", 138734197, true)) ), heroId, res);
							#line 102 "src/rambo/modules/DailyRewardsModule.hx"
							drop = new global::haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{convertedRes}, new int[]{}, new double[]{});
							#line 103 "src/rambo/modules/DailyRewardsModule.hx"
							dropList.push(drop);
						}
						
					}
					
				}
				
				#line 105 "src/rambo/modules/DailyRewardsModule.hx"
				object rewardConsumables = haxe.lang.Runtime.getField(rewardDef, "consumables", 1021241968, true);
				#line 105 "src/rambo/modules/DailyRewardsModule.hx"
				#line 105 "src/rambo/modules/DailyRewardsModule.hx"
				// For each consumable, the drop entry is built and pushed before the quantity is
				// added to the player.
				if ((rewardConsumables != null)) {
					#line 106 "src/rambo/modules/DailyRewardsModule.hx"
					{
						#line 106 "src/rambo/modules/DailyRewardsModule.hx"
						int _g3 = 0;
						#line 106 "src/rambo/modules/DailyRewardsModule.hx"
						global::haxe.root.Array _g12 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rewardConsumables);
						#line 106 "src/rambo/modules/DailyRewardsModule.hx"
						while ((_g3 < _g12.length)) {
							#line 106 "src/rambo/modules/DailyRewardsModule.hx"
							string consumableId = global::haxe.lang.Runtime.toString(_g12.__get(_g3));
							#line 106 "src/rambo/modules/DailyRewardsModule.hx"
							 ++_g3;
							#line 107 "src/rambo/modules/DailyRewardsModule.hx"
							object quantity = global::haxe.root.Reflect.field(rewardConsumables, consumableId);
							#line 109 "src/rambo/modules/DailyRewardsModule.hx"
							object drop1 = default(object);
							#line 109 "src/rambo/modules/DailyRewardsModule.hx"
							// The drop keeps the quantity value as stored in defs, while
							// addOneConsumable receives it converted to int.
							object drop2 = ((object) (new global::haxe.lang.DynamicObject(new int[]{1248019663, 1461859584}, new object[]{quantity, consumableId}, new int[]{}, new double[]{})) );
							#line 108 "src/rambo/modules/DailyRewardsModule.hx"
							drop1 = new global::haxe.lang.DynamicObject(new int[]{1380487884}, new object[]{drop2}, new int[]{}, new double[]{});
							#line 113 "src/rambo/modules/DailyRewardsModule.hx"
							dropList.push(drop1);
							#line 116 "src/rambo/modules/DailyRewardsModule.hx"
							// Tagged with ResourceChangeReason.DailyReward so the change is
							// recorded under that reason.
							this.consumables.addOneConsumable(consumableId, global::haxe.lang.Runtime.toInt(quantity), global::evtedor.ResourceChangeReason.DailyReward);
						}
						
					}
					
				}
				
				#line 120 "src/rambo/modules/DailyRewardsModule.hx"
				// heroes is an array of entries with a defId and an optional boost, not a map like
				// the other categories.
				global::haxe.root.Array rewardHeroes = ((global::haxe.root.Array) (haxe.lang.Runtime.getField(rewardDef, "heroes", 138740456, true)) );
				#line 121 "src/rambo/modules/DailyRewardsModule.hx"
				#line 121 "src/rambo/modules/DailyRewardsModule.hx"
				if ((rewardHeroes != null)) {
					#line 124 "src/rambo/modules/DailyRewardsModule.hx"
					{
						#line 124 "src/rambo/modules/DailyRewardsModule.hx"
						int _g4 = 0;
						#line 124 "src/rambo/modules/DailyRewardsModule.hx"
						while ((_g4 < rewardHeroes.length)) {
							#line 124 "src/rambo/modules/DailyRewardsModule.hx"
							object rewardHero = rewardHeroes.__get(_g4);
							#line 124 "src/rambo/modules/DailyRewardsModule.hx"
							 ++_g4;
							#line 125 "src/rambo/modules/DailyRewardsModule.hx"
							object boost = haxe.lang.Runtime.getField(rewardHero, "boost", 922232611, true);
							#line 126 "src/rambo/modules/DailyRewardsModule.hx"
							object drop3 = default(object);
							#line 127 "src/rambo/modules/DailyRewardsModule.hx"
							int heroId1 = default(int);
							#line 130 "src/rambo/modules/DailyRewardsModule.hx"
							// The boost is passed through when present and null otherwise.
							heroId1 = this.heroes.addHero(global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(rewardHero, "defId", 1461859584, true)), new global::haxe.lang.DynamicObject(new int[]{1085880360}, new object[]{true}, new int[]{}, new double[]{}), time, ((boost != null)) ? (boost) : default(object));
							#line 126 "src/rambo/modules/DailyRewardsModule.hx"
							// The drop holds the int id returned by addHero, stored as a double
							// field.
							drop3 = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1158363130}, new double[]{((double) (heroId1) )});
							#line 132 "src/rambo/modules/DailyRewardsModule.hx"
							dropList.push(drop3);
						}
						
					}
					
				}
				
				#line 134 "src/rambo/modules/DailyRewardsModule.hx"
				// Resources are passed whole to player.addResources with the DailyReward reason
				// and add no drop entry.
				object rewardResources = haxe.lang.Runtime.getField(rewardDef, "resources", 967890917, true);
				#line 135 "src/rambo/modules/DailyRewardsModule.hx"
				#line 135 "src/rambo/modules/DailyRewardsModule.hx"
				if ((rewardResources != null)) {
					#line 136 "src/rambo/modules/DailyRewardsModule.hx"
					this.player.addResources(rewardResources, global::evtedor.ResourceChangeReason.DailyReward);
				}
				
				#line 138 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp3 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 138 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp4 = ((tmp3 != null) ? (haxe.lang.Runtime.getField(tmp3, "tzOffset", 1357535673, true)) : default(object));
				#line 138 "src/rambo/modules/DailyRewardsModule.hx"
				double tzOffset = ((tmp4 != null)) ? (global::haxe.lang.Runtime.toDouble(tmp4)) : 0.0;
				#line 139 "src/rambo/modules/DailyRewardsModule.hx"
				// Same start-of-day calculation as in updateDailyRewardChain, with a missing
				// tzOffset counted as 0.
				double startOfDayTime = global::System.Math.Floor(((double) ((time + tzOffset - (time + tzOffset) % 8.64e+07 - tzOffset + 0.5)) ));
				#line 141 "src/rambo/modules/DailyRewardsModule.hx"
				// Resetting lastUpdateTime to today's start after a claim restarts the one-day
				// wait that updateDailyRewardChain and getTimeForNextStreakCountDay measure.
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "dailyRewardsChainData", "lastUpdateTime"}), startOfDayTime);
				#line 142 "src/rambo/modules/DailyRewardsModule.hx"
				// The returned order is all hero-part drops, then consumable drops, then hero
				// drops.
				return dropList;
			}
		}
		
		
		/// <summary>
		/// Lists the table keys, as strings, that are not yet claimed and do not exceed
		/// streakCount; the list is empty when no chain exists.
		/// </summary>
		public virtual global::haxe.root.Array getAvailableRewards() {
			unchecked {
				#line 145 "src/rambo/modules/DailyRewardsModule.hx"
				global::haxe.root.Array availableKeys = new global::haxe.root.Array();
				#line 146 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 146 "src/rambo/modules/DailyRewardsModule.hx"
				if (( ((tmp != null) ? (haxe.lang.Runtime.getField(tmp, "dailyRewardsChainData", 532406016, true)) : default(object)) != null )) {
					#line 147 "src/rambo/modules/DailyRewardsModule.hx"
					object tmp1 = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
					#line 147 "src/rambo/modules/DailyRewardsModule.hx"
					object dailyRewardsChainData = default(object);
					#line 147 "src/rambo/modules/DailyRewardsModule.hx"
					object tmp2 = ((tmp1 != null) ? (haxe.lang.Runtime.getField(tmp1, "dailyRewardsChainData", 532406016, true)) : default(object));
					#line 147 "src/rambo/modules/DailyRewardsModule.hx"
					if ((tmp2 != null)) {
						#line 147 "src/rambo/modules/DailyRewardsModule.hx"
						dailyRewardsChainData = tmp2;
					}
					else {
						#line 147 "src/rambo/modules/DailyRewardsModule.hx"
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/DailyRewardsModule.hx:110: characters 24-70)");
					}
					
					#line 149 "src/rambo/modules/DailyRewardsModule.hx"
					{
						#line 149 "src/rambo/modules/DailyRewardsModule.hx"
						int _g = 0;
						#line 149 "src/rambo/modules/DailyRewardsModule.hx"
						// Visits every rewardTable key in the order given by orderedKeys, so the
						// result follows that order.
						global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(this.defs._get(new global::haxe.root.Array(new object[]{"dailyRewardsChain"})), "rewardTable", 420624927, true));
						#line 149 "src/rambo/modules/DailyRewardsModule.hx"
						while ((_g < _g1.length)) {
							#line 149 "src/rambo/modules/DailyRewardsModule.hx"
							string rewardId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
							#line 149 "src/rambo/modules/DailyRewardsModule.hx"
							 ++_g;
							#line 153 "src/rambo/modules/DailyRewardsModule.hx"
							// Example: with keys 1, 3 and 5, streakCount 3 and claimedIds [1], key
							// 1 is already claimed, 3 qualifies and 5 is above the streak, so the
							// result is ["3"].
							if (( ( ((global::haxe.root.Array) (haxe.lang.Runtime.getField(dailyRewardsChainData, "claimedIds", 331323421, true)) ).indexOf(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(rewardId)), default(object)) == -1 ) && ( ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(rewardId))) ) <= ((int) (haxe.lang.Runtime.getField_f(dailyRewardsChainData, "streakCount", 1836226417, true)) ) ) )) {
								#line 154 "src/rambo/modules/DailyRewardsModule.hx"
								availableKeys.push(rewardId);
							}
							
						}
						
					}
					
				}
				
				#line 157 "src/rambo/modules/DailyRewardsModule.hx"
				return availableKeys;
			}
		}
		
		
		/// <summary>
		/// Returns the time left until a full day has passed since lastUpdateTime, never less than
		/// 0; it throws when no chain exists.
		/// </summary>
		public virtual double getTimeForNextStreakCountDay(double time) {
			unchecked {
				#line 160 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 160 "src/rambo/modules/DailyRewardsModule.hx"
				object dailyRewardsChainData = default(object);
				#line 160 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp1 = ((tmp != null) ? (haxe.lang.Runtime.getField(tmp, "dailyRewardsChainData", 532406016, true)) : default(object));
				#line 160 "src/rambo/modules/DailyRewardsModule.hx"
				if ((tmp1 != null)) {
					#line 160 "src/rambo/modules/DailyRewardsModule.hx"
					dailyRewardsChainData = tmp1;
				}
				else {
					#line 160 "src/rambo/modules/DailyRewardsModule.hx"
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/DailyRewardsModule.hx:120: characters 20-66)");
				}
				
				#line 161 "src/rambo/modules/DailyRewardsModule.hx"
				// Measured from the raw time, not the start of the day. For example,
				// lastUpdateTime 82,800,000 and time 100,000,000 give 86,400,000 - 17,200,000 =
				// 69,200,000.
				double remainingTime = ( 8.64e+07 - ( time - haxe.lang.Runtime.getField_f(dailyRewardsChainData, "lastUpdateTime", 2033732780, true) ) );
				#line 162 "src/rambo/modules/DailyRewardsModule.hx"
				if ((remainingTime > 0)) {
					#line 163 "src/rambo/modules/DailyRewardsModule.hx"
					return remainingTime;
				}
				
				#line 164 "src/rambo/modules/DailyRewardsModule.hx"
				// Returns 0 once a full day or more has passed.
				return 0;
			}
		}
		
		
		/// <summary>
		/// Returns how many more streak days are needed to reach the next table key above
		/// streakCount, never less than 1; it throws when no chain exists.
		/// </summary>
		public virtual int getDaysForNextReward() {
			unchecked {
				#line 167 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp = haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
				#line 167 "src/rambo/modules/DailyRewardsModule.hx"
				object dailyRewardsChainData = default(object);
				#line 167 "src/rambo/modules/DailyRewardsModule.hx"
				object tmp1 = ((tmp != null) ? (haxe.lang.Runtime.getField(tmp, "dailyRewardsChainData", 532406016, true)) : default(object));
				#line 167 "src/rambo/modules/DailyRewardsModule.hx"
				if ((tmp1 != null)) {
					#line 167 "src/rambo/modules/DailyRewardsModule.hx"
					dailyRewardsChainData = tmp1;
				}
				else {
					#line 167 "src/rambo/modules/DailyRewardsModule.hx"
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/DailyRewardsModule.hx:125: characters 20-66)");
				}
				
				#line 169 "src/rambo/modules/DailyRewardsModule.hx"
				object dailyRewardsChainDef = this.defs._get(new global::haxe.root.Array(new object[]{"dailyRewardsChain"}));
				#line 170 "src/rambo/modules/DailyRewardsModule.hx"
				// The search starts from the cached maximum, which updateDailyRewardChain fills
				// in; it is -1 until then.
				int nextRewardKeyInTable = this._rewardTableMaxKey;
				#line 172 "src/rambo/modules/DailyRewardsModule.hx"
				{
					#line 172 "src/rambo/modules/DailyRewardsModule.hx"
					int _g = 0;
					#line 172 "src/rambo/modules/DailyRewardsModule.hx"
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(haxe.lang.Runtime.getField(dailyRewardsChainDef, "rewardTable", 420624927, true));
					#line 172 "src/rambo/modules/DailyRewardsModule.hx"
					while ((_g < _g1.length)) {
						#line 172 "src/rambo/modules/DailyRewardsModule.hx"
						string rewardKeyInTable = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						#line 172 "src/rambo/modules/DailyRewardsModule.hx"
						 ++_g;
						#line 173 "src/rambo/modules/DailyRewardsModule.hx"
						// Keeps the smallest key that is above streakCount and below the current
						// candidate.
						if (( ( ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(rewardKeyInTable))) ) < nextRewardKeyInTable ) && ( ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(rewardKeyInTable))) ) > ((int) (haxe.lang.Runtime.getField_f(dailyRewardsChainData, "streakCount", 1836226417, true)) ) ) )) {
							#line 174 "src/rambo/modules/DailyRewardsModule.hx"
							nextRewardKeyInTable = ((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(rewardKeyInTable))) );
						}
						
					}
					
				}
				
				#line 177 "src/rambo/modules/DailyRewardsModule.hx"
				// Example: with keys 1, 3, 5 and 7, a maximum of 7 and streakCount 3, the
				// candidate drops to 5 and the result is 2. With streakCount 6, no key lies
				// strictly between, so 7 - 6 = 1.
				int timeTilNextReward = ( nextRewardKeyInTable - ((int) (haxe.lang.Runtime.getField_f(dailyRewardsChainData, "streakCount", 1836226417, true)) ) );
				#line 179 "src/rambo/modules/DailyRewardsModule.hx"
				// With a streak at or past the maximum, the difference is zero or negative and the
				// method returns 1; for example, streakCount 9 with maximum 7 gives -2, which
				// becomes 1.
				if ((timeTilNextReward >= 1.0)) {
					#line 180 "src/rambo/modules/DailyRewardsModule.hx"
					return timeTilNextReward;
				}
				
				#line 181 "src/rambo/modules/DailyRewardsModule.hx"
				return 1;
			}
		}
		
		
		/// <summary>
		/// Dynamic write of a double: only _rewardTableMaxKey takes this path, truncated to int;
		/// other hashes go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1586276763:
					{
						this._rewardTableMaxKey = ((int) (value) );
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
		/// Dynamic write of an object: each collaborator hash casts the value to its class, and the
		/// C# cast throws if the type does not match.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1901733081:
					{
						this.timeZone = ((global::evtedor.modules.TimeZoneModule) (value) );
						return value;
					}
					
					
					case 1021241968:
					{
						this.consumables = ((global::evtedor.modules.ConsumablesModule) (value) );
						return value;
					}
					
					
					case 138740456:
					{
						this.heroes = ((global::evtedor.modules.heroes.HeroesModule) (value) );
						return value;
					}
					
					
					case 743265869:
					{
						this.chestModule = ((global::evtedor.modules.chests.ChestsModule) (value) );
						return value;
					}
					
					
					case 934865761:
					{
						this.player = ((global::evtedor.modules.PlayerModule) (value) );
						return value;
					}
					
					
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
					
					
					case 1586276763:
					{
						// The key is converted with Runtime.toInt instead of a direct cast, since
						// the value may arrive boxed as any numeric type.
						this._rewardTableMaxKey = global::haxe.lang.Runtime.toInt(value);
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
		/// Dynamic read: fields return their values, method names return a Closure bound to this
		/// instance, and the key comes back boxed.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1901733081:
					{
						return this.timeZone;
					}
					
					
					case 1021241968:
					{
						return this.consumables;
					}
					
					
					case 138740456:
					{
						return this.heroes;
					}
					
					
					case 743265869:
					{
						return this.chestModule;
					}
					
					
					case 934865761:
					{
						return this.player;
					}
					
					
					case 1114002190:
					{
						return this.defs;
					}
					
					
					case 1151917883:
					{
						return this.storage;
					}
					
					
					case 1432958622:
					{
						return new global::haxe.lang.Closure(this, "getDaysForNextReward", 1432958622);
					}
					
					
					case 894463076:
					{
						return new global::haxe.lang.Closure(this, "getTimeForNextStreakCountDay", 894463076);
					}
					
					
					case 1952110609:
					{
						return new global::haxe.lang.Closure(this, "getAvailableRewards", 1952110609);
					}
					
					
					case 1290388491:
					{
						return new global::haxe.lang.Closure(this, "claimReward", 1290388491);
					}
					
					
					case 1233256418:
					{
						return new global::haxe.lang.Closure(this, "updateDailyRewardChain", 1233256418);
					}
					
					
					case 1586276763:
					{
						return this._rewardTableMaxKey;
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic read of a double: only _rewardTableMaxKey is served here, widened from int.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1586276763:
					{
						return ((double) (this._rewardTableMaxKey) );
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call: arguments are converted from dynargs in order, and updateDailyRewardChain
		/// returns null after it runs.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs) {
			unchecked {
				switch (hash) {
					case 1432958622:
					{
						return this.getDaysForNextReward();
					}
					
					
					case 894463076:
					{
						return this.getTimeForNextStreakCountDay(global::haxe.lang.Runtime.toDouble(dynargs[0]));
					}
					
					
					case 1952110609:
					{
						return this.getAvailableRewards();
					}
					
					
					case 1290388491:
					{
						// The first argument is the table key as a string and the second is the
						// time.
						return this.claimReward(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					}
					
					
					case 1233256418:
					{
						this.updateDailyRewardChain(global::haxe.lang.Runtime.toDouble(dynargs[0]));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return null;
			}
		}
		
		
		/// <summary>
		/// Lists every instance field name, the collaborators first and the cached key last, before
		/// the base class names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("timeZone");
			baseArr.push("consumables");
			baseArr.push("heroes");
			baseArr.push("chestModule");
			baseArr.push("player");
			baseArr.push("defs");
			baseArr.push("storage");
			baseArr.push("_rewardTableMaxKey");
			base.__hx_getFields(baseArr);
		}
	}
}

namespace evtedor.modules {
	/// <summary>
	/// Comparator that orders rewardTable keys by their integer value.
	/// </summary>
	public class DailyRewardsModule_updateDailyRewardChain_36__Fun : haxe.lang.Function {
		public DailyRewardsModule_updateDailyRewardChain_36__Fun() : base(2, 1) {
		}
		
		/// <summary>
		/// Shared instance that updateDailyRewardChain creates on first use and reuses after that.
		/// </summary>
		public static evtedor.modules.DailyRewardsModule_updateDailyRewardChain_36__Fun __hx_current;
		
		/// <summary>
		/// a comes from the second argument and b from the first, so compare(b, a) compares the
		/// first key against the second and sorts in ascending order. For "10" and "7", compare(10,
		/// 7) is positive, so "10" sorts after "7".
		/// </summary>
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			string a = ( (__fn_dyn2 == haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float2) ))) : ( global::haxe.lang.Runtime.toString(__fn_dyn2) ) );
			string b = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : ( global::haxe.lang.Runtime.toString(__fn_dyn1) ) );
			return global::haxe.root.Reflect.compare(((object) (((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(b))) )) ), ((object) (((int) (global::haxe.lang.Runtime.toDouble(global::haxe.root.Std.parseInt(a))) )) ));
		}
		
	}
}
