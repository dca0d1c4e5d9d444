/*
 * Answers client questions about game state held in a shared evtedor.Context. Most methods pass
 * the call on to a module under context.modules. The rest read player data from
 * context.storage.data and static definitions from context.defs, walking nested dynamic fields.
 * Where one of those links is missing, a method either returns a default such as 0 or throws a
 * wrapped HaxeException. A few methods combine sources: the reward methods copy a stored battle
 * reward and add bonuses to it, the recruit methods subtract refunds from costs, and the day
 * methods compute day boundaries from the player's timezone offset.
 */
using System;
using haxe.lang;
using haxe.root;


namespace evtedor.client{
	public partial class Queries {
		/// <summary>
		/// Caches several module query objects from context.modules, so the modules must already be
		/// set up when a Queries is built. Later methods reach them either through these fields or
		/// through context again.
		/// </summary>
		public Queries(global::evtedor.Context context) {
			this.context = context;
			this.mapLayout = context.modules.mapLayouts.mapLayoutQuerires;
			this.npcChain = context.modules.npcChain.queries;
			this.heroes = context.modules.heroes.queries;
			this.player = context.modules.player.playerQueries;
			this.research = context.modules.research.queries;
			this.perks = context.modules.perks.queries;
		}
		
		
		/// <summary>
		/// Hands the name to the analytics event maker and returns the event it creates.
		/// </summary>
		public virtual global::evtedor.modules.analytics.DnaEvent createEvent(string name) {
			return this.context.modules.analyticsModule.eventMaker.createEvent(name);
		}
		
		
		/// <summary>
		/// Builds a map item object that exists only as the return value; it is not added to
		/// storage. An unknown defId always throws. Slot validation runs only when the definition
		/// casts to a training ground and slotId is non-null. In every other case the item comes
		/// back with no slotId.
		/// </summary>
		public virtual object createFakeMapItemObject(int itemId, string defId, int x, int y, string slotId) {
			object item = default(object);
			// Position object with x and y stored as numeric fields.
			object position = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (x) ), ((double) (y) )});
			// Info object holding the string "idle" and two numeric fields set to zero.
			object info = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{0.0, 0.0});
			// Item object holding info, position and defId, plus itemId and 0 as numeric fields.
			item = new global::haxe.lang.DynamicObject(new int[]{67859985, 1216652318, 1461859584}, new object[]{info, position, defId}, new int[]{151629774, 1919096196}, new double[]{((double) (itemId) ), ((double) (0) )});
			// The definition is looked up after the item is built. A missing mapItems entry throws
			// before any slot check runs.
			object def = this.context.defs._get(new global::haxe.root.Array(new object[]{@"mapItems", defId}));
			if (( def == default(object) )) {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:78: characters 19-59)") ));
			}
			object trainingGroundDef = global::evtedor.CastTools.as_TrainingGroundDef(def);
			if (((( trainingGroundDef != default(object) ) && (( slotId != default(string) ))))) {
				// A training ground definition without a slotType cannot go into any slot, so it
				// is rejected here.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(trainingGroundDef, @"slotType", 548525016, true)) == default(string) )) {
					throw global::haxe.lang.HaxeException.wrap(((string) (@"Попытка построить в слоте здание не имеющее привязки слоту") ));
				}
				// The player's current map items are needed to check whether the slot is already
				// in use. A missing map or items field throws rather than counting as an empty
				// map.
				object playerGround = global::haxe.lang.Runtime.getField(this.context.storage.data, @"map", 5442204, true);
				object groundItems = ((playerGround != default(object))?(global::haxe.lang.Runtime.getField(playerGround, @"items", 1108126720, true)):((default(object))));
				object items = default(object);
				if (( groundItems != default(object) )) {
					items = groundItems;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:83: characters 28-65)") ));
				}
				{
					int keyIndex = 0;
					global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
					// Scans every placed item. The first item whose slotId equals the requested
					// slot throws, and the message names that item's key. Items without a slotId
					// never match a non-null slotId.
					while (( keyIndex < keys.length )) {
						string key = global::haxe.lang.Runtime.toString(keys.__get(keyIndex));
						 ++keyIndex;
						if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(items, key), @"slotId", 1946687865, true)) == slotId )) {
							throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Слот ", slotId), " уже занят зданием "), key));
						}
					}
				}
				// The slot itself must exist under mapSlots before its type can be compared.
				object groundSlotDef = this.context.defs._get(new global::haxe.root.Array(new object[]{@"mapSlots", slotId}));
				if (( groundSlotDef == default(object) )) {
					throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:89: characters 27-68)") ));
				}
				string defType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(trainingGroundDef, @"slotType", 548525016, true));
				if (( defType == default(string) )) {
					throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:90: characters 36-55)") ));
				}
				// The slot's type must equal the building's slotType. For example, a slot of type
				// "a" and a building with slotType "b" throws, and the message shows both values.
				if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(groundSlotDef, @"type", 1292432058, true)) != defType )) {
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка поставить здание не в тот слот (", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(groundSlotDef, @"type", 1292432058, true))), " != "), defType), ")"));
				}
				// The slot is set only after every check has passed, so a returned item with a
				// slotId has passed all of them.
				global::haxe.lang.Runtime.setField(item, @"slotId", 1946687865, ((object) (slotId) ));
			}
			return item;
		}
		
		
		/// <summary>
		/// Walks every craftBlueprints entry in orderedKeys order. Returns true at the first
		/// blueprint whose resultConsumable equals defId, and false if none does.
		/// </summary>
		public virtual bool isCraftable(string defId) {
			object blueprints = this.context.defs._get(new global::haxe.root.Array(new object[]{@"craftBlueprints"}));
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(blueprints);
				while (( index < keys.length )) {
					string blueprintId = global::haxe.lang.Runtime.toString(keys.__get(index));
					 ++index;
					if (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(blueprints, blueprintId), @"resultConsumable", 1206593504, true)) == defId )) {
						return true;
					}
				}
			}
			return false;
		}
		
		
		public virtual bool isSubscriptionRegistered(string orderId) {
			return this.context.modules.payments.registrator.isSubscriptionRegistered(orderId);
		}
		
		
		public virtual int getExpFromLevel(int level) {
			return this.context.modules.player.getExpFromLevel(level);
		}
		
		
		public virtual int getLevel(int exp) {
			return this.context.modules.player.getLevel(exp);
		}
		
		
		/// <summary>
		/// Goes through context.modules.player.playerQueries directly rather than through the
		/// cached player field.
		/// </summary>
		public virtual int getExpertiseCards(int points) {
			return this.context.modules.player.playerQueries.getExpertiseCards(points);
		}
		
		
		/// <summary>
		/// Reads self.heroBoostConsumables[id] from storage. A missing self, consumables map or
		/// entry gives 0 instead of an error.
		/// </summary>
		public virtual int getConsumableCount(string id) {
			object _self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object consumables = ((_self != default(object))?(global::haxe.lang.Runtime.getField(_self, @"heroBoostConsumables", 758636583, true)):((default(object))));
			object count = ((consumables != default(object))?(global::haxe.root.Reflect.field(consumables, id)):((default(object))));
			if (( count != default(object) )) {
				return global::haxe.lang.Runtime.toInt(count);
			}
			return 0;
		}
		
		
		public virtual bool isAnyLotteryAvailable(double time) {
			return this.context.modules.eventLottery.isAnyLotteryAvailable(time);
		}
		
		
		public virtual string getCurrentLocation(string cellId) {
			return this.context.modules.map.getLocationId(cellId);
		}
		
		
		/// <summary>
		/// Uses the stored tzOffset, or an offset of 0 when self or tzOffset is missing, and
		/// formats it with Utils.formatTimeZone.
		/// </summary>
		public virtual string getTimeZone() {
			object _self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object currentOffset = ((_self != default(object))?(global::haxe.lang.Runtime.getField(_self, @"tzOffset", 1357535673, true)):((default(object))));
			return global::evtedor.Utils.formatTimeZone(((currentOffset != default(object))?(global::haxe.lang.Runtime.toDouble(currentOffset)):(0.0)));
		}
		
		
		/// <summary>
		/// Reads the player's offset with the same fallback to 0 as getTimeZone, then applies the
		/// same formula as getNextDayStartTime.
		/// </summary>
		public virtual double getNextDayStartTimeCurrentOffset(double time) {
			object _self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object currentOffset = ((_self != default(object))?(global::haxe.lang.Runtime.getField(_self, @"tzOffset", 1357535673, true)):((default(object))));
			double offsetTime = ((currentOffset != default(object))?(global::haxe.lang.Runtime.toDouble(currentOffset)):(0.0));
			// TimeZoneModule.DAY is one day in milliseconds. The sum is shifted into local time, cut
			// back to local midnight, shifted back, then one day is added. With offset 10,800,000
			// and time 100,000,000: 110,800,000 % 86,400,000 = 24,400,000, giving midnight
			// 75,600,000 in UTC terms, so the result is 162,000,000. Adding 0.5 before Floor
			// absorbs floating-point error in the subtraction.
			return (System.Math.Floor(((((time + offsetTime) - ((time + offsetTime) % global::evtedor.modules.TimeZoneModule.DAY)) - offsetTime) + 0.5)) + global::evtedor.modules.TimeZoneModule.DAY);
		}
		
		
		/// <summary>
		/// Time left until the next local midnight. In the example above, 162,000,000 - 100,000,000
		/// = 62,000,000. At exactly local midnight the result is a full DAY, not zero.
		/// </summary>
		public virtual double getNextDayRemainingTimeCurrentOffset(double time) {
			return (this.getNextDayStartTimeCurrentOffset(time) - time);
		}
		
		
		/// <summary>
		/// Same computation with the offset passed in. With offset 0 and time 86,400,000, the
		/// remainder is 0, so the result is 86,400,000 + DAY = 172,800,000: at an exact boundary
		/// the next day starts one full day later.
		/// </summary>
		public virtual double getNextDayStartTime(double time, double timeOffset) {
			return (System.Math.Floor(((((time + timeOffset) - ((time + timeOffset) % global::evtedor.modules.TimeZoneModule.DAY)) - timeOffset) + 0.5)) + global::evtedor.modules.TimeZoneModule.DAY);
		}
		
		
		public virtual int getPlayerResourceLimit(string resourceType) {
			return this.context.modules.player.getResourceLimit(resourceType);
		}
		
		
		public virtual int getPlayerSafeResources(string resourceType) {
			return this.context.modules.player.getSafeResources(resourceType);
		}
		
		
		public virtual bool isDailyGiftCollectAvailable() {
			return this.context.modules.dailyGifts.giftAvailable();
		}
		
		
		public virtual double getNextDailyGiftTime(double time) {
			return this.context.modules.dailyGifts.getNextGiftTime(time);
		}
		
		
		public virtual object getPendingDailyGift() {
			return this.context.modules.dailyGifts.getDailyGiftContents();
		}
		
		
		public virtual object getAllAvailableDailyGifts(double time) {
			return this.context.modules.dailyGifts.getAllAvailableDailyGifts(time);
		}
		
		
		public virtual object getHighestTierDailyGifts() {
			return this.context.modules.dailyGifts.getHighestTierDailyGifts();
		}
		
		
		public virtual bool hasAvailableDailyGifts() {
			return this.context.modules.dailyGifts.hasAvailableDailyGifts();
		}
		
		
		public virtual global::haxe.root.Array getAllActivatedGifts(double time) {
			return this.context.modules.dailyGifts.getAllActivatedGiftIds(time);
		}
		
		
		public virtual double getHeroesResourceMultipliersByResType(string resourceType) {
			return this.context.modules.player.getHeroesResourceIncreaseMultiplier(resourceType);
		}
		
		
		public virtual int getPlayerResourceRate(string resourceType) {
			return this.context.modules.player.getResourceRate(resourceType);
		}
		
		
		public virtual object getSpeedUpCost(double remainTime, double duration, string type) {
			// Wraps the exchange module's time cost in a one-key dynamic object under "real".
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) (@"real") ), ((object) (this.context.modules.resourceExchange.exchangeTime(remainTime, duration, type)) ));
		}
		
		
		public virtual object getResourcesCost(object cost, string type) {
			// Keeps only the total of the resource exchange result, truncated to int, and wraps it
			// under "real".
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) (@"real") ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(this.context.modules.resourceExchange.getResourcesCost(cost, type), @"total", 338842564, true)) )) ));
		}
		
		
		public virtual double getSquadHeroRelativeHealth(string squadId, string chainDefId) {
			return this.heroes.getSquadHeroRelativeHealth(squadId, chainDefId);
		}
		
		
		public virtual bool allNpcChainSquadsAreHealthy(string chainDefId) {
			return this.context.modules.npcChain.allSquadsIsHealthy(chainDefId);
		}
		
		
		/// <summary>
		/// Turns the clan module's recruitment into the cost the client shows. When a refund is
		/// present it is subtracted from the cost with ResourceTools.sub. The count is truncated to
		/// int, and the result is a new object holding cost and count.
		/// </summary>
		public virtual object calculateClanWarUnitRecruit(int attackId, int squadId, string unitId) {
			object recruitment = this.context.modules.clan.calculateClanWarUnitRecruit(attackId, squadId, unitId);
			object cost = global::haxe.lang.Runtime.getField(recruitment, @"cost", 1103412813, true);
			object refund = global::haxe.lang.Runtime.getField(recruitment, @"refund", 2146215032, true);
			if (( refund != default(object) )) {
				cost = global::evtedor.ResourceTools.sub(cost, refund);
			}
			int count = ((int) (global::haxe.lang.Runtime.getField_f(recruitment, @"count", 1248019663, true)) );
			return new global::haxe.lang.DynamicObject(new int[]{1103412813}, new object[]{cost}, new int[]{1248019663}, new double[]{((double) (count) )});
		}
		
		
		public virtual object calculateClanWarTroopRecruit(int attackId, object buffer) {
			return this.context.modules.clan.calculateClanWarTroopRecruit(attackId, buffer);
		}
		
		
		/// <summary>
		/// Wraps the raw buffer in a TroopBuffer before handing it to the units module.
		/// </summary>
		public virtual object calculateSquadsTroopRecruitCost(object buffer, bool instant) {
			TroopBuffer buff = new TroopBuffer(buffer);
			return this.context.modules.units.calculateSquadsTroopRecruitCost(buff, instant);
		}
		
		
		/// <summary>
		/// Looks up the training ground by groundId, which is converted to a string key in
		/// map.items, and throws if it is missing. The return shape depends on instant: true gives
		/// a "real" object holding instantCost as int, false gives the resource cost minus any
		/// refund.
		/// </summary>
		public virtual object calculatePlayerSquadsUnitRecruitCost(int groundId, string unitDefId, bool instant) {
			object map = global::haxe.lang.Runtime.getField(this.context.storage.data, @"map", 5442204, true);
			object items = ((map != default(object))?(global::haxe.lang.Runtime.getField(map, @"items", 1108126720, true)):((default(object))));
			object item = ((items != default(object))?(global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(((object) (groundId) )))):((default(object))));
			object groundItem = default(object);
			if (( item != default(object) )) {
				groundItem = item;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:238: characters 22-69)") ));
			}
			object trainingGround = global::evtedor.CastTools.to_TrainingGround(groundItem);
			object playerRecruit = this.context.modules.units.calculatePlayerSquadsUnitRecruit(trainingGround, unitDefId, instant);
			if (instant) {
				return global::haxe.root._DynamicObject.DynamicObject_Impl_.make(((string) (@"real") ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(playerRecruit, @"instantCost", 1552172494, true)) )) ));
			}
			object cost = global::haxe.lang.Runtime.getField(playerRecruit, @"cost", 1103412813, true);
			object refund = global::haxe.lang.Runtime.getField(playerRecruit, @"refund", 2146215032, true);
			if (( refund != default(object) )) {
				cost = global::evtedor.ResourceTools.sub(cost, refund);
			}
			return cost;
		}
		
		
		/// <summary>
		/// Uses the same ground lookup as calculatePlayerSquadsUnitRecruitCost, including the throw
		/// when the item is missing, then asks the units module for the count.
		/// </summary>
		public virtual int calculateUnitRecruitCount(int groundId, string unitDefId) {
			object map = global::haxe.lang.Runtime.getField(this.context.storage.data, @"map", 5442204, true);
			object items = ((map != default(object))?(global::haxe.lang.Runtime.getField(map, @"items", 1108126720, true)):((default(object))));
			object item = ((items != default(object))?(global::haxe.root.Reflect.field(items, global::haxe.root.Std.@string(((object) (groundId) )))):((default(object))));
			object groundItem = default(object);
			if (( item != default(object) )) {
				groundItem = item;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:250: characters 22-69)") ));
			}
			object trainingGround = global::evtedor.CastTools.to_TrainingGround(groundItem);
			return this.context.modules.units.calculateUnitRecruitCount(trainingGround, unitDefId);
		}
		
		
		public virtual int calculateSkipMissionStageCost(string missionType) {
			return this.context.modules.missions.calculateSkipCost(missionType);
		}
		
		
		public virtual int getAvailableContracts() {
			return this.context.modules.contracts.getAvailableContracts();
		}
		
		
		/// <summary>
		/// True when the remaining capacity is below value. With 50 left, value 80 gives true,
		/// while value 50 gives false because an exact fit counts as not filled.
		/// </summary>
		public virtual bool isStorageFilledFor(string resType, int value) {
			return this.context.modules.player.getRemainStorageCapacity(resType) < value;
		}
		
		
		public virtual bool isPrimaryOwnedMap() {
			return this.context.modules.map.isPrimaryOwnedMap();
		}
		
		
		public virtual bool isCellLocked(string cellId) {
			return this.context.modules.globalMap.isCellLocked(cellId);
		}
		
		
		public virtual bool isCellBuyable(string cellId) {
			return this.context.modules.globalMap.isCellBuyable(cellId);
		}
		
		
		/// <summary>
		/// Returns map.mineLevel, or 0 when the map or the field is missing.
		/// </summary>
		public virtual int getMineLevel() {
			object map = global::haxe.lang.Runtime.getField(this.context.storage.data, @"map", 5442204, true);
			object mineLevel = ((map != default(object))?(global::haxe.lang.Runtime.getField(map, @"mineLevel", 206537201, true)):((default(object))));
			if (( mineLevel != default(object) )) {
				return global::haxe.lang.Runtime.toInt(mineLevel);
			}
			return 0;
		}
		
		
		public virtual double calculateSkillPower(string skillId, int fusionCounter, int effectIndex) {
			return this.context.modules.heroSkills.calculateSkillPower(skillId, fusionCounter, effectIndex);
		}
		
		
		public virtual object getSkillUpgradeDef(int heroId, int slotNumber) {
			// Passes null as the level so the hero skills module chooses it.
			// getSkillUpgradeDefForSpecifiedLevel passes an explicit boxed level instead.
			return this.context.modules.heroSkills.getSkillUpgradeDef(heroId, slotNumber, null);
		}
		
		
		public virtual object getSkillUpgradeDefForSpecifiedLevel(int heroId, int slotNumber, int level) {
			return this.context.modules.heroSkills.getSkillUpgradeDef(heroId, slotNumber, ((object) (level) ));
		}
		
		
		public virtual double calculateSkillDuration(string skillId, int fusionCounter, int effectIndex) {
			return this.context.modules.heroSkills.calculateSkillDuration(skillId, fusionCounter, effectIndex);
		}
		
		
		public virtual double calculateSlotSkillPower(string skillId, int level, int effectIndex) {
			return this.context.modules.heroSkills.calculateSlotSkillPower(skillId, level, effectIndex);
		}
		
		
		public virtual double calculateSlotSkillDuration(string skillId, int level, int effectIndex) {
			return this.context.modules.heroSkills.calculateSlotSkillDuration(skillId, level, effectIndex);
		}
		
		
		public virtual int GeHeroSkillMaxLevel(string skillId, int effectIndex) {
			return this.context.modules.heroSkills.geHeroSkillMaxLevel(skillId, effectIndex);
		}
		
		
		public virtual object calculateHeroStats(string defId, int level, int fusionCounter, int expertiseLevel) {
			return this.heroes.calculateHeroStats(defId, level, fusionCounter, expertiseLevel);
		}
		
		
		/// <summary>
		/// Computes the number of units that fit first. The unit level from research then selects
		/// an entry in the definition's levels array, and that entry's buyCost is multiplied by the
		/// count. For example, a buyCost of 10 and a count of 5 gives the per-unit cost scaled by
		/// 5. The result holds the cost and the count.
		/// </summary>
		public virtual object getUnitsHireCostAndCount(string unitId, int squadId) {
			int count = this.getUnitsCapacity(squadId, unitId);
			object def = this.context.defs._get(new global::haxe.root.Array(new object[]{@"units", unitId}));
			if (( def == default(object) )) {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:318: characters 23-61)") ));
			}
			object cost = global::evtedor.ResourceTools.mul(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(def, @"levels", 609205871, true)) ).__get(this.context.modules.research.queries.getUnitLevel(unitId)), @"buyCost", 185780403, true), count);
			return new global::haxe.lang.DynamicObject(new int[]{1103412813}, new object[]{cost}, new int[]{1248019663}, new double[]{((double) (count) )});
		}
		
		
		/// <summary>
		/// Each link of self.squads[squadId].trainingGroundLevel must exist, and a missing one
		/// throws. The unit definition must also exist before the units module computes the
		/// capacity.
		/// </summary>
		public virtual int getUnitsCapacity(int squadId, string unitDefId) {
			object self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object squads = ((self != default(object))?(global::haxe.lang.Runtime.getField(self, @"squads", 1492251769, true)):((default(object))));
			object squad = ((squads != default(object))) ? (global::haxe.root.Reflect.field(squads, global::haxe.root.Std.@string(((object) (squadId) )))) : (((object) (null) ));
			object levelField = ((squad != default(object))?(((object) (global::haxe.lang.Runtime.getField_f(squad, @"trainingGroundLevel", 1854885251, true)) )):(((object) (null) )));
			int level = 0;
			if (( levelField != default(object) )) {
				level = global::haxe.lang.Runtime.toInt(levelField);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:327: characters 27-95)") ));
			}
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{@"units", unitDefId}));
			if (( unitDef == default(object) )) {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:328: characters 23-64)") ));
			}
			return this.context.modules.units.calculateUnitCapacity(level, unitDef);
		}
		
		
		public virtual int getHeroSlotsCount(int heroFusionCounter) {
			return this.heroes.getHeroSlotsCount(heroFusionCounter);
		}
		
		
		public virtual int getOpenSlotsCount(int expertiseLevel) {
			return this.context.modules.heroAbilities.getOpenSlotsCount(expertiseLevel);
		}
		
		
		public virtual string getBonusForAbility(string id) {
			return this.context.modules.heroAbilities.getBonusForAbility(id);
		}
		
		
		/// <summary>
		/// The bonus definition must exist under heroAbilitySetBonuses; otherwise the method throws
		/// before calling the abilities module.
		/// </summary>
		public virtual global::haxe.root.Array getAbilitiesForBonus(string bonusId, int rank) {
			object bonusDef = this.context.defs._get(new global::haxe.root.Array(new object[]{@"heroAbilitySetBonuses", bonusId}));
			if (( bonusDef == default(object) )) {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:345: characters 54-109)") ));
			}
			return this.context.modules.heroAbilities.getAbilitiesForBonus(bonusDef, rank);
		}
		
		
		public virtual global::haxe.root.Array getHeroAbilityEffects(int heroId) {
			return this.context.modules.heroAbilities.getHeroAbilityEffects(heroId);
		}
		
		
		public virtual global::haxe.root.Array getHeroAbilitySetBonuses(int heroId) {
			return this.context.modules.heroAbilities.getHeroAbilitySetBonuses(heroId);
		}
		
		
		/// <summary>
		/// Builds a slot map from two parallel arrays and asks the abilities module for the set
		/// bonuses it grants.
		/// </summary>
		public virtual global::haxe.root.Array getAbilitySetBonuses(global::haxe.root.Array abilities, global::haxe.root.Array levels) {
			object slots = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			// Index n in abilities pairs with index n in levels, so unequal lengths are rejected.
			if (( abilities.length != levels.length )) {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Invalid input parameters") ));
			}
			{
				int index = 0;
				int count = abilities.length;
				while (( index < count )) {
					int n = index++;
					string cardId = global::haxe.lang.Runtime.toString(abilities.__get(n));
					// A null card id leaves its index out of the slot map. The keys stay tied to
					// the original positions, so gaps are possible, for example "0" and "2" with
					// no "1".
					if (( cardId == default(string) )) {
						continue;
					}
					// Each card's abilityType comes from heroAbilityCards, and a card without one
					// throws.
					string abilityType = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{@"heroAbilityCards", cardId, @"abilityType"})));
					if (( abilityType == default(string) )) {
						throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:366: characters 23-80)") ));
					}
					int lvl = global::haxe.lang.Runtime.toInt(levels.__get(n));
					object ability = new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{cardId}, new int[]{1919096196}, new double[]{((double) (lvl) )});
					// Each slot holds the string "Filled", the ability object with its card id and
					// level, and the ability type. It is stored under the index converted to a
					// string.
					object slot = new global::haxe.lang.DynamicObject(new int[]{67859985, 761356714, 1292432058}, new object[]{"Filled", ability, abilityType}, new int[]{}, new double[]{});
					global::haxe.root.Reflect.setField(slots, global::haxe.root.Std.@string(((object) (n) )), slot);
				}
			}
			return this.context.modules.heroAbilities.getAbilitySetBonuses(slots);
		}
		
		
		/// <summary>
		/// Scans heroFuses from index heroFusionCounter onward and returns the first index whose
		/// skillSlots exceeds currentSlots, boxed. It returns null when no later fuse adds slots.
		/// For skillSlots [1,1,2,3], counter 1 and currentSlots 1, index 1 has 1 slot and index 2
		/// has 2, so the result is 2. A counter at or past the array length returns null at once.
		/// </summary>
		public virtual object tryGetNextHeroSlotFusionCounter(int heroFusionCounter, int currentSlots) {
			global::haxe.root.Array heroFuses = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{@"heroFuses"}))) );
			int fusionCounter = heroFusionCounter;
			int fuseCount = heroFuses.length;
			while (( fusionCounter < fuseCount )) {
				int index = fusionCounter++;
				int fuseSlots = ((int) (global::haxe.lang.Runtime.getField_f(heroFuses.__get(index), @"skillSlots", 1302228324, true)) );
				if (( fuseSlots > currentSlots )) {
					return ((object) (index) );
				}
			}
			return ((object) (null) );
		}
		
		
		/// <summary>
		/// Finds the open cell in self.globalMap.openCells and throws if it is absent. An open cell
		/// without a battleReward leaves reward null, so calculateRewardWithBonus returns null and
		/// the league bonus is skipped.
		/// </summary>
		public virtual object calculateCellRewardWithBonus(string cellId, double time) {
			object _self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object globalMap = ((_self != default(object))?(global::haxe.lang.Runtime.getField(_self, @"globalMap", 1487753465, true)):((default(object))));
			object cells = ((globalMap != default(object))?(global::haxe.lang.Runtime.getField(globalMap, @"openCells", 921025639, true)):((default(object))));
			object openCell = ((cells != default(object))) ? (global::haxe.root.Reflect.field(cells, cellId)) : (((object) (null) ));
			object reward = default(object);
			if (( openCell != default(object) )) {
				object battleReward = global::haxe.lang.Runtime.getField(openCell, @"battleReward", 2141130439, true);
				if (( battleReward != default(object) )) {
					reward = battleReward;
				}
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:388: characters 27-87)") ));
			}
			object rewardWithBonus = this.calculateRewardWithBonus(reward);
			// The cell definition is required even when there is no reward, because the method
			// throws before the bonus checks.
			object cellDef = this.context.defs._get(new global::haxe.root.Array(new object[]{@"globalMap", @"cells", cellId}));
			if (( cellDef == default(object) )) {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:390: characters 23-71)") ));
			}
			// The league bonus applies only when all three hold: there is a reward, the open cell
			// has a playerMapId, and the cell definition's type is not "mine".
			if (((( rewardWithBonus != default(object) ) && (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, @"playerMapId", 167693942, true)) != default(string) )))) && (( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, @"type", 1292432058, true)) != @"mine" ))) {
				object resources = global::haxe.lang.Runtime.getField(rewardWithBonus, @"resources", 967890917, true);
				if (( resources != default(object) )) {
					global::haxe.lang.Runtime.setField(rewardWithBonus, @"resources", 967890917, this.context.modules.battle.applyLeagueResourceRewardBonus(resources));
				}
			}
			// The informers module gets the final object, which may be null, and its result is
			// what the method returns.
			rewardWithBonus = this.context.modules.informers.tryAddInformersToBattleReward(cellId, time, rewardWithBonus);
			return rewardWithBonus;
		}
		
		
		/// <summary>
		/// A missing battle report throws. A report without a battleReward gives null.
		/// </summary>
		public virtual object calculateBattleReportRewardWithBonus(int battleReportId) {
			object _self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object battleReports = ((_self != default(object))?(global::haxe.lang.Runtime.getField(_self, @"battleReports", 755030759, true)):((default(object))));
			object battleReport = ((battleReports != default(object))?(global::haxe.root.Reflect.field(battleReports, global::haxe.root.Std.@string(((object) (battleReportId) )))):((default(object))));
			object reward = default(object);
			if (( battleReport != default(object) )) {
				object battleReward = global::haxe.lang.Runtime.getField(battleReport, @"battleReward", 2141130439, true);
				if (( battleReward != default(object) )) {
					reward = battleReward;
				}
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:398: characters 22-84)") ));
			}
			return this.calculateRewardWithBonus(reward);
		}
		
		
		public virtual object calculateClanWarFirstPeriodRewardWithBonus(int districtId) {
			return this.calculateRewardWithBonus(this.context.modules.clanWarFirstPeriod.getCurrentDistrictReward(districtId));
		}
		
		
		/// <summary>
		/// Null input returns null. Otherwise the reward goes through copyObjectDynamic, and the
		/// bonus is written into that result's resources, not into battleReward itself. A reward
		/// with no resources comes back without a bonus applied.
		/// </summary>
		public virtual object calculateRewardWithBonus(object battleReward) {
			if (( battleReward == default(object) )) {
				return default(object);
			}
			object copy = global::evtedor.core.CopyObject.copyObjectDynamic(battleReward);
			object resources = global::haxe.lang.Runtime.getField(copy, @"resources", 967890917, true);
			if (( resources != default(object) )) {
				global::haxe.lang.Runtime.setField(copy, @"resources", 967890917, this.context.modules.battle.calculateRewardResourceWithBonus(resources));
			}
			return copy;
		}
		
		
		/// <summary>
		/// Returns only the bucks field of the tribute, or 0 when it is absent.
		/// </summary>
		public virtual int getZonesTributeRate(int zonesCount) {
			object mineTribute = this.context.modules.globalMap.getZonesTributeRate(zonesCount);
			if (global::haxe.root.Reflect.hasField(mineTribute, @"bucks")) {
				return global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(mineTribute, @"bucks"));
			}
			return 0;
		}
		
		
		public virtual double getLastTributeTime(string cellId) {
			return this.context.modules.globalMap.getLastTributeTime(cellId);
		}
		
		
		/// <summary>
		/// The open cells must exist, and a missing self, globalMap or openCells throws.
		/// </summary>
		public virtual object getZoneTribute(double commandTime) {
			object _self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object globalMap = ((_self != default(object))?(global::haxe.lang.Runtime.getField(_self, @"globalMap", 1487753465, true)):((default(object))));
			object playerCells = ((globalMap != default(object))?(global::haxe.lang.Runtime.getField(globalMap, @"openCells", 921025639, true)):((default(object))));
			object openCells = default(object);
			if (( playerCells != default(object) )) {
				openCells = playerCells;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:424: characters 25-77)") ));
			}
			return this.context.modules.globalMap.getZoneTribute(openCells, commandTime);
		}
		
		
		public virtual int getResTributeRate(string type) {
			return this.context.modules.globalMap.getResTributeRate(type);
		}
		
		
		/// <summary>
		/// Uses the same required openCells lookup as getZoneTribute, with a resource type passed
		/// along.
		/// </summary>
		public virtual object getMinesTribute(string resType, double commandTime) {
			object _self = global::haxe.lang.Runtime.getField(this.context.storage.data, @"self", 1280347020, true);
			object globalMap = ((_self != default(object))?(global::haxe.lang.Runtime.getField(_self, @"globalMap", 1487753465, true)):((default(object))));
			object playerCells = ((globalMap != default(object))?(global::haxe.lang.Runtime.getField(globalMap, @"openCells", 921025639, true)):((default(object))));
			object openCells = default(object);
			if (( playerCells != default(object) )) {
				openCells = playerCells;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap(((string) (@"Value is null! (at src/evtedor/client/Queries.hx:433: characters 25-77)") ));
			}
			return this.context.modules.globalMap.getMinesTribute(openCells, resType, commandTime);
		}
		
		
		public virtual object calculateHeroBoost(int heroId, object consumables, global::haxe.root.Array heroes) {
			return this.context.modules.heroBoost.calculateHeroBoost(heroId, consumables, heroes);
		}
		
		
		public virtual int calculateHeroSacrificeExp(int donorHeroId, int acceptorHeroId) {
			return this.context.modules.heroBoost.calculateHeroSacrificeExp(donorHeroId, acceptorHeroId);
		}
		
		
		public virtual double getFirstActiveBuffOfTypeTimeLeft(string buffType, double time) {
			return this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft(buffType, time);
		}
		
		
		/// <summary>
		/// A buff counts as active only when its time left is strictly positive.
		/// </summary>
		public virtual bool isBuffOfTypeActive(string buffType, double time) {
			return (this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft(buffType, time) > 0);
		}
		
		
		public virtual object getUnitUpgradeCost(string unitId, int level) {
			// The false flag is passed to research as the third argument. getMineUpgradeCost and
			// getActionUpgradeCost pass the same value.
			return this.context.modules.research.getUpgradeUnitCost(unitId, level, false);
		}
		
		
		public virtual object getMineUpgradeCost(string mineId, int level) {
			return this.context.modules.research.getUpgradeMineCost(mineId, level, false);
		}
		
		
		public virtual object getActionUpgradeCost(string actionId, int level) {
			return this.context.modules.research.getUpgradeActionCost(actionId, level, false);
		}
		
		
		public virtual object getFirstActiveSaleBySlot(string slot, double time) {
			return this.context.modules.sales.getFirstActiveSaleBySlot(slot, time);
		}
		
		
		public virtual object getFirstSaleBySlot(string slot) {
			object result = this.context.modules.sales.getFirstSaleBySlot(slot);
			if (( result != default(object) )) {
				return result;
			}
			return default(object);
		}
		
		
		public virtual object getActiveChestSale(string chestId, double time) {
			return this.context.modules.sales.getActiveChestSale(chestId, time);
		}
		
		
		public virtual object getActiveIapSaleType(double time) {
			return this.context.modules.sales.getActiveIapSaleType(time);
		}
		
		
		public virtual object getHeroesMultipliers() {
			return this.context.modules.battle.getHeroesMultipliers();
		}
		
		
		/// <summary>
		/// Shared game context that every method reads modules, storage and defs from.
		/// </summary>
		public global::evtedor.Context context;
		
		/// <summary>
		/// Query objects cached by the constructor from context.modules.
		/// </summary>
		public global::evtedor.modules.maplayouts.MapLayoutQuerires mapLayout;
		
		public global::evtedor.modules.npcChains.NpcChainQueries npcChain;
		
		public global::evtedor.modules.heroes.HeroesQueries heroes;
		
		public global::evtedor.modules.research.ResearchQueries research;
		
		public global::evtedor.modules.perks.PerksQueries perks;
		
		public global::evtedor.modules.player.PlayerQueries player;
		
		
		/// <summary>
		/// Same search as isCraftable, but it takes keys from Reflect.fields instead of
		/// orderedKeys, compares with string.Equals, and stops at the first match with break.
		/// </summary>
		public virtual bool IsCraftable(string defId)
		{
			bool result = false;
			object blueprints = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"craftBlueprints"}));
			int index = 0;
			global::haxe.root.Array<string> blueprintIds = global::haxe.root.Reflect.fields(blueprints);
			while (index < blueprintIds.length)
			{
				string blueprintId = global::haxe.lang.Runtime.toString(blueprintIds.__get(index));
				index = (index + 1);
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(blueprints, blueprintId), "resultConsumable", 1206593504, true)), defId))
				{
					result = true;
					break;
				}
			}
			return result;
		}
		
		
		/// <summary>
		/// Passes the call on to the invites module.
		/// </summary>
		public virtual int getRegisterRewardCount()
		{
			return this.context.modules.invites.getRegisterRewardCount();
		}
		
		
		public virtual int getLevelRewardCount()
		{
			return this.context.modules.invites.getLevelRewardCount();
		}
	}
}
