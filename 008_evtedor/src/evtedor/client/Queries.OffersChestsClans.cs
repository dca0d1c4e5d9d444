/*
 * Read-only queries over the game's stored player state and definition tables, each returning a
 * plain value or a dynamic object for the caller. Most methods pass the call straight to one of
 * the modules reached through `context.modules`. Others read nested fields under
 * `storage.data.self` with a null check at each level, and fall back to a default or throw "Value
 * is null!" when something required is missing. The competition, event and activity lookups fetch
 * an instance from its module's string map, or create and store one if the id exists in the
 * definitions, so these queries can add to module state.
 */
namespace evtedor.client {
    public partial class Queries {
        /// <summary>
        /// Builds a result object with the hero id, a nested info object holding `addedHero`, the
        /// def id and the amount. `amount` goes into the numeric part of the object rather than the
        /// object part.
        /// </summary>
        public virtual object GetFakeAddHeroPartsClientResult(string defId, int amount, bool addedHero) {
            // A negative id means no hero of this def is known. It is stored as null rather than
            // as the negative number.
            int lastHeroId = this.heroes.getLastHeroIdByDefId(defId);
            object info = new haxe.lang.DynamicObject(new int[]{697407706}, new object[]{addedHero}, new int[0], new double[0]);
            return new haxe.lang.DynamicObject(new int[]{138734197, 142895325, 1461859584}, new object[]{((lastHeroId < 0) ? null : (object)lastHeroId), info, defId}, new int[]{1426264536}, new double[]{amount});
        }
        
        /// <summary>
        /// Keeps only offers whose `type` field is exactly "global". It preserves the order of
        /// `getActiveOffers`, so this list and the one from `getActiveLocalOffers` split the same
        /// list between them.
        /// </summary>
        public virtual haxe.root.Array getActiveGlobalOffers(double time) {
            haxe.root.Array offers = this.getActiveOffers(time);
            haxe.root.Array result = new haxe.root.Array();
            int i = 0;
            while ((i < offers.length)) {
                object offer = offers.__get(i);
                i = (i + 1);
                // The increment comes before the test, so the loop always advances even when an
                // offer is skipped.
                if ((haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(offer, "type", 1292432058, true)) == "global")) {
                    result.push(offer);
                }
                
            }
            
            return result;
        }
        
        /// <summary>
        /// Keeps every active offer whose `type` is not "global", including offers with any other
        /// type value or with no type. Together with `getActiveGlobalOffers`, every active offer
        /// lands in exactly one list.
        /// </summary>
        public virtual haxe.root.Array getActiveLocalOffers(double time) {
            haxe.root.Array offers = this.getActiveOffers(time);
            haxe.root.Array result = new haxe.root.Array();
            int i = 0;
            while ((i < offers.length)) {
                object offer = offers.__get(i);
                i = (i + 1);
                if ((haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(offer, "type", 1292432058, true)) != "global")) {
                    result.push(offer);
                }
                
            }
            
