/*
 * Answers read-only game questions by combining the shared context's defs table, its storage tree
 * and its gameplay modules. Most methods pass their arguments straight to one module and return
 * what it returns. The others read paths such as self/tzOffset or map/items from storage, apply
 * defaults or checks, and reshape the result, often into Haxe dynamic objects. A lookup that must
 * exist throws a wrapped HaxeException when its value is null, while an optional value falls back
 * to 0, null or false. createFakeMapItemObject is the one method that checks its input against
 * several tables before it returns.
 */
using System;
using haxe.lang;
using global::haxe.root;

namespace evtedor
{
	public class Queries
	{
		/// <summary>
		/// Stores the context for every later call and reads the map layout queries from
		/// context.modules once, so the modules must already exist when a Queries is built.
		/// </summary>
		public Queries(global::evtedor.Context context)
		{
			this.context = context;
			this.mapLayout = context.modules.mapLayouttModule.mapLayoutQuerires;
		}


		/// <summary>
		/// Builds a new map item object and returns it to the caller without putting it in storage.
		/// When a slot is requested for a training-ground def, the item is accepted only after the
		/// slot checks below pass.
		/// </summary>
		public virtual object createFakeMapItemObject(int itemId, string defId, int x, int y, string slotId)
		{
			object item = null;
			// The position object's numeric fields hold x and y as doubles.
			object position = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{x, y});
			// The state object carries the string "idle", and its two numeric fields stay at 0
			// because new double[2] is zero-filled.
			object state = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[2]);
			// The item combines state, position and defId with itemId and a second numeric field
			// fixed at 0.
			item = new global::haxe.lang.DynamicObject(new int[]{67859985, 1216652318, 1461859584}, new object[]{state, position, defId}, new int[]{151629774, 1919096196}, new double[]{itemId, 0d});
			object itemDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", defId}));
			// The def must exist for every defId, even when no slot is requested, so an unknown
			// defId fails here first.
			if (itemDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:43: characters 18-58)");
			}
			object groundDef = CastTools.as_TrainingGroundDef(itemDef);
			// Slot validation runs only when the def converts to a training-ground def and slotId
			// is non-null. In every other case the item is returned without a slotId.
			if (groundDef != null && !string.Equals(slotId, null))
			{
				if (!global::haxe.root.Reflect.hasField(groundDef, "slotType"))
				{
					throw global::haxe.lang.HaxeException.wrap("Попытка построить в слоте здание не имеющее привязки слоту");
				}
				// Existing map items are read so that no two items can claim the same slot.
				object mapItems = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "items"}));
				if (mapItems == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:48: characters 27-64)");
				}
				int index = 0;
				global::haxe.root.Array<string> mapItemIds = global::haxe.root.Reflect.fields(mapItems);
				while (index < mapItemIds.length)
				{
					string mapItemId = global::haxe.lang.Runtime.toString(mapItemIds.__get(index));
					index = (index + 1);
					// Each stored item's slotId is compared as a string. If map/items holds item
					// "7" with slotId "s1" and slotId is "s1", the error names both "s1" and "7".
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(mapItems, mapItemId), "slotId", 1946687865, true)), slotId))
					{
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Слот ", slotId), " уже занят зданием "), mapItemId));
					}
				}
				object slotDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapSlots", slotId}));
				if (slotDef == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:54: characters 26-67)");
				}
				string slotType = null;
				// slotType was already required above, so this branch always reads the field. The
				// else branch cannot be reached with the same groundDef.
				if (global::haxe.root.Reflect.hasField(groundDef, "slotType"))
				{
					slotType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(groundDef, "slotType", 548525016, true));
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"slotType\" is missing");
				}
				// The slot def's type must equal the building's slotType exactly. A slot of type
				// "a" and a building with slotType "b" throws an error that shows both values.
				if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slotDef, "type", 1292432058, true)), slotType))
				{
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка поставить здание не в тот слот (", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(slotDef, "type", 1292432058, true))), " != "), slotType), ")"));
				}
				// slotId is written only after every check has passed, so a returned item with a
				// slotId always fits a free slot of the matching type.
				global::haxe.lang.Runtime.setField(item, "slotId", 1946687865, ((object)(slotId)));
			}
			return item;
		}


		public virtual int getLevel(int exp)
		{
			// Converts experience to a level through the player module.
			return this.context.modules.player.getLevel(exp);
		}


		public virtual string getTimeZone()
		{
			object tzOffset = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tzOffset"}));
			// A player with no stored tzOffset is formatted as offset 0.
			return global::evtedor.Utils.formatTimeZone(tzOffset != null ? global::haxe.lang.Runtime.toInt(tzOffset) : 0);
		}


		public virtual int getResourceLimit(string resourceType)
		{
			return this.context.modules.player.getResourceLimit(resourceType);
		}


		public virtual double getHeroesResourceMultipliersByResType(string resourceType)
		{
			return this.context.modules.player.getHeroesResourceIncreaseMultiplier(resourceType);
		}


		public virtual int getResourceRate(string resourceType)
		{
			return this.context.modules.player.getResourceRate(resourceType);
		}


		public virtual object getSpeedUpCost(double remainTime, double duration, string type)
		{
			// Wraps the time-exchange price in an object whose only field is "real".
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object)(this.context.modules.resourceExchange.exchangeTime(remainTime, duration, type))));
		}


		public virtual object getResourcesCost(object cost, string type)
		{
			// Reads "total" from the module's cost result and truncates it by the int cast, so
			// 12.7 becomes 12, then wraps it under "real".
			return global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object)((int)(global::haxe.lang.Runtime.getField_f(this.context.modules.resourceExchange.getResourcesCost(cost, type), "total", 338842564, true)))));
		}


		/// <summary>
		/// Returns the recruit cost net of any refund, together with the unit count.
		/// </summary>
		public virtual object calculateClanWarUnitRecruit(int attackId, int squadId, string unitId)
		{
			object result = this.context.modules.clan.calculateClanWarUnitRecruit(attackId, squadId, unitId);
			object cost = global::haxe.lang.Runtime.getField(result, "cost", 1103412813, true);
			if (global::haxe.root.Reflect.hasField(result, "refund"))
			{
				// When a refund is present it is subtracted per resource through
				// ResourceTools.sub. A cost of 100 with a refund of 30 gives 70.
				cost = global::evtedor.ResourceTools.sub(cost, global::haxe.lang.Runtime.getField(result, "refund", 2146215032, true));
			}
			// count goes through getField_f and an int cast, so a fractional value is truncated.
			int count = ((int)(global::haxe.lang.Runtime.getField_f(result, "count", 1248019663, true)));
			return new global::haxe.lang.DynamicObject(new int[]{1103412813}, new object[]{cost}, new int[]{1248019663}, new double[]{count});
		}


		/// <summary>
		/// Looks up the training ground by its id under map/items. Instant recruits return only the
		/// instant price under "real". Other recruits return the module's cost, which is reduced
		/// for one recruit type.
		/// </summary>
		public virtual object calculateUnitRecruitCost(int groundId, string unitDefId, bool instant)
		{
			// Storage keys under map/items are strings, so groundId is converted with Std.string
			// before the lookup.
			object groundItem = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "items", global::haxe.root.Std.@string(groundId)}));
			if (groundItem == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:119: characters 21-68)");
			}
			object trainingGround = CastTools.to_TrainingGround(groundItem);
			object recruit = this.context.modules.units.calculateUnitRecruit(trainingGround, unitDefId, instant);
			if (instant)
			{
				return global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object)((int)(global::haxe.lang.Runtime.getField_f(recruit, "instantCost", 1552172494, true)))));
			}
			global::evtedor.modules._UnitsModule.RecruitType recruitType = ((global::evtedor.modules._UnitsModule.RecruitType)(global::haxe.lang.Runtime.getField(recruit, "type", 1292432058, true)));
			// For the recruit type with index 2, the first enum parameter is subtracted from the
			// cost. Every other index returns the cost unchanged.
			if (recruitType.index == 2)
			{
				return global::evtedor.ResourceTools.sub(global::haxe.lang.Runtime.getField(recruit, "cost", 1103412813, true), recruitType.@params[0]);
			}
			return global::haxe.lang.Runtime.getField(recruit, "cost", 1103412813, true);
		}


		public virtual int calculateSkipMissionStageCost(string missionType)
		{
			return this.context.modules.missions.calculateSkipCost(missionType);
		}


		public virtual int getAvailableContracts()
		{
			return this.context.modules.contracts.getAvailableContracts();
		}


		public virtual bool isStorageFilledFor(string resType, int value)
		{
			// True only when the remaining capacity is strictly below value. With 100 left, asking
			// for 150 gives true and asking for 100 gives false.
			return this.context.modules.player.getRemainStorageCapacity(resType) < value;
		}


		public virtual bool isPrimaryOwnedMap()
		{
			return this.context.modules.map.isPrimaryOwnedMap();
		}


		public virtual bool isCellLocked(string cellId)
		{
			return this.context.modules.globalMap.isCellLocked(cellId);
		}


		public virtual bool isCellBuyable(string cellId)
		{
			return this.context.modules.globalMap.isCellBuyable(cellId);
		}


		public virtual int getMineLevel()
		{
			// A map with no stored mineLevel reports level 0.
			object mineLevel = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "mineLevel"}));
			if (mineLevel != null)
			{
				return global::haxe.lang.Runtime.toInt(mineLevel);
			}
			return 0;
		}


		public virtual double calculateSkillPower(string skillId, int fusionCounter, int effectIndex)
		{
			return this.context.modules.heroSkills.calculateSkillPower(skillId, fusionCounter, effectIndex);
		}


		public virtual double calculateSlotSkillPower(string skillId, int level, int effectIndex)
		{
			return this.context.modules.heroSkills.calculateSlotSkillPower(skillId, level, effectIndex);
		}


		public virtual int GeHeroSkillMaxLevel(string skillId, int effectIndex)
		{
			return this.context.modules.heroSkills.geHeroSkillMaxLevel(skillId, effectIndex);
		}


		/// <summary>
		/// The hero def must exist under heroes, and it is resolved here so the heroes module
		/// receives the def object rather than the id.
		/// </summary>
		public virtual object calculateHeroStats(string defId, int level, int fusionCounter)
		{
			object heroDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroes", defId}));
			if (heroDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:177: characters 18-56)");
			}
			return this.context.modules.heroes.calculateHeroStats(heroDef, level, fusionCounter);
		}


		public virtual int getHeroSlotsCount(int heroFusionCounter)
		{
			global::haxe.root.Array<object> heroFuses = ((global::haxe.root.Array<object>)(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroFuses"}))));
			// Indexes heroFuses directly by fusion counter and truncates that entry's skillSlots
			// to int.
			return ((int)(global::haxe.lang.Runtime.getField_f(heroFuses.__get(heroFusionCounter), "skillSlots", 1302228324, true)));
		}


		/// <summary>
		/// Scans heroFuses from heroFusionCounter inclusive and returns the first counter whose
		/// skillSlots exceeds currentSlots, or null when none does. With skillSlots [1, 1, 2, 3],
		/// counter 1 and currentSlots 1, the scan returns 2.
		/// </summary>
		public virtual object tryGetNextHeroSlotFusionCounter(int heroFusionCounter, int currentSlots)
		{
			global::haxe.root.Array<object> heroFuses = ((global::haxe.root.Array<object>)(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroFuses"}))));
			int index = heroFusionCounter;
			int count = heroFuses.length;
			while (index < count)
			{
				// The post-increment yields the current index and advances the loop in one step.
				int fusionCounter = index++;
				if (global::haxe.lang.Runtime.compare(((object)((int)(global::haxe.lang.Runtime.getField_f(heroFuses.__get(fusionCounter), "skillSlots", 1302228324, true)))), ((object)(currentSlots))) > 0)
				{
					return fusionCounter;
				}
			}
			return null;
		}


		/// <summary>
		/// Both the open-cell state and the cell def must exist, or the call throws before any
		/// reward is computed.
		/// </summary>
		public virtual object calculateCellRewardWithBonus(string cellId)
		{
			object openCell = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId}));
			if (openCell == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:198: characters 26-86)");
			}
			object cellDef = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
			if (cellDef == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:199: characters 22-70)");
			}
			// The league bonus applies only when the open cell has a playerMapId and the cell
			// def's type is not "mine". A cell without battleReward passes null, which yields
			// null.
			return this.calculateRewardWithBonus((global::haxe.root.Reflect.hasField(openCell, "battleReward") ? global::haxe.lang.Runtime.getField(openCell, "battleReward", 2141130439, true) : null), (global::haxe.root.Reflect.hasField(openCell, "playerMapId") && !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "mine")));
		}


		public virtual object calculateBattleReportRewardWithBonus(int battleReportId)
		{
			object battleReport = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(battleReportId)}));
			if (battleReport == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:204: characters 21-83)");
			}
			// Battle report rewards never use the league bonus.
			return this.calculateRewardWithBonus((global::haxe.root.Reflect.hasField(battleReport, "battleReward") ? global::haxe.lang.Runtime.getField(battleReport, "battleReward", 2141130439, true) : null), false);
		}


		public virtual object calculateClanWarFirstPeriodRewardWithBonus(int districtId)
		{
			return this.calculateRewardWithBonus(this.context.modules.clanWarFirstPeriod.getCurrentDistrictReward(districtId), false);
		}


		/// <summary>
		/// Returns null for a null reward. Otherwise it returns the result of copyObjectDynamic,
		/// with its resources, if present, replaced by the battle module's bonus-adjusted
		/// resources. battleReward itself is not passed to setField.
		/// </summary>
		public virtual object calculateRewardWithBonus(object battleReward, bool useLeagueBonus)
		{
			if (battleReward == null)
			{
				return null;
			}
			object rewardCopy = global::evtedor.core.CopyObject.copyObjectDynamic(battleReward);
			if (global::haxe.root.Reflect.hasField(rewardCopy, "resources"))
			{
				global::evtedor.modules.BattleModule battle = this.context.modules.battle;
				object resources = null;
				// The outer check already guarantees that resources is present, so the else branch
				// is not taken.
				if (global::haxe.root.Reflect.hasField(rewardCopy, "resources"))
				{
					resources = global::haxe.lang.Runtime.getField(rewardCopy, "resources", 967890917, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"resources\" is missing");
				}
				global::haxe.lang.Runtime.setField(rewardCopy, "resources", 967890917, battle.calculateRewardResourceWithBonus(resources, useLeagueBonus));
			}
			return rewardCopy;
		}


		public virtual int getZonesTributeRate(int zonesCount)
		{
			// Only the "bucks" entry of the tribute rate is returned, and a rate without bucks
			// gives 0.
			object tributeRate = this.context.modules.globalMap.getZonesTributeRate(zonesCount);
			if (global::haxe.root.Reflect.hasField(tributeRate, "bucks"))
			{
				return global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(tributeRate, "bucks"));
			}
			return 0;
		}


		public virtual int getZoneTributeAmount(bool withinLimits, double commandTime)
		{
			// The open cells must exist in storage. Their absence throws rather than producing a
			// zero tribute.
			object openCells = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells"}));
			if (openCells == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:229: characters 24-76)");
			}
			return this.context.modules.globalMap.getZoneTributeAmount(openCells, commandTime, withinLimits);
		}


		public virtual int getResTributeRate(string type)
		{
			return this.context.modules.globalMap.getResTributeRate(type);
		}


		public virtual int getMinesTributeAmountForResType(string resType, bool withinLimits, double commandTime)
		{
			// The same open-cells requirement applies as for the zone tribute above.
			object openCells = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells"}));
			if (openCells == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:238: characters 24-76)");
			}
			return this.context.modules.globalMap.getMinesTributeAmountForResType(openCells, resType, commandTime, withinLimits);
		}


		public virtual object calculateHeroBoost(int heroId, object consumables, global::haxe.root.Array<object> heroes)
		{
			return this.context.modules.heroBoost.calculateHeroBoost(heroId, consumables, heroes);
		}


		public virtual int calculateHeroSacrificeExp(int donorHeroId, int acceptorHeroId)
		{
			return this.context.modules.heroBoost.calculateHeroSacrificeExp(donorHeroId, acceptorHeroId);
		}


		public virtual double getFirstActiveBuffOfTypeTimeLeft(string buffType, double time)
		{
			return this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft(buffType, time);
		}


		public virtual bool isBuffOfTypeActive(string buffType, double time)
		{
			// A buff counts as active only while its remaining time is positive, so a time left of
			// 0 means inactive.
			return this.context.modules.buffs.getFirstActiveBuffOfTypeTimeLeft(buffType, time) > 0;
		}


		public virtual object getHeroesMultipliers()
		{
			return this.context.modules.battle.getHeroesMultipliers();
		}


		/// <summary>
		/// Returns the first active offer whose type is "global", or null if there is none.
		/// </summary>
		public virtual object getActiveGlobalOffer(double time)
		{
			global::haxe.root.Array<object> offers = this.getActiveOffers(time);
			int index = 0;
			while (index < offers.length)
			{
				object offer = offers.__get(index);
				index = (index + 1);
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(offer, "type", 1292432058, true)), "global"))
				{
					return offer;
				}
			}
			return null;
		}


		/// <summary>
		/// Collects every active offer whose type is not "global", in the order the offers module
		/// returned them. No match gives an empty array rather than null.
		/// </summary>
		public virtual global::haxe.root.Array<object> getActiveLocalOffers(double time)
		{
			global::haxe.root.Array<object> offers = this.getActiveOffers(time);
			global::haxe.root.Array<object> acc = new global::haxe.root.Array<object>();
			int index = 0;
			while (index < offers.length)
			{
				object offer = offers.__get(index);
				index = (index + 1);
				if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(offer, "type", 1292432058, true)), "global"))
				{
					acc.push(offer);
				}
			}
			return acc;
		}


		public virtual global::haxe.root.Array<object> getActiveOffers(double time)
		{
			return this.context.modules.offers.getActiveOffers(time);
		}


		/// <summary>
		/// Free-chest availability: true once the regular free chest's time has arrived. Otherwise
		/// true only when some unique chest in freeChestSettings is still unclaimed and its
		/// dailySession requirement is met.
		/// </summary>
		public virtual bool isFreeChestAvailable(double time)
		{
			if (time >= this.context.modules.chests.getFreeChestTime())
			{
				return true;
			}
			object dailySessionValue = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "dailySession"}));
			// A missing dailySession counts as 0, and a missing claimed list counts as empty.
			int dailySession = (dailySessionValue != null ? global::haxe.lang.Runtime.toInt(dailySessionValue) : 0);
			global::haxe.root.Array<object> userClaimed = ((global::haxe.root.Array<object>)(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "freeChest", "unique", "claimed"}))));
			global::haxe.root.Array<object> empty = new global::haxe.root.Array<object>();
			global::haxe.root.Array<object> claimed = (userClaimed != null ? userClaimed : empty);
			object settings = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"freeChestSettings"}));
			int index = 0;
			global::haxe.root.Array<string> uniqueIds = global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(settings, "unique", 1670550289, true));
			while (index < uniqueIds.length)
			{
				string uniqueId = global::haxe.lang.Runtime.toString(uniqueIds.__get(index));
				index = (index + 1);
				// Unique chest ids are string keys, while claimed holds numbers, so each key is
				// parsed to an int before the indexOf check.
				if (claimed.indexOf(((object)(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(uniqueId)))), null) != -1)
				{
					continue;
				}
				object uniqueChest = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(settings, "unique", 1670550289, true), uniqueId);
				// The player's session count must be at least the chest's requirement. With
				// dailySession 3, settings {"1": 2, "2": 5} and claimed [1], chest 1 is skipped
				// and chest 2 needs 5, so the result is false.
				if (global::haxe.lang.Runtime.compare(((object)(dailySession)), ((object)((int)(global::haxe.lang.Runtime.getField_f(uniqueChest, "dailySession", 1228020861, true))))) >= 0)
				{
					return true;
				}
			}
			return false;
		}


		public virtual double getFreeChestTime()
		{
			return this.context.modules.chests.getFreeChestTime();
		}


		public virtual string getFreeChestId()
		{
			return this.context.modules.chests.getFreeChestId();
		}


		public virtual object getRegularChestReward(int id)
		{
			return this.context.modules.chests.getRewardDef(id);
		}


		/// <summary>
		/// Returns the next global update moment: the start of the day after time in the player's
		/// timezone, plus globalUpdateTimeOffset from commonVariables.
		/// </summary>
		public virtual double getNextGlobalUpdateTime(double time)
		{
			global::evtedor.modules.TimeZoneModule timeZone = this.context.modules.timeZone;
			int tzOffset = 0;
			object tzOffsetValue = timeZone.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tzOffset"}));
			if (tzOffsetValue != null)
			{
				tzOffset = global::haxe.lang.Runtime.toInt(tzOffsetValue);
			}
			else
			{
				tzOffset = 0;
			}
			// time plus tzOffset is floored to a multiple of 86400000, the number of milliseconds
			// in a day, shifted back by tzOffset, and then advanced one day. With tzOffset 0 and
			// time 1.5 days, this gives 1 day + 1 day = 2 days, plus the offset. tzOffset is added
			// to time unchanged, so both must be in the same unit.
			return System.Math.Floor(time + tzOffset - (time + tzOffset) % 86400000.0 - tzOffset + 0.5) + 86400000.0 + global::haxe.lang.Runtime.toDouble(timeZone.context.defs._get(new global::haxe.root.Array<object>(new object[]{"commonVariables", "globalUpdateTimeOffset"})));
		}


		public virtual string getCellIdByMapId(string mapId)
		{
			// Returns the cell's cellId, or null when no cell belongs to the map id.
			object cell = this.context.modules.globalMap.getCellByMapId(mapId);
			if (cell != null)
			{
				return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "cellId", 75664925, true));
			}
			return null;
		}


		public virtual object chooseAdvice()
		{
			return this.context.modules.advices.chooseAdvice();
		}


		public virtual bool checkAdviceCondition(int adviceId, string data)
		{
			object advice = ((global::haxe.root.Array<object>)(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"advices"})))).__get(adviceId);
			// The condition counts as met only when the advices module returns the enum value with
			// index 0.
			if (global::haxe.lang.Runtime.toInt(((object)(this.context.modules.advices.checkCondition(global::haxe.lang.Runtime.getField(advice, "condition", 2083776923, true), data).index))) == 0)
			{
				return true;
			}
			return false;
		}


		public virtual bool adviceConditionRequiresPrimaryMap(int adviceId)
		{
			object advice = ((global::haxe.root.Array<object>)(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"advices"})))).__get(adviceId);
			return this.context.modules.advices.conditionRequiresPrimaryMap(global::haxe.lang.Runtime.getField(advice, "condition", 2083776923, true));
		}


		/// <summary>
		/// Returns an object with a boolean flag and a level. The flag is true, with the hero's
		/// current level, when that level equals the last index of heroBoostLevels. Otherwise the
		/// flag is false and the level is the maximum for the hero's fusionCounter.
		/// </summary>
		public virtual object getMaxHeroLevel(int heroId)
		{
			object hero = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
			if (hero == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:355: characters 19-66)");
			}
			global::haxe.root.Array<object> boostLevels = ((global::haxe.root.Array<object>)(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroBoostLevels"}))));
			// With 10 boost levels, a hero at level 9 takes the first branch.
			if (((int)(global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true))) == boostLevels.length - 1)
			{
				int level = ((int)(global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)));
				return new global::haxe.lang.DynamicObject(new int[]{478177344}, new object[]{true}, new int[]{1919096196}, new double[]{level});
			}
			int maxLevel = this.context.modules.heroes.getMaxHeroLevel(((int)(global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true))));
			return new global::haxe.lang.DynamicObject(new int[]{478177344}, new object[]{false}, new int[]{1919096196}, new double[]{maxLevel});
		}


		public virtual int getWinRating(string cellId)
		{
			return this.context.modules.battle.getWinRating(cellId);
		}


		public virtual bool isVideoOfferAvailable(string adConentId, double time)
		{
			return this.context.modules.videoOffers.isAvailable(adConentId, time);
		}


		public virtual double videoAdWaitTimeLeft(string adContentId, double time)
		{
			return this.context.modules.videoOffers.adWaitTimeLeft(adContentId, time);
		}


		public virtual string getLastCapturedCell(string cellType)
		{
			return this.context.modules.globalMap.getLastCapturedCell(cellType);
		}


		public virtual string getFirstPlayerEnemyBaseCellId()
		{
			return this.context.modules.globalMap.getFirstPlayerEnemyBaseCellId();
		}


		public virtual object getPrizePack(string name)
		{
			return this.context.modules.prizes.getPrizePack(name);
		}


		public virtual global::haxe.root.Array<object> getAllChestRewards(string chestId)
		{
			return this.context.modules.chests.getAllChestRewards(chestId);
		}


		public virtual double getPerksValue(string type, string target)
		{
			// When storage has an owner entry, perks are read from the owner. Otherwise they are
			// read from the player's own data.
			if (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"owner"})) != null)
			{
				return this.context.modules.perks.getPerksValueFromOwner(type, target);
			}
			return this.context.modules.perks.getPerksValueFromSelf(type, target);
		}


		public virtual double getPerksValueFromSelf(string type, string target)
		{
			return this.context.modules.perks.getPerksValueFromSelf(type, target);
		}


		public virtual int getClanDonateLevel()
		{
			global::evtedor.modules.PlayerModule player = this.context.modules.player;
			object clanDonateExpValue = player.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "clanDonateExp"}));
			// A missing clanDonateExp counts as 0 experience before conversion to a level.
			int clanDonateExp = (clanDonateExpValue != null ? global::haxe.lang.Runtime.toInt(clanDonateExpValue) : 0);
			return player.clanDonateExpToLevel(clanDonateExp);
		}


		public virtual int getMaxClanDonateLevel()
		{
			// The highest level is the last index, so 5 entries in clanDonateLevels give a maximum
			// of 4.
			return ((global::haxe.root.Array<object>)(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clanDonateLevels"})))).length - 1;
		}


		public virtual string getClanConsumableDefId()
		{
			// Returns a constant def id, independent of any state.
			return "clanwarconsumable";
		}


		public virtual int clanDonateExpToLevel(int exp)
		{
			return this.context.modules.player.clanDonateExpToLevel(exp);
		}


		public virtual object getClanDonateLevelDef()
		{
			global::evtedor.modules.PlayerModule player = this.context.modules.player;
			object clanDonateExpValue = player.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "clanDonateExp"}));
			int clanDonateExp = (clanDonateExpValue != null ? global::haxe.lang.Runtime.toInt(clanDonateExpValue) : 0);
			// Uses the same 0 default for missing experience as getClanDonateLevel, but returns
			// the level def instead of the number.
			return player.clanDonateExpToLevelDef(clanDonateExp);
		}


		public virtual object getClanDonateNextLevelDef()
		{
			return this.context.modules.player.getClanDonateNextLevelDef();
		}


		public virtual int clanDonateResourcesToExp(object resources)
		{
			return this.context.modules.player.clanDonateResourcesToExp(resources);
		}


		public virtual bool isClanPerkPackAvailable(string treeId, string packId)
		{
			// The third argument is always null here.
			return this.context.modules.clanPerks.isPackAvailable(treeId, packId, null);
		}


		public virtual object getClanPerkGrade(string treeId, string packId, int gradeIndex)
		{
			return this.context.modules.clanPerks.getGrade(treeId, packId, gradeIndex);
		}


		public virtual int getClanLevel(int exp)
		{
			return this.context.modules.clan.getLevel(exp);
		}


		public virtual int getAttacksCountPerWar()
		{
			return this.context.modules.clan.getAttacksCountPerWar();
		}


		public virtual int calcPointsForCarrierDamage(int initialHqHpPercent, int resultingHqHpPercent)
		{
			return this.context.modules.battle.calcPointsForCarrierDamage(initialHqHpPercent, resultingHqHpPercent);
		}


		/// <summary>
		/// Serializes the current battle's action list with haxe.Serializer into a string. It
		/// throws when no current battle actions are stored.
		/// </summary>
		public virtual string getDebugBattleActions()
		{
			global::haxe.root.Array<object> actions = ((global::haxe.root.Array<object>)(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle", "actions"}))));
			if (actions == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/Queries.hx:457: characters 35-89)");
			}
			return global::haxe.Serializer.run(actions);
		}


		/// <summary>
		/// Shared context for all queries; every lookup goes through its defs, storage or modules.
		/// </summary>
		public global::evtedor.Context context;

		/// <summary>
		/// Map layout queries read from the context's modules in the constructor.
		/// </summary>
		public global::evtedor.modules.maplayouts.MapLayoutQuerires mapLayout;
	}
}