            return result;
        }
        
        public virtual haxe.root.Array getActiveOffers(double time) {
            return this.context.modules.offers.getActiveOffers(time);
        }
        
        /// <summary>
        /// Looks up the pack at defs path offerPacks/offerId. A new `OfferRewardSelector` is built
        /// for each call around the module's shared `optionSelector`, and it picks an option from
        /// the pack's `rewardOptions` for the given time.
        /// </summary>
        public virtual object getOfferRewardOptionDef(string offerId, double time) {
            evtedor.modules.OffersModule offersModule = this.context.modules.offers;
            object offerPack = offersModule.defs._get(new haxe.root.Array(new object[]{"offerPacks", offerId}));
            // A missing pack short-circuits to null, so the selector is never called with a null
            // options list.
            object option = ((offerPack != null) ? new OfferRewardSelector(offersModule.optionSelector).getOption(haxe.lang.Runtime.getField(offerPack, "rewardOptions", 945691567, true), time) : null);
            // A null option and a missing pack both end in a null return.
            if ((option != null)) {
                return option;
            }
            
            return (null);
        }
        
        /// <summary>
        /// The test is inclusive: at exactly the free-chest time the chest already counts as
        /// available.
        /// </summary>
        public virtual bool isFreeChestAvailable(double time) {
            return (time >= this.context.modules.chests.getFreeChestTime());
        }
        
        public virtual double getFreeChestTime() {
            return this.context.modules.chests.getFreeChestTime();
        }
        
        public virtual string getFreeChestId() {
            return this.context.modules.chests.getFreeChestId();
        }
        
        public virtual bool canOpenChest(string chestId) {
            return this.context.modules.chests.canOpenChest(chestId);
        }
        
        public virtual object getRegularChestReward(int id) {
            return this.context.modules.chests.getRewardDef(id);
        }
        
        /// <summary>
        /// Finds the start of the next local day, shifted back to the global time scale, and adds
        /// the configured global update offset. With DAY 100, time 250 and tzOffset 30: 280 -
        /// 280%100 = 200; 200 - 30 + 0.5 floored is 170; 170 + 100 = 270; then
        /// `globalUpdateTimeOffset` is added.
        /// </summary>
        public virtual double getNextGlobalUpdateTime(double time) {
            evtedor.modules.TimeZoneModule timeZone = this.context.modules.timeZone;
            // A player without stored state or without a `tzOffset` is treated as having a zero
            // offset.
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object tzOffsetValue = ((self != null) ? haxe.lang.Runtime.getField(self, "tzOffset", 1357535673, true) : null);
            double tzOffset = ((tzOffsetValue != null) ? haxe.lang.Runtime.toDouble(tzOffsetValue) : ((double)(0)));
            // Adding 0.5 before `Floor` rounds the day start to the nearest whole number rather
            // than truncating a slightly low fractional result.
            return System.Math.Floor((time + tzOffset) - ((time + tzOffset) % evtedor.modules.TimeZoneModule.DAY) - tzOffset + 0.5) + evtedor.modules.TimeZoneModule.DAY + haxe.lang.Runtime.toDouble(timeZone.defs._get(new haxe.root.Array(new object[]{"commonVariables", "globalUpdateTimeOffset"})));
        }
        
        /// <summary>
        /// Returns null when the global map has no cell for this map id. Otherwise it returns the
        /// cell's `cellId` as a string.
        /// </summary>
        public virtual string getCellIdByMapId(string mapId) {
            object cell = this.context.modules.globalMap.getCellByMapId(mapId);
            if ((cell != null)) {
                return haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(cell, "cellId", 75664925, true));
            }
            
            return (null);
        }
        
        public virtual object chooseAdvice() {
            return this.context.modules.advices.chooseAdvice();
        }
        
        /// <summary>
        /// The advice is taken by position from the `advices` array in defs, so `adviceId` is an
        /// index into that array. The method returns the advices module's verdict on that advice's
        /// `condition` for the given data.
        /// </summary>
        public virtual bool checkAdviceCondition(int adviceId, string data) {
            object advice = ((haxe.root.Array)(this.context.defs._get(new haxe.root.Array(new object[]{"advices"})))).__get(adviceId);
            // The advice still holds while its condition still asks for something about data.
            if (this.context.modules.advices.checkCondition(haxe.lang.Runtime.getField(advice, "condition", 2083776923, true), data)) {
                return true;
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        /// Uses the same index lookup as `checkAdviceCondition`, but asks only whether the advice's
        /// condition needs the primary map.
        /// </summary>
        public virtual bool adviceConditionRequiresPrimaryMap(int adviceId) {
            object advice = ((haxe.root.Array)(this.context.defs._get(new haxe.root.Array(new object[]{"advices"})))).__get(adviceId);
            return this.context.modules.advices.conditionRequiresPrimaryMap(haxe.lang.Runtime.getField(advice, "condition", 2083776923, true));
        }
        
        /// <summary>
        /// Returns an object with a boolean flag and a numeric level. The flag is true, with the
        /// hero's current level, when the hero already sits on the last entry of `heroBoostLevels`.
        /// Otherwise the flag is false and the level is the cap the heroes module derives from the
        /// hero's `fusionCounter`.
        /// </summary>
        public virtual object getMaxHeroLevel(int heroId) {
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object heroStates = ((self != null) ? haxe.lang.Runtime.getField(self, "heroes", 138740456, true) : null);
            // Hero states are keyed by the hero id turned into a string. An unknown id, or missing
            // state at any level, ends in the throw below.
            object heroValue = ((heroStates != null) ? haxe.root.Reflect.field(heroStates, haxe.root.Std.@string(((object)(heroId)))) : null);
            object hero = default(object);
            if ((heroValue != null)) {
                hero = heroValue;
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:564: characters 20-67)");
            }
            
            haxe.root.Array boostLevels = ((haxe.root.Array)(this.context.defs._get(new haxe.root.Array(new object[]{"heroBoostLevels"}))));
            // With five boost levels the last index is 4, so a hero at level 4 takes this branch.
            if (((int)(haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) == (boostLevels.length - 1))) {
                int level = ((int)(haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)));
                return new haxe.lang.DynamicObject(new int[]{478177344}, new object[]{true}, new int[]{1919096196}, new double[]{((double)(level))});
            }
            
            int maxLevel = this.context.modules.heroes.queries.getMaxHeroLevel(((int)(haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true))));
            return new haxe.lang.DynamicObject(new int[]{478177344}, new object[]{false}, new int[]{1919096196}, new double[]{((double)(maxLevel))});
        }
        
        public virtual int getWinRating(string cellId) {
            return this.context.modules.battle.getWinRating(cellId);
        }
        
        public virtual bool isAdAvailable(string adConentId, double time) {
            return this.context.modules.ads.isAvailable(adConentId, time);
        }
        
        /// <summary>
        /// True as soon as `currentRewards` holds a non-null `preprocessedPrizes` array. A missing
        /// `rewardedVideoData` or `currentRewards` gives false.
        /// </summary>
        public virtual bool isFyberBoatRewardGenerated() {
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object rewardedVideoData = ((self != null) ? haxe.lang.Runtime.getField(self, "rewardedVideoData", 679231703, true) : null);
            object currentRewards = ((rewardedVideoData != null) ? haxe.lang.Runtime.getField(rewardedVideoData, "currentRewards", 961698539, true) : null);
            return !(((((currentRewards != null) ? ((haxe.root.Array)(haxe.lang.Runtime.getField(currentRewards, "preprocessedPrizes", 771630092, true))) : null) == null)));
        }
        
        /// <summary>
        /// Only presence is tested: any non-null `preprocessedPrizesReadyForClaim` value gives
        /// true, even false or an empty value.
        /// </summary>
        public virtual bool isFyberBoatRewardReadyToClaim() {
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object rewardedVideoData = ((self != null) ? haxe.lang.Runtime.getField(self, "rewardedVideoData", 679231703, true) : null);
            return !(((((rewardedVideoData != null) ? haxe.lang.Runtime.getField(rewardedVideoData, "preprocessedPrizesReadyForClaim", 1955627914, true) : null) == null)));
        }
        
        public virtual double getTimespanOfAdSpeedup(double operationDuration) {
            return this.context.modules.ads.getTimespanOfAdSpeedup(operationDuration);
        }
        
        public virtual bool canReceiveBattleRewardBonus(string adConentId) {
            return this.context.modules.ads.canReceiveBattleRewardBonus(adConentId);
        }
        
        public virtual double adWaitTimeLeft(string adContentId, double time) {
            return this.context.modules.ads.adWaitTimeLeft(adContentId, time);
        }
        
        public virtual string getLastCapturedCell(string cellType) {
            return this.context.modules.globalMap.getLastCapturedCell(cellType);
        }
        
        public virtual string getFirstPlayerEnemyBaseCellId() {
            return this.context.modules.globalMap.getFirstPlayerEnemyBaseCellId();
        }
        
        public virtual haxe.root.Array getPreprocessedPrizePack() {
            return this.context.modules.prizes.getPreprocessedPrizePack();
        }
        
        public virtual haxe.root.Array getAllChestRewards(string chestId) {
            return this.context.modules.chests.getAllChestRewards(chestId);
        }
        
        /// <summary>
        /// Reads the player's stored clan donation experience, treating a missing value as 0. It
        /// then converts that experience to a level through the player module.
        /// </summary>
        public virtual int getClanDonateLevel() {
            evtedor.modules.PlayerModule playerModule = this.context.modules.player;
            object self = haxe.lang.Runtime.getField(playerModule.context.storage.data, "self", 1280347020, true);
            object playerData = ((self != null) ? haxe.lang.Runtime.getField(self, "player", 934865761, true) : null);
            object clanDonateExp = ((playerData != null) ? haxe.lang.Runtime.getField(playerData, "clanDonateExp", 868347832, true) : null);
            return playerModule.clanDonateExpToLevel(((clanDonateExp != null) ? haxe.lang.Runtime.toInt(clanDonateExp) : 0));
        }
        
        public virtual int getMaxClanDonateLevel() {
            // The highest level is the last index of `clanDonateLevels`. Five entries give 4, and
            // an empty array gives -1.
            return ((haxe.root.Array)(this.context.defs._get(new haxe.root.Array(new object[]{"clanDonateLevels"})))).length - 1;
        }
        
        /// <summary>
        /// Each of these def-id getters returns a fixed string, so callers share one spelling of
        /// the id.
        /// </summary>
        public virtual string getClanConsumableDefId() {
            return "clanwarconsumable";
        }
        
        public virtual string getExpertiseCardDefId() {
            return "expertiseCard";
        }
        
        public virtual string getClanHhConsumableDefId() {
            return "clanHhConsumable";
        }
        
        public virtual string getAbilityDiceDefId() {
            return "abilityDice";
        }
        
        public virtual int clanDonateExpToLevel(int exp) {
            return this.context.modules.player.clanDonateExpToLevel(exp);
        }
        
        /// <summary>
        /// Reads experience in the same way as `getClanDonateLevel`, with 0 when missing. It
        /// returns the whole level definition instead of the level number.
        /// </summary>
        public virtual object getClanDonateLevelDef() {
            evtedor.modules.PlayerModule playerModule = this.context.modules.player;
            object self = haxe.lang.Runtime.getField(playerModule.context.storage.data, "self", 1280347020, true);
            object playerData = ((self != null) ? haxe.lang.Runtime.getField(self, "player", 934865761, true) : null);
            object clanDonateExp = ((playerData != null) ? haxe.lang.Runtime.getField(playerData, "clanDonateExp", 868347832, true) : null);
            return playerModule.clanDonateExpToLevelDef(((clanDonateExp != null) ? haxe.lang.Runtime.toInt(clanDonateExp) : 0));
        }
        
        public virtual object getClanDonateNextLevelDef() {
            return this.context.modules.player.getClanDonateNextLevelDef();
        }
        
        public virtual int clanDonateResourcesToExp(object resources) {
            return this.context.modules.player.clanDonateResourcesToExp(resources);
        }
        
        /// <summary>
        /// Passes null as the third argument to the clan perks module, so only the tree and pack
        /// ids take part in the check.
        /// </summary>
        public virtual bool isClanPerkPackAvailable(string treeId, string packId) {
            return this.context.modules.clanPerks.isPackAvailable(treeId, packId, null);
        }
        
        public virtual haxe.root.Array getAvailableFreeDailyRewards() {
            return this.context.modules.dailyRewardsChain.getAvailableRewards();
        }
        
        public virtual object getClanPerkGrade(string treeId, string packId, int gradeIndex) {
            return this.context.modules.clanPerks.getGrade(treeId, packId, gradeIndex);
        }
        
        public virtual int getClanLevel(int exp) {
            return this.context.modules.clan.getLevel(exp);
        }
        
        public virtual int getAttacksCountPerWar() {
            return this.context.modules.clan.getAttacksCountPerWar();
        }
        
        public virtual bool isClanInvitationsEnabled() {
            return this.context.modules.clan.isInvitationsEnabled();
        }
        
        public virtual bool isClansAvailable() {
            return this.context.modules.clan.isClansAvailable();
        }
        
        /// <summary>
        /// A player counts as a deserter only while the time is strictly before the stored rejoin
        /// expiry. With no stored expiry the answer is false.
        /// </summary>
        public virtual bool isDeserter(double time) {
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object expireTime = ((self != null) ? haxe.lang.Runtime.getField(self, "deserterRejoinExpireTime", 469230507, true) : null);
            if ((expireTime != null)) {
                return (time < haxe.lang.Runtime.toDouble(expireTime));
            }
            
            return false;
        }
        
        public virtual int calcPointsForCarrierDamage(int initialHqHpPercent, int resultingHqHpPercent) {
            return this.context.modules.battle.calcPointsForCarrierDamage(initialHqHpPercent, resultingHqHpPercent);
        }
        
        public virtual double getTimeForNextDailyStreakCountDay(double curTime) {
            return this.context.modules.dailyRewardsChain.getTimeForNextStreakCountDay(curTime);
        }
        
        public virtual int getDaysForNextDailyReward() {
            return this.context.modules.dailyRewardsChain.getDaysForNextReward();
        }
        
        /// <summary>
        /// Builds a JSON text of the form {"state": {"self":...,"map":...}} by joining strings
        /// around two `JsonPrinter` outputs. It throws if either `self` or `map` is missing from
        /// storage, so both must be loaded first.
        /// </summary>
        public virtual string getSerializedState() {
            object selfValue = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object self = default(object);
            if ((selfValue != null)) {
                self = selfValue;
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:709: characters 47-79)");
            }
            
            string selfJson = haxe.format.JsonPrinter.print(self, null, null);
            object mapValue = haxe.lang.Runtime.getField(this.context.storage.data, "map", 5442204, true);
            object map = default(object);
            if ((mapValue != null)) {
                map = mapValue;
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:710: characters 46-77)");
            }
            
            // The literal pieces supply the outer braces and keys, so the result is only valid
            // JSON because each printed part is itself a complete JSON value.
            return haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("{\"state\": {\"self\":", selfJson), ",\n\"map\":"), haxe.format.JsonPrinter.print(map, null, null)), "}}");
        }
        
        /// <summary>
        /// Serializes the current battle's action list with `haxe.Serializer`, so the result is in
        /// that library's format and not JSON. It throws when there is no current battle or it has
        /// no actions.
        /// </summary>
        public virtual string getDebugBattleActions() {
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object currentBattle = ((self != null) ? haxe.lang.Runtime.getField(self, "currentBattle", 960054865, true) : null);
            haxe.root.Array actionsValue = ((currentBattle != null) ? ((haxe.root.Array)(haxe.lang.Runtime.getField(currentBattle, "actions", 1731068925, true))) : null);
            haxe.root.Array actions = default(haxe.root.Array);
            if ((actionsValue != null)) {
                actions = actionsValue;
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:714: characters 36-90)");
            }
            
            return haxe.Serializer.run(actions);
        }
        
        /// <summary>
        /// Reads the completion flag for this tutorial id from `tutorialStagesDone`. A missing
        /// state, map or entry all give false, and a present entry is converted to a bool.
        /// </summary>
        public virtual bool isTutorDone(string tutorId) {
            object self = haxe.lang.Runtime.getField(this.context.modules.tutorial.context.storage.data, "self", 1280347020, true);
            object stagesDone = ((self != null) ? haxe.lang.Runtime.getField(self, "tutorialStagesDone", 961821781, true) : null);
            object done = ((stagesDone != null) ? haxe.root.Reflect.field(stagesDone, tutorId) : null);
            if ((done != null)) {
                return haxe.lang.Runtime.toBool(done);
            }
            
            return false;
        }
        
        /// <summary>
        /// Returns the ids of stored unit mutators that are still running and whose definition
        /// targets `unitId`, in the order of the stored keys. Stored state maps each mutator id to
        /// its end time. For example, a mutator ending at 500 is returned at time 400 but not at
        /// time 500.
        /// </summary>
        public virtual haxe.root.Array getActiveUnitMutator(double time, string unitId) {
            evtedor.client.Queries queries = this;
            haxe.root.Array result = new haxe.root.Array(new object[]{});
            object self = haxe.lang.Runtime.getField(this.context.storage.data, "self", 1280347020, true);
            object unitMutators = ((self != null) ? haxe.lang.Runtime.getField(self, "unitMutators", 499058165, true) : null);
            if ((unitMutators != null)) {
                object mutators = unitMutators;
                int i = 0;
                haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(mutators);
                while ((i < keys.length)) {
                    string mutatorId = haxe.lang.Runtime.toString(keys.__get(i));
                    i = (i + 1);
                    // A mutator whose end time is at or before the current time is skipped, so
                    // expired entries still left in storage never match.
                    if ((time >= haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(mutators, mutatorId)))) {
                        continue;
                    }
                    
                    // Every running mutator must have a `unitId` in defs. A stored id without one
                    // makes the whole query throw, even if it would not have matched.
                    string mutatorUnitId = haxe.lang.Runtime.toString(queries.context.defs._get(new haxe.root.Array(new object[]{"unitMutators", mutatorId, "unitId"})));
                    if ((mutatorUnitId != null)) {
                    }
                    else {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/client/Queries.hx:727: characters 37-92)");
                    }
                    
                    if ((mutatorUnitId == unitId)) {
                        result.push(mutatorId);
                    }
                    
                }
                
            }
            
            return result;
        }
        
        public virtual int getPeriodNumber(double time, double userOffset, double eventOffset, double period) {
            return this.context.modules.timeZone.getPeriodNumber(time, userOffset, eventOffset, period);
        }
        
        public virtual double getPeriodStartTime(int periodNum, double userOffset, double eventOffset, double period) {
            return this.context.modules.timeZone.getPeriodStartTime(periodNum, userOffset, eventOffset, period);
        }
        
        public virtual int getMarketTypeLimit(string marketType) {
            return this.context.modules.mapStorage.getMarketTypeLimit(marketType);
        }
        
        public virtual int getUnitResearchLevel(string defId) {
            // The three research-level getters go through this class's own `research` member
            // rather than `context.modules`.
            return this.research.getUnitLevel(defId);
        }
        
        public virtual int getActionResearchLevel(string defId) {
            return this.research.getActionLevel(defId);
        }
        
        public virtual int getMineResearchLevel(string defId) {
            return this.research.getMineLevel(defId);
        }
        
        public virtual int getMapItemLimit(string defType) {
            return this.context.modules.mapStorage.getMapItemLimit(defType);
        }
        
        public virtual int getMapItemsCount(string defType) {
            return this.context.modules.mapStorage.getMapItemsCount(defType);
        }
        
        public virtual bool checkBaseSkinAvailable(string baseSkinId) {
            return this.context.modules.baseSkins.checkBaseSkinAvailable(baseSkinId);
        }
        
        /// <summary>
        /// The battle module returns a richer result, and only its `canStart` field is passed on.
        /// </summary>
        public virtual bool canStartCellBattle(double time, string cellId, bool spendReal) {
            return haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(this.context.modules.battle.canStartCellBattle(time, cellId, spendReal), "canStart", 1923003954, true));
        }
        
        /// <summary>
        /// Returns false unless the state reported by the helper object is "idle". It then scans
        /// hero definitions in key order and returns true at the first hero that has both a
        /// `rareReceipt` and a `restriction` whose restrictions are met. It returns false if no
        /// such hero exists.
        /// </summary>
        public virtual bool canStartHeroCraftTutorial() {
            evtedor.client.Queries queries = this;
            if ((haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(new Queries_canStartHeroCraftTutorial_778__Fun(queries).__hx_invoke0_o(), "state", 67859985, true), "stateId", 912399436, true)) != "idle")) {
                return false;
            }
            
            bool restrictionsMet = false;
            object heroDefs = this.context.defs._get(new haxe.root.Array(new object[]{"heroes"}));
            int i = 0;
            haxe.root.Array keys = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroDefs);
            while ((i < keys.length)) {
                // `i++` inside the lookup advances the loop before the body runs, so no path can
                // loop forever on one key.
                object heroDef = haxe.root.Reflect.field(heroDefs, haxe.lang.Runtime.toString(keys.__get(i++)));
                // Heroes without a `rareReceipt`, or without a restriction, leave the flag
                // untouched. The flag only turns true in the same pass that then returns, so a
                // later hero never inherits it.
                if ((((haxe.root.Array)(haxe.lang.Runtime.getField(heroDef, "rareReceipt", 928283574, true))) != null)) {
                    object restriction = haxe.lang.Runtime.getField(heroDef, "restriction", 996864012, true);
                    if ((restriction != null)) {
                        restrictionsMet = queries.context.modules.restrictions.areRestrictionsMet(restriction);
                        // Logs each evaluated restriction with its result, which makes every check
                        // visible in the trace output.
                        haxe.Log.trace.__hx_invoke2_o(((double)(0)), haxe.lang.Runtime.concat(haxe.lang.Runtime.concat(haxe.root.Std.@string(restriction), " "), haxe.root.Std.@string(((object)(restrictionsMet)))), ((double)(0)), new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canStartHeroCraftTutorial", "rambo.client.Queries", "Queries.hx"}, new int[]{1981972957}, new double[]{799}));
                    }
                    
                }
                
                if (restrictionsMet) {
                    return true;
                }
                
            }
            
            return false;
        }
        
        public virtual bool isInformersEventActive(double time) {
            return this.context.modules.informers.isEventActive(time);
        }
        
        public virtual bool isInformersEventAvailable(double time) {
            return this.context.modules.informers.isEventAvailable(time);
        }
        
        public virtual bool canGetInformersOnCell(string cellId, double time) {
            return this.context.modules.informers.canGetInformersOnCell(cellId, time);
        }
        
        /// <summary>
        /// Returns false when the informers event is not active. While it is active, it returns the
        /// module's `isMaxInformers` result.
        /// </summary>
        public virtual bool canSpawnInformersBase(double time) {
            if (this.context.modules.informers.isEventActive(time)) {
                return this.context.modules.informers.isMaxInformers();
            }
            
            return false;
        }
        
        public virtual int getCurrentClanHeadhuntingMilestoneResetsCount(double startTime, double currentTime) {
            return this.context.modules.headhunting.getCurrentMilestoneResetsCount(startTime, currentTime);
        }
        
        /// <summary>
        /// Passing null as the level leaves the level choice to the hero skills module. The next
        /// method passes an explicit boxed level instead.
        /// </summary>
        public virtual bool checkHeroSkillUpgradeRestriction(int heroId, int slotIndex) {
            return this.context.modules.heroSkills.checkHeroSkillUpgradeRestriction(heroId, slotIndex, null);
        }
        
        public virtual bool checkHeroSkillUpgradeRestrictionForSpecifiedLevel(int heroId, int slotIndex, int level) {
            return this.context.modules.heroSkills.checkHeroSkillUpgradeRestriction(heroId, slotIndex, ((object)(level)));
        }
        
        public virtual bool needToRefillBasesDeficit(int activeCount, int standbyCount, int selectableCount, int basesCount, double startTime, double endTime, double time) {
            return this.context.modules.headhunting.hasBasesDeficiteParametrized(activeCount, standbyCount, selectableCount, basesCount, startTime, endTime, time);
        }
        
        /// <summary>
        /// Builds a plain object from the ad content id and the speedup time span. The span is
        /// stored as given, including null.
        /// </summary>
        public virtual object createVideoRewardReceivedData(string adContentId, object speedupTimeSpan) {
            return new haxe.lang.DynamicObject(new int[]{596681745, 1464449337}, new object[]{adContentId, speedupTimeSpan}, new int[0], new double[0]);
        }
        
        /// <summary>
        /// Fetches the competition from the module's map, or creates and stores one on first use,
        /// then returns the rewards of its current level. The same get-or-create steps are repeated
        /// in the next two methods, and all three add to the module's map.
        /// </summary>
        public virtual haxe.root.Array getCompetitionRewards(string competitionId) {
            evtedor.modules.CompetitionsModule competitions = this.context.modules.competitions;
            evtedor.modules.CompetitionModule competition = default(evtedor.modules.CompetitionModule);
            if (competitions.competitions.exists(competitionId)) {
                competition = ((evtedor.modules.CompetitionModule)(competitions.competitions.get(competitionId)));
            }
            else {
                haxe.IMap competitionMap = competitions.competitions;
                // Only ids present under `competitions` in defs may create an instance. Any other
                // id throws before anything is stored, so the map never holds undefined
                // competitions.
                if (!haxe.root.Reflect.hasField(competitions.context.defs._get(new haxe.root.Array(new object[]{"competitions"})), competitionId)) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create competition: Undefined competition id \"", competitionId), "\""));
                }
                
                evtedor.modules.CompetitionModule created = new evtedor.modules.CompetitionModule(competitionId, competitions.context.storage, competitions.context.defs, competitions.conditionProcessor, competitions.context.modules.player, competitions.context.modules.statuesModule, competitions.context.modules.events, competitions.context.modules.miniGames, competitions.context.modules.chests);
                ((haxe.ds.StringMap)competitionMap).set(competitionId, created);
                competition = created;
            }
            
            return competition.getCurrentLevelRewards();
        }
        
        /// <summary>
        /// Returns the `minScore` of the competition's current level reward set. When there is no
        /// set it returns 0, so callers cannot tell "no set" from a real minimum of 0.
        /// </summary>
        public virtual int getCompetitionMinScore(string competitionId) {
            evtedor.modules.CompetitionsModule competitions = this.context.modules.competitions;
            evtedor.modules.CompetitionModule competition = default(evtedor.modules.CompetitionModule);
            if (competitions.competitions.exists(competitionId)) {
                competition = ((evtedor.modules.CompetitionModule)(competitions.competitions.get(competitionId)));
            }
            else {
                haxe.IMap competitionMap = competitions.competitions;
                if (!haxe.root.Reflect.hasField(competitions.context.defs._get(new haxe.root.Array(new object[]{"competitions"})), competitionId)) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create competition: Undefined competition id \"", competitionId), "\""));
                }
                
                evtedor.modules.CompetitionModule created = new evtedor.modules.CompetitionModule(competitionId, competitions.context.storage, competitions.context.defs, competitions.conditionProcessor, competitions.context.modules.player, competitions.context.modules.statuesModule, competitions.context.modules.events, competitions.context.modules.miniGames, competitions.context.modules.chests);
                ((haxe.ds.StringMap)competitionMap).set(competitionId, created);
                competition = created;
            }
            
            object rewardSet = competition.getCurrentLevelRewardSet();
            if ((rewardSet != null)) {
                return ((int)(haxe.lang.Runtime.getField_f(rewardSet, "minScore", 1880154208, true)));
            }
            
            return 0;
        }
        
        /// <summary>
        /// The event id stored in the player's competition state wins over the default in defs. The
        /// default must still exist, or the call throws even when a stored id is present.
        /// </summary>
        public virtual string getCompetitionEventId(string competitionId) {
            evtedor.modules.CompetitionsModule competitions = this.context.modules.competitions;
            evtedor.modules.CompetitionModule competition = default(evtedor.modules.CompetitionModule);
            if (competitions.competitions.exists(competitionId)) {
                competition = ((evtedor.modules.CompetitionModule)(competitions.competitions.get(competitionId)));
            }
            else {
                haxe.IMap competitionMap = competitions.competitions;
                if (!haxe.root.Reflect.hasField(competitions.context.defs._get(new haxe.root.Array(new object[]{"competitions"})), competitionId)) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create competition: Undefined competition id \"", competitionId), "\""));
                }
                
                evtedor.modules.CompetitionModule created = new evtedor.modules.CompetitionModule(competitionId, competitions.context.storage, competitions.context.defs, competitions.conditionProcessor, competitions.context.modules.player, competitions.context.modules.statuesModule, competitions.context.modules.events, competitions.context.modules.miniGames, competitions.context.modules.chests);
                ((haxe.ds.StringMap)competitionMap).set(competitionId, created);
                competition = created;
            }
            
            object self = haxe.lang.Runtime.getField(competition.storage.data, "self", 1280347020, true);
            object competitionStates = ((self != null) ? haxe.lang.Runtime.getField(self, "competitions", 1796990164, true) : null);
            object competitionState = ((competitionStates != null) ? haxe.root.Reflect.field(competitionStates, competition.competitionId) : null);
            string storedEventId = ((competitionState != null) ? haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(competitionState, "eventId", 110805653, true)) : null);
            string defaultEventId = haxe.lang.Runtime.toString(competition.defs._get(new haxe.root.Array(new object[]{"competitions", competition.competitionId, "eventId"})));
            if ((defaultEventId != null)) {
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/CompetitionModule.hx:46: characters 17-69)");
            }
            
            string eventId = ((storedEventId != null) ? storedEventId : defaultEventId);
            evtedor.modules.EventsModule eventsModule = competition.eventsModule;
            evtedor.modules.Event competitionEvent = default(evtedor.modules.Event);
            // Resolving the event through the events module's map creates and caches it, or throws
            // for an id missing from defs. The returned id is then the resolved event's own id.
            if (eventsModule.events.exists(eventId)) {
                competitionEvent = ((evtedor.modules.Event)(eventsModule.events.get(eventId)));
            }
            else {
                haxe.IMap eventMap = eventsModule.events;
                if (!haxe.root.Reflect.hasField(eventsModule.defs._get(new haxe.root.Array(new object[]{"events"})), eventId)) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
                }
                
                evtedor.modules.Event createdEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
                ((haxe.ds.StringMap)eventMap).set(eventId, createdEvent);
                competitionEvent = createdEvent;
            }
            
            return competitionEvent.eventId;
        }
        
        /// <summary>
        /// Resolves the event, then the activity it runs, and returns that activity's start time.
        /// It creates and caches the event and activity instances when they are not yet in their
        /// modules' maps.
        /// </summary>
        public virtual double getEventStartTime(string eventId) {
            evtedor.modules.EventsModule eventsModule = this.context.modules.events;
            evtedor.modules.Event gameEvent = default(evtedor.modules.Event);
            if (eventsModule.events.exists(eventId)) {
                gameEvent = ((evtedor.modules.Event)(eventsModule.events.get(eventId)));
            }
            else {
                haxe.IMap eventMap = eventsModule.events;
                if (!haxe.root.Reflect.hasField(eventsModule.defs._get(new haxe.root.Array(new object[]{"events"})), eventId)) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create event: Undefined event id \"", eventId), "\""));
                }
                
                evtedor.modules.Event createdEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
                ((haxe.ds.StringMap)eventMap).set(eventId, createdEvent);
                gameEvent = createdEvent;
            }
            
            evtedor.modules.ActivitiesModule activitiesModule = gameEvent.activities;
            object self = haxe.lang.Runtime.getField(gameEvent.storage.data, "self", 1280347020, true);
            object eventStates = ((self != null) ? haxe.lang.Runtime.getField(self, "events", 376065817, true) : null);
            object eventState = ((eventStates != null) ? haxe.root.Reflect.field(eventStates, gameEvent.eventId) : null);
            object startData = ((eventState != null) ? haxe.lang.Runtime.getField(eventState, "startData", 2069286828, true) : null);
            object eventDef = gameEvent.defs._get(new haxe.root.Array(new object[]{"events", gameEvent.eventId}));
            if ((eventDef != null)) {
            }
            else {
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/EventsModule.hx:167: characters 16-48)");
            }
            
            // Once the event has stored `startData`, the activity id comes from its `parameters`.
            // Before that, it comes from the event definition, so a started event can run a
            // different activity than its definition names.
            string activityId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(((startData != null) ? haxe.lang.Runtime.getField(startData, "parameters", 1367260842, true) : eventDef), "activityId", 1492434826, true));
            evtedor.modules.Activity activity = default(evtedor.modules.Activity);
            if (activitiesModule.activities.exists(activityId)) {
                activity = ((evtedor.modules.Activity)(activitiesModule.activities.get(activityId)));
            }
            else {
                haxe.IMap activityMap = activitiesModule.activities;
                if (!haxe.root.Reflect.hasField(activitiesModule.defs._get(new haxe.root.Array(new object[]{"activities"})), activityId)) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Can\'t create activity: Undefined activity id \"", activityId), "\""));
                }
                
                evtedor.modules.Activity createdActivity = new evtedor.modules.Activity(activitiesModule, activityId, activitiesModule.defs, activitiesModule.storage, activitiesModule.scheduler);
                ((haxe.ds.StringMap)activityMap).set(activityId, createdActivity);
                activity = createdActivity;
            }
            
            // A stored activity state is used as the start information as it stands. Otherwise the
            // information is built from the definition.
            object activitySelf = haxe.lang.Runtime.getField(activity.storage.data, "self", 1280347020, true);
            object activityStates = ((activitySelf != null) ? haxe.lang.Runtime.getField(activitySelf, "activities", 1491645421, true) : null);
            object activityStateValue = ((activityStates != null) ? haxe.root.Reflect.field(activityStates, activity.activityId) : null);
            object startInfo = default(object);
            if ((activityStateValue != null)) {
                object activityState = default(object);
                if ((activityStateValue != null)) {
                    activityState = activityStateValue;
                }
                else {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:70: characters 40-59)");
                }
                
                startInfo = activityState;
            }
            else {
                object activityDef = activity.defs._get(new haxe.root.Array(new object[]{"activities", activity.activityId}));
                if ((activityDef != null)) {
                }
                else {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ActivitiesModule.hx:64: characters 16-47)");
                }
                
                object startType = haxe.lang.Runtime.getField(activityDef, "startType", 100428860, true);
                double startTime = ((double)(0));
                // The first field name of `startType` selects how the start is found. "scheduled"
                // asks the scheduler, "single" reads a fixed `startTime`, and any other name
                // throws "invalid choice".
                switch (haxe.lang.Runtime.toString(haxe.root.Reflect.fields(startType).__get(0))) {
                    case "scheduled":
                    {
                        startTime = activity.scheduler.getActivityStartTime(activity.activityId);
                        break;
                    }
                    
                    
                    case "single":
                    {
                        startTime = haxe.lang.Runtime.getField_f(haxe.lang.Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
                        break;
                    }
                    
                    
                    default:
                    {
                        throw haxe.lang.HaxeException.wrap("invalid choice");
                    }
                    
                }
                
                haxe.root.Array stageDurations = ((haxe.root.Array)(haxe.lang.Runtime.getField(activityDef, "stageDurations", 957253633, true)));
                // The built object pairs the definition's `stageDurations` with the chosen start
                // time, the same information a stored activity state provides.
                startInfo = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
            }
            
            // `ActivityTools.getStartTime` reads the final value from either kind of start
            // information, so both branches above must produce objects it accepts.
            return ActivityTools.getStartTime(startInfo);
        }
        
    }
}
