/*
 * Runs named game commands against one shared Context that holds storage data, definitions and
 * modules. execute records the command time and hands the command to doExecute. For a player with
 * a clan id, execute also compares the stored rating before and after the command and queues a
 * server command when the rating changed. doExecute lets the tutorial module take over or complete
 * a stage, calls dispatch to map the name to a handler and convert its positional arguments, then
 * runs the achievement, mission, base skin and competition passes, and ends with cleanup, which
 * resets commandTime to 0. Most handlers pass commandTime to a single module, while a few read and
 * write storage paths directly.
 */
using haxe.lang;
using haxe.root;
using evtedor.core;
using evtedor.client;
using evtedor.modules;
using DynamicObject = haxe.root._DynamicObject.DynamicObject_Impl_;

namespace evtedor {
    /// <summary>
    /// Implements CommandExecutor over a single Context. Between calls it keeps only the context
    /// and commandTime.
    /// </summary>
    public class Commands : HxObject, IHxObject, CommandExecutor {
        /// <summary>
        /// Shared game context. Every handler reaches storage data, definitions (defs), the service
        /// processor and all modules through it.
        /// </summary>
        public Context context;
        /// <summary>
        /// Time of the command now running. execute sets it before anything else and cleanup sets
        /// it back to 0, so a handler reached any other way sees 0 or a stale value.
        /// </summary>
        public double commandTime;

        /// <summary>
        /// Keeps the given context. commandTime stays at its default of 0 until execute runs.
        /// </summary>
        public Commands(Context context) {
            this.context = context;
        }

        /// <summary>
        /// Entry point for one command. Returns the handler's or tutorial override's value, or null
        /// for handlers with no result.
        /// </summary>
        public object execute(double time, string name, Array args) {
            // Set first, because doExecute, every handler and the post-command passes read
            // commandTime rather than taking a time argument.
            commandTime = time;
            // A player with no self record, or with no clanId, skips the rating comparison and
            // goes straight to doExecute.
            object selfObj = Runtime.getField(context.storage.data, "self", 1280347020, true);
            string clanId = (selfObj != null) ? Runtime.toString(Runtime.getField(selfObj, "clanId", 84724049, true)) : null;
            if (clanId == null) {
                return doExecute(name, args);
            }

            // Snapshot of the rating before the command. Each step along self.player.rating allows
            // a missing parent, which leaves oldRating null.
            object oldSelfObj = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object oldPlayerObj = (oldSelfObj != null) ? Runtime.getField(oldSelfObj, "player", 934865761, true) : null;
            object oldRating = (oldPlayerObj != null) ? Runtime.getField(oldPlayerObj, "rating", 998913053, true) : null;

            // doExecute ends with cleanup, so commandTime is 0 again after this call. The rating
            // comparison below does not use it.
            object result = doExecute(name, args);

            // Read again from storage after the command, so the comparison sees whatever the
            // handler wrote.
            object newSelfObj = Runtime.getField(context.storage.data, "self", 1280347020, true);
            object newPlayerObj = (newSelfObj != null) ? Runtime.getField(newSelfObj, "player", 934865761, true) : null;
            object newRating = (newPlayerObj != null) ? Runtime.getField(newPlayerObj, "rating", 998913053, true) : null;

            // Missing ratings count as 0. Example: 1200 before and 1215 after queues the server
            // command. Null before and 0 after does not, because both become 0.
            int oldRatingValue = (oldRating != null) ? Runtime.toInt(oldRating) : 0;
            int newRatingValue = (newRating != null) ? Runtime.toInt(newRating) : 0;
            if (newRatingValue != oldRatingValue) {
                // Queued with an empty argument list on the transaction changes reached through
                // the clan module's context. It is pushed at most once per command, however large
                // the change.
                context.modules.clan.context.modules.transaction.changes.push(Change.ExecuteServerCommand("updatePlayerClanRating", new Array(new object[0])));
            }
            return result;
        }

        /// <summary>
        /// Resets the per-command state: commandTime goes to 0 and commandEvents gets a fresh empty
        /// events array. It runs at the end of every doExecute that completes.
        /// </summary>
        public void cleanup() {
            commandTime = 0;
            context.modules.commandEvents.events = new Array(new object[0]);
        }

        /// <summary>
        /// Runs one command with tutorial handling and the post-command passes. execute calls it
        /// after commandTime is set.
        /// </summary>
        public object doExecute(string name, Array args) {
            // The tutorial module classifies the command. It returns one of two stage-bound
            // variants, or some other state, which means the tutorial plays no part in this
            // command.
            TutorialStateOfCommand state = context.modules.tutorial.getCommandState(name, args);
            object result = null;
            var withOverride = state as TutorialStateOfCommand_commandWithOverride;
            var withoutOverride = state as TutorialStateOfCommand_commandWithoutOverride;
            // Override case: the tutorial's own execute produces the result and dispatch is never
            // called. The stage is completed after that.
            if (withOverride != null) {
                result = context.modules.tutorial.execute(commandTime, state);
                context.modules.tutorial.completeStage(withOverride.currentStage, withOverride.def);
            }
            else if (withoutOverride != null) {
                result = dispatch(name, args);
                context.modules.tutorial.completeStage(withoutOverride.currentStage, withoutOverride.def);
            }
            else {
                // Commands the tutorial does not track go straight to dispatch.
                result = dispatch(name, args);
            }
            // These passes run after every command, in this order, all at commandTime. If the
            // command throws, the exception leaves doExecute before these passes and before
            // cleanup.
            context.modules.achievements.processAchievements(commandTime);
            context.modules.missions.processMissions(commandTime);
            context.modules.baseSkins.processBaseSkins(commandTime);
            context.modules.competitions.processCompetitions(commandTime);
            // cleanup comes last because the passes above still read commandTime.
            cleanup();
            return result;
        }

        public object dispatch(string name, Array args) {
            switch (name) {
                // The three tutorial resource commands take no arguments, and any args sent with
                // them are ignored.
                case "AddTutorialBattleCoins": AddTutorialBattleCoins(); return null;
                case "AddTutorialDockWoods": AddTutorialDockWoods(); return null;
                case "AddTutorialOpenCellCoins": AddTutorialOpenCellCoins(); return null;
                // Each case reads its arguments from args in a fixed positional order. A caller
                // must send them in exactly the order shown for that command.
                case "ApplyInsurance": ApplyInsurance(Runtime.toInt(args.__get(0))); return null;
                case "NotifySubscriptionOnUpdate": NotifySubscriptionOnUpdate(); return null;
                case "abortActionUpgrade": abortActionUpgrade(Runtime.toString(args.__get(0))); return null;
                case "abortMapItemBuilding": abortMapItemBuilding(Runtime.toInt(args.__get(0))); return null;
                case "abortMapItemUpgrade": abortMapItemUpgrade(Runtime.toInt(args.__get(0))); return null;
                case "abortMineUpgrade": abortMineUpgrade(Runtime.toString(args.__get(0))); return null;
                case "abortTraining": abortTraining(Runtime.toInt(args.__get(0))); return null;
                case "abortUnitUpgrade": abortUnitUpgrade(Runtime.toString(args.__get(0))); return null;
                case "acceptTermsOfUse": acceptTermsOfUse(); return null;
                case "activateBuff": activateBuff(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                // Returns the string that heroAbilities gives for the slot type.
                case "addAbilitiesCardsForTutorial": return addAbilitiesCardsForTutorial(Runtime.toString(args.__get(0)));
                case "addHeroToTrainingGround": addHeroToTrainingGround(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "applyDeepLinkCampaign": return applyDeepLinkCampaign(Runtime.toString(args.__get(0)));
                case "applyFacebookReward": applyFacebookReward(Runtime.toBool(args.__get(0))); return null;
                case "applyMineCapture": applyMineCapture(); return null;
                case "battleEnd": return battleEnd(Runtime.toInt(args.__get(0)));
                case "battleRetreat": battleRetreat(); return null;
                // args[1] (consumables) is passed unconverted and args[2] is cast to Array.
                // args[3] selects spending real currency.
                case "boostHero": return boostHero(Runtime.toInt(args.__get(0)), args.__get(1), (Array)args.__get(2), Runtime.toBool(args.__get(3)));
                case "bornRareHero": bornRareHero(Runtime.toString(args.__get(0)), (Array)args.__get(1)); return null;
                case "buyBlackMarketItem": return buyBlackMarketItem(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toBool(args.__get(2)));
                case "buyChest": buyChest(Runtime.toString(args.__get(0))); return null;
                case "buyChestPack": buyChestPack(Runtime.toString(args.__get(0))); return null;
                case "buyDuelEnergy": buyDuelEnergy(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "buyMapItem": buyMapItem(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2)), Runtime.toBool(args.__get(3))); return null;
                case "buyMapItemInSlot": buyMapItemInSlot(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1)), Runtime.toBool(args.__get(2))); return null;
                case "changeEnemy": changeEnemy(Runtime.toString(args.__get(0))); return null;
                case "changeRandomRareSkill": changeRandomRareSkill(Runtime.toInt(args.__get(0))); return null;
                case "checkNpcChainsCharge": checkNpcChainsCharge(); return null;
                case "checkStateForClanWarTutorial": checkStateForClanWarTutorial(); return null;
                case "claimDailyReward": return claimDailyReward(Runtime.toInt(args.__get(0)));
                case "claimFreeChest": claimFreeChest(); return null;
                case "claimInboxMessageRewards": return claimInboxMessageRewards(Runtime.toString(args.__get(0)));
                case "cleanNewAvailableSkins": cleanNewAvailableSkins(); return null;
                case "clearCompetitionNotification": clearCompetitionNotification(Runtime.toString(args.__get(0))); return null;
                case "clearCurrentAdviceId": clearCurrentAdviceId(); return null;
                case "clearLastVideoOfferData": clearLastVideoOfferData(); return null;
                case "clearMapItemDamage": clearMapItemDamage(Runtime.toInt(args.__get(0))); return null;
                case "clearNotAppliedRareSkillData": clearNotAppliedRareSkillData(Runtime.toInt(args.__get(0))); return null;
                case "clearNotAppliedSlotSkillData": clearNotAppliedSlotSkillData(Runtime.toInt(args.__get(0))); return null;
                case "clearObstacle": clearObstacle(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "collectAchievementReward": collectAchievementReward(Runtime.toString(args.__get(0))); return null;
                case "collectAirportOverheadResources": collectAirportOverheadResources(); return null;
                case "collectCompetitionStatue": collectCompetitionStatue(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2))); return null;
                case "collectContractReward": return collectContractReward(Runtime.toInt(args.__get(0)));
                case "collectDockResources": collectDockResources(); return null;
                case "collectHeroTombs": collectHeroTombs(); return null;
                case "collectMissionQuestReward": return collectMissionQuestReward(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1)));
                case "collectNpcChainReward": collectNpcChainReward(Runtime.toString(args.__get(0))); return null;
                case "collectResource": collectResource(Runtime.toInt(args.__get(0))); return null;
                case "collectTribute": collectTribute(Runtime.toString(args.__get(0))); return null;
                case "deactivateBuff": deactivateBuff(Runtime.toString(args.__get(0))); return null;
                case "deleteInboxMessage": deleteInboxMessage(Runtime.toString(args.__get(0))); return null;
                case "deleteNpcChainHero": deleteNpcChainHero(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "expireMapItem": expireMapItem(Runtime.toInt(args.__get(0))); return null;
                case "finishActionUpgrade": finishActionUpgrade(Runtime.toString(args.__get(0))); return null;
                case "finishContract": finishContract(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "finishMapItemBuilding": finishMapItemBuilding(Runtime.toInt(args.__get(0))); return null;
                case "finishMapItemUpgrade": finishMapItemUpgrade(Runtime.toInt(args.__get(0))); return null;
                case "finishMineUpgrade": finishMineUpgrade(Runtime.toString(args.__get(0))); return null;
                case "finishMissionByTime": finishMissionByTime(Runtime.toString(args.__get(0))); return null;
                case "finishSale": finishSale(Runtime.toString(args.__get(0))); return null;
                case "finishUnitUpgrade": finishUnitUpgrade(Runtime.toString(args.__get(0))); return null;
                case "fuseHero": fuseHero(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "getHeroesForSkillsTutorial": return getHeroesForSkillsTutorial();
                case "giveResourcesForCraftTutorial": giveResourcesForCraftTutorial(); return null;
                // Troop buffers arrive as raw objects. Some handlers wrap them in TroopBuffer; the
                // instant recruit path passes them on as they are.
                case "hireNpcChainTroop": hireNpcChainTroop(Runtime.toString(args.__get(0)), args.__get(1), Runtime.toBool(args.__get(2))); return null;
                case "hireTroop": hireTroop(args.__get(0), Runtime.toBool(args.__get(1)), Runtime.toBool(args.__get(2))); return null;
                case "instantRecruitTroopsAndHeroes": instantRecruitTroopsAndHeroes(args.__get(0), Runtime.toBool(args.__get(1))); return null;
                case "instantRecruitUnitsAndHeroes": instantRecruitUnitsAndHeroes(Runtime.toBool(args.__get(0))); return null;
                case "levelUpAbilityFromHeroSlot": levelUpAbilityFromHeroSlot(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toString(args.__get(2)), Runtime.toInt(args.__get(3))); return null;
                case "loadLayout": loadLayout(Runtime.toInt(args.__get(0))); return null;
                case "lockNpcChain": lockNpcChain(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "markHeroAsViewed": markHeroAsViewed(Runtime.toInt(args.__get(0))); return null;
                case "markMissionAsSeen": markMissionAsSeen(); return null;
                case "markReportsAsViewed": markReportsAsViewed((Array)args.__get(0)); return null;
                case "moveHeroToStorage": moveHeroToStorage(Runtime.toInt(args.__get(0))); return null;
                case "moveMapItem": moveMapItem(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2))); return null;
                case "nextDayStart": nextDayStart(); return null;
                case "openGlobalMapCell": openGlobalMapCell(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "openPiggyBank": openPiggyBank(); return null;
                case "placeHero": placeHero(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2))); return null;
                case "postNpcChainInboxMessage": postNpcChainInboxMessage(); return null;
                case "preprocessPrizePack": preprocessPrizePack(); return null;
                case "purchaseResourceSale": return purchaseResourceSale();
                case "receiveDailyGift": return receiveDailyGift();
                case "receiveTournamentReward": return receiveTournamentReward();
                // The command name is spelled recieveGift and must be sent with that spelling.
                case "recieveGift": return recieveGift(Runtime.toString(args.__get(0)));
                case "recieveVideoAdRewardSurprise": return recieveVideoAdRewardSurprise();
                // Arguments are name, x, y, arg, time: the position is read as doubles, while the
                // extra argument and the time are read as ints.
                case "recordBattleAction": recordBattleAction(Runtime.toString(args.__get(0)), Runtime.toDouble(args.__get(1)), Runtime.toDouble(args.__get(2)), Runtime.toInt(args.__get(3)), Runtime.toInt(args.__get(4))); return null;
                case "recoverNpcChainsSquads": recoverNpcChainsSquads(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "recruitUnits": recruitUnits(Runtime.toInt(args.__get(0)), Runtime.toString(args.__get(1)), Runtime.toBool(args.__get(2)), Runtime.toBool(args.__get(3))); return null;
                case "recruitUnitsToAllSquads": recruitUnitsToAllSquads(Runtime.toBool(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "refreshBlackMarket": refreshBlackMarket(Runtime.toBool(args.__get(0))); return null;
                case "removeActivatedDuelModifier": removeActivatedDuelModifier(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "removeBattleReports": removeBattleReports((Array)args.__get(0)); return null;
                case "removeCurrentDuelModifier": removeCurrentDuelModifier(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "removeExpiringMapItem": removeExpiringMapItem(Runtime.toInt(args.__get(0))); return null;
                case "removeFinishedMission": return removeFinishedMission(Runtime.toString(args.__get(0)));
                case "replaceContract": replaceContract(Runtime.toInt(args.__get(0))); return null;
                case "resetClanDonateResourcesLimitForReal": resetClanDonateResourcesLimitForReal(); return null;
                case "resetCompletedContractsCount": resetCompletedContractsCount(); return null;
                case "resetNightmareCellUpgradeFlag": resetNightmareCellUpgradeFlag(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                case "sacrificeCardsToLevelUpAbilities": sacrificeCardsToLevelUpAbilities(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "sacrificeHeroesForRareSkill": sacrificeHeroesForRareSkill(Runtime.toInt(args.__get(0)), (Array)args.__get(1), Runtime.toBool(args.__get(2))); return null;
                case "sacrificeHeroesForSkillSlot": sacrificeHeroesForSkillSlot(Runtime.toInt(args.__get(0)), (Array)args.__get(1), Runtime.toBool(args.__get(2))); return null;
                case "saveLayout": saveLayout(Runtime.toInt(args.__get(0))); return null;
                case "saveTroopTemplate": saveTroopTemplate(Runtime.toString(args.__get(0)), args.__get(1)); return null;
                case "selectOwnDuelBase": selectOwnDuelBase(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "sellExpertiseCard": sellExpertiseCard(Runtime.toInt(args.__get(0))); return null;
                case "sellHeroAbilityCard": sellHeroAbilityCard(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2))); return null;
                case "sellMapItem": sellMapItem(Runtime.toInt(args.__get(0))); return null;
                case "sessionStart": sessionStart(Runtime.toInt(args.__get(0))); return null;
                case "setActiveBaseSkin": setActiveBaseSkin(Runtime.toString(args.__get(0))); return null;
                case "setActiveSkinBonus": setActiveSkinBonus(Runtime.toString(args.__get(0))); return null;
                case "setBattleReportBattleReward": setBattleReportBattleReward(Runtime.toInt(args.__get(0))); return null;
                case "setCellBattleReward": setCellBattleReward(Runtime.toString(args.__get(0))); return null;
                case "setClanWarTroop": setClanWarTroop(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1)), args.__get(2)); return null;
                case "setCurrentAdviceId": setCurrentAdviceId(Runtime.toInt(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                case "setHeroAbilitiesInSlots": setHeroAbilitiesInSlots(Runtime.toInt(args.__get(0)), (Array)args.__get(1), (Array)args.__get(2)); return null;
                case "setHeroLabel": setHeroLabel(Runtime.toInt(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                case "setInformersBaseFirstShown": setInformersBaseFirstShown(); return null;
                case "setInformersEventFirstShown": setInformersEventFirstShown(); return null;
                case "setPlayerName": setPlayerName(Runtime.toString(args.__get(0))); return null;
                case "setRareSkill": setRareSkill(Runtime.toInt(args.__get(0))); return null;
                case "setRecolorChatMessageState": setRecolorChatMessageState(Runtime.toBool(args.__get(0))); return null;
                case "setRegion": setRegion(Runtime.toString(args.__get(0))); return null;
                case "setSkillIntoSlot": setSkillIntoSlot(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "setTrackingId": setTrackingId(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                // Six positional arguments in the order eventId, squadId, groundLevel, numUnits,
                // unitDefId, spendReal.
                case "setTutorialNpcChainSquadUnits": setTutorialNpcChainSquadUnits(Runtime.toString(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2)), Runtime.toInt(args.__get(3)), Runtime.toString(args.__get(4)), Runtime.toBool(args.__get(5))); return null;
                case "setUpChainEventDifficulty": setUpChainEventDifficulty(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                case "skipClanChatTutorial": skipClanChatTutorial(); return null;
                case "skipMissionStageQuest": skipMissionStageQuest(Runtime.toString(args.__get(0))); return null;
                case "skipTutorStage": skipTutorStage(); return null;
                case "spawnEnemy": spawnEnemy(); return null;
                case "speedUpActionUpgrade": speedUpActionUpgrade(Runtime.toString(args.__get(0))); return null;
                case "speedUpHeroDeath": speedUpHeroDeath(Runtime.toInt(args.__get(0))); return null;
                case "speedUpMapItemBuilding": speedUpMapItemBuilding(Runtime.toInt(args.__get(0))); return null;
                case "speedUpMapItemUpgrade": speedUpMapItemUpgrade(Runtime.toInt(args.__get(0))); return null;
                case "speedUpMineUpgrade": speedUpMineUpgrade(Runtime.toString(args.__get(0))); return null;
                case "speedUpTraining": speedUpTraining(Runtime.toInt(args.__get(0))); return null;
                case "speedUpTrainingForFree": speedUpTrainingForFree(); return null;
                case "speedUpUnitUpgrade": speedUpUnitUpgrade(Runtime.toString(args.__get(0))); return null;
                case "spendExpertiseCards": spendExpertiseCards(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1))); return null;
                case "startActionUpgrade": startActionUpgrade(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1)), Runtime.toBool(args.__get(2))); return null;
                case "startBattleReportBattle": startBattleReportBattle(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "startCellBattle": startCellBattle(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1)), (Array)args.__get(2)); return null;
                case "startChainEvent": startChainEvent(Runtime.toString(args.__get(0))); return null;
                case "startClanWarFirstPeriodBattle": startClanWarFirstPeriodBattle(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "startContract": startContract(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "startDuelClubOwnBaseBattle": startDuelClubOwnBaseBattle(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                case "startLockHeroTutorial": startLockHeroTutorial(); return null;
                case "startMapItemUpgrade": startMapItemUpgrade(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1)), Runtime.toBool(args.__get(2))); return null;
                case "startMineUpgrade": startMineUpgrade(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1)), Runtime.toBool(args.__get(2))); return null;
                case "startMissionStageQuest": startMissionStageQuest(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                case "startNpcChainBattle": startNpcChainBattle(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1)), Runtime.toBool(args.__get(2)), Runtime.toBool(args.__get(3))); return null;
                case "startTutorialStage": startTutorialStage(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1))); return null;
                case "startUnitUpgrade": startUnitUpgrade(Runtime.toString(args.__get(0)), Runtime.toBool(args.__get(1)), Runtime.toBool(args.__get(2))); return null;
                case "startWatchVideoAd": startWatchVideoAd(Runtime.toString(args.__get(0)), Runtime.toString(args.__get(1))); return null;
                // Six ints: the first item id with its target x and y, then the second item id
                // with its target x and y.
                case "swapMapItems": swapMapItems(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2)), Runtime.toInt(args.__get(3)), Runtime.toInt(args.__get(4)), Runtime.toInt(args.__get(5))); return null;
                case "switchClanInvitationsEnableState": switchClanInvitationsEnableState(); return null;
                case "tickHeroDeath": tickHeroDeath(Runtime.toInt(args.__get(0))); return null;
                case "tickTemporaryBuffCellCooldown": tickTemporaryBuffCellCooldown(Runtime.toString(args.__get(0))); return null;
                case "tickTournamentEnd": tickTournamentEnd(); return null;
                case "tryApplyBattleResult": tryApplyBattleResult(); return null;
                case "tryResetClanDonateResourcesLimit": tryResetClanDonateResourcesLimit(); return null;
                case "unlockNpcChain": unlockNpcChain(Runtime.toString(args.__get(0))); return null;
                case "updateActivity": updateActivity(Runtime.toString(args.__get(0))); return null;
                case "updateAllSquads": updateAllSquads(); return null;
                case "updateCellLevel": updateCellLevel(Runtime.toString(args.__get(0))); return null;
                case "updateCompetition": updateCompetition(Runtime.toString(args.__get(0))); return null;
                case "updateContract": updateContract(Runtime.toInt(args.__get(0)), Runtime.toBool(args.__get(1)), Runtime.toBool(args.__get(2))); return null;
                case "updateContracts": updateContracts(); return null;
                case "updateDailyGifts": updateDailyGifts(); return null;
                case "updateDailyRewardsChain": updateDailyRewardsChain(); return null;
                case "updateDuelClub": updateDuelClub(Runtime.toString(args.__get(0))); return null;
                case "updateMineLevel": updateMineLevel(Runtime.toString(args.__get(0))); return null;
                case "updateMissions": updateMissions(); return null;
                case "updateNpcChainSquads": updateNpcChainSquads(Runtime.toString(args.__get(0))); return null;
                case "updateNpcChains": updateNpcChains(); return null;
                case "updateSales": updateSales(); return null;
                case "updateUnits": updateUnits(Runtime.toInt(args.__get(0))); return null;
                case "upgradeHeroTalentSlot": upgradeHeroTalentSlot(Runtime.toInt(args.__get(0)), Runtime.toInt(args.__get(1)), Runtime.toInt(args.__get(2))); return null;
                case "useInitialServices": useInitialServices(); return null;
                case "useServices": useServices(); return null;
                case "wipeProgressOnInformersBase": wipeProgressOnInformersBase(); return null;
                // Any name not listed throws a wrapped exception naming the command. execute does
                // not catch it, so the post-command passes do not run for it.
                default:
                    throw HaxeException.wrap(Runtime.concat("Unknown command ", name));
            }
        }

        /// <summary>
        /// Start-of-session bookkeeping. Every module update below gets the same commandTime and
        /// runs in this fixed order.
        /// </summary>
        public void sessionStart(int tzOffset) {
            object selfObj = Runtime.getField(context.storage.data, "self", 1280347020, true);
            // tzOffset is written only when none is stored. The offset from the first session is
            // kept and later values are ignored.
            if (((selfObj != null) ? Runtime.getField(selfObj, "tzOffset", 1357535673, true) : null) == null) context.storage._set(new Array(new object[]{"self", "tzOffset"}), tzOffset);

            object sessionNumberObj = Runtime.getField(context.storage.data, "self", 1280347020, true);
            // With no self record the count is 0. Example: the first session reads 0, initialises
            // the player id on own cells and stores 1. The next session reads 1 and stores 2
            // without running that step again.
            int sessionNumber = ((sessionNumberObj != null) ? ((int)Runtime.getField_f(sessionNumberObj, "sessionNumber", 294139583, true)) : 0);
            if (sessionNumber == 0) {
                context.modules.globalMap.initOwnCellsPlayerId();
            }
            // Incremented on every session start, the first one included.
            context.storage._set(new Array(new object[]{"self", "sessionNumber"}), sessionNumber + 1);

            // Expired clan join cooldowns are cleared before activities, inbox, chests and the
            // daily reward chain are refreshed.
            context.modules.clan.clearExpiredClanJoinCooldowns(this.commandTime);

            context.modules.activities.update(this.commandTime);   
            context.modules.inbox.deleteOldMessages(this.commandTime);  
            context.modules.chests.updateFreeChests(this.commandTime);
            context.modules.dailyRewardsChain.updateDailyRewardChain(this.commandTime);

            // Both regular sales and resource sales are refreshed, in that order.
            context.modules.sales.updateSales(this.commandTime);
            context.modules.sales.updateResourceSales(this.commandTime);
            
            context.modules.timeZone.updateDailySession(this.commandTime);
            context.modules.missions.updateMissions(this.commandTime);
            context.modules.contracts.updateContracts(this.commandTime);

            // These two checks take no time argument.
            context.modules.heroAbilities.checkHeroesAbilitySlots();

            context.modules.battleReports.checkBattleReportCells(); 

            context.modules.tournament.processTournamentStart(this.commandTime);
        
            context.modules.ads.updateLastReward(this.commandTime);

            context.modules.units.removeExpiredUnitMutators(this.commandTime);

            context.modules.payments.removeExpiredPayments();

            // The stored battle result is applied here, after the expiry and refresh steps above
            // and before NPC chains update. It takes effect only on the primary owned map.
            tryApplyBattleResult();

            context.modules.npcChain.updateChains(this.commandTime); 
            context.modules.eventLottery.cleanup(this.commandTime);
            
            context.modules.dailyGifts.updateDailyGift(this.commandTime);

            context.modules.restorableResources.resetExpenses(this.commandTime);

            context.modules.piggyBank.tryReset(this.commandTime);

            // The tutorial session hook runs near the end, after resources, sales, missions and
            // chains are up to date.
            context.modules.tutorial.sessionStart();

            context.modules.rentableHeroesGranter.update(this.commandTime);

            context.modules.heroes.updateRentableHeroesWaitingData(this.commandTime);

            // The retention campaign is tried last, after rentable heroes are refreshed.
            context.modules.clientActionCampaigns.tryApplyRetentionCampaign(this.commandTime);
        }
        
        /// <summary>
        /// Repeats three daily steps of sessionStart at commandTime: the daily gift, the restorable
        /// resource expense reset and the piggy bank reset.
        /// </summary>
        public void nextDayStart() {
            context.modules.dailyGifts.updateDailyGift(commandTime);
            context.modules.restorableResources.resetExpenses(commandTime);
            context.modules.piggyBank.tryReset(commandTime);
        }

        /// <summary>
        /// Applies self.lastBattleResult only while the primary owned map is active. Otherwise the
        /// result stays stored for a later call, such as the one in sessionStart.
        /// </summary>
        public void tryApplyBattleResult() {
            if (context.modules.map.isPrimaryOwnedMap()) {
                object selfObj = Runtime.getField(context.storage.data, "self", 1280347020, true);
                object result = selfObj != null ? Runtime.getField(selfObj, "lastBattleResult", 1339677611, true) : null;
                if (result != null) {
                    // applyLastBattleResult deletes the result at the end, so repeated calls apply
                    // it only once.
                    applyLastBattleResult(result);
                }
            }
        }

        /// <summary>
        /// Forwards to heroExpertise with commandTime. Most handlers below follow this one-line
        /// pattern of passing the current command time to a single module.
        /// </summary>
        public void spendExpertiseCards(int heroId, int cardsCount) {
            context.modules.heroExpertise.spendExpertiseCards(heroId, cardsCount, this.commandTime);
        }

        public void upgradeHeroTalentSlot(int heroId, int slotNumber, int consumableCount) {
            context.modules.heroSkills.upgradeHeroTalentSlot(heroId, slotNumber, consumableCount, this.commandTime);
        }

        /// <summary>
        /// Unlike updateNpcChains, updating squads takes no time argument.
        /// </summary>
        public void updateNpcChainSquads(string eventId) {
            this.context.modules.npcChain.updateSquads(eventId);
        }

        public void updateNpcChains() {
            this.context.modules.npcChain.updateChains(this.commandTime);
        }

        public void updateSales() {
            context.modules.sales.updateSales(this.commandTime);
        }

        public void setHeroLabel(int heroId, string labelId) {
            context.modules.heroes.setHeroLabel(heroId, labelId);
        }

        public void setUpChainEventDifficulty(string eventId, string difficulty) {
            context.modules.npcChain.setUpChainEventDifficulty(eventId, difficulty);
        }

        public void collectNpcChainReward(string rewardId) {
            context.modules.npcChain.collectChainReward(rewardId, this.commandTime);
        }

        public void postNpcChainInboxMessage() {
            context.modules.npcChain.postNpcChainInboxMessage(commandTime);
        }

        /// <summary>
        /// Calls the npcChain method by its own name, updateRecovertPacks, with commandTime.
        /// </summary>
        public void checkNpcChainsCharge() {
            context.modules.npcChain.updateRecovertPacks( commandTime );
        }

        /// <summary>
        /// Restores an event's squads either by paying real currency or through the tutorial's free
        /// recovery.
        /// </summary>
        public void recoverNpcChainsSquads(string eventId, bool spendReal) {
            var chain = context.modules.npcChain;
            // Paid path: the reason is tagged TroopRestore and carries the current cell, event id,
            // event points, stage index, difficulty, quest id and group id.
            if (spendReal) {
				int realCost = chain.queries.getReallRecoverCost(eventId);
				object eventObj = chain.queries.getChainEvent(eventId);
				object eventStatus = chain.queries.getEventScore(eventId);
				// The stage index is made a string by joining it onto an empty string.
				string stage = "" + chain.queries.getCurrentStageIndex(eventId);
                string cellId = chain.queries.getCurrentCellId(eventId);
                string difficulty = Runtime.toString(Runtime.getField(eventObj, "difficulty", 1200508475, true));
                string questId = chain.queries.getNpcChainQuestId(eventId);
                string groupId = chain.queries.getGroupIdentifier(eventId);
                ResourceChangeReason reason = ResourceChangeReason.NpcChain("TroopRestore", cellId, eventId, (int)Runtime.getField_f(eventStatus,"points",1999508003,true),stage, difficulty, questId, groupId);
			
				// Spends only the real resource, in the amount from getReallRecoverCost. The last
				// two arguments are passed as false and null.
				this.context.modules.player.spendResources(DynamicObject.make("real", realCost), reason, false, null);
            }
            else {
                // Free path: the npcChainRecover0 tutorial stage is cleared if it is the current
                // stage, and it is always marked done. skipClanChatTutorial follows the same
                // pattern.
                var tutorialModule = context.modules.tutorial;
                object selfObject = Runtime.getField(tutorialModule.context.storage.data,"self",1280347020,true);
                string stage = selfObject != null ? Runtime.toString(Runtime.getField(selfObject, "tutorialStage", 1499459136, true)) : null;
                if (stage != null && stage == "npcChainRecover0") {
                    tutorialModule.context.storage._delete(new Array(new object[]{"self", "tutorialStage"}));
                }
                tutorialModule.context.storage._set(new Array(new object[]{"self", "tutorialStagesDone", "npcChainRecover0"}), true);
            }
			// Runs on both paths, after any payment, with spendReal passed through.
			chain.recoverSquads(eventId, spendReal, commandTime);
        }

        public void updateDailyGifts() {
            context.modules.dailyGifts.updateDailyGift(commandTime);
        }

        /// <summary>
        /// Returns the array from dailyGifts.collectReward unchanged.
        /// </summary>
        public Array receiveDailyGift() {
            return context.modules.dailyGifts.collectReward(commandTime);
        }

        public void setRegion(string region) {
			// A null or empty region falls back to commonVariables.defaultRegion from defs. Any
			// non-empty value is stored as given under self.player.region.
			string regionVal = ((region != null && region.Length > 0) ? region : Runtime.toString(context.defs._get(new Array(new object[]{"commonVariables", "defaultRegion"}))));
			context.storage._set(new Array(new object[]{"self", "player", "region"}), regionVal);
		}

		/// <summary>
		/// Sets the flag to true. Repeated calls write the same value again.
		/// </summary>
		public void acceptTermsOfUse() {
			context.storage._set(new Array(new object[]{"self", "isTermsOfUseAccepted"}), true);
		}

		/// <summary>
		/// Resolves a mine capture. Every map item whose key is not in the capture's newItems gets
		/// a damage state with 0 remaining health, and then the capture record is removed.
		/// </summary>
		public void applyMineCapture() {
			object mapObj = Runtime.getField(context.storage.data,"map",5442204,true);
			// map.cellId names the mine being captured. A missing cellId, capture record or items
			// map each throws before anything is written.
			string captureMineCellId = ((mapObj != null) ? Runtime.toString(Runtime.getField(mapObj,"cellId",75664925,true)) : null);
			if(captureMineCellId == null){ throw 
			   HaxeException.wrap("Value is null! (at src/evtedor/Commands.hx:212: characters 22-60)"); }
			object map = Runtime.getField(context.storage.data,"map",5442204,true);
			object mineUpgrades = ((map != null) ? Runtime.getField(map,"mineUpgrades",1962387978,true) : null);
			object captureMine = ((mineUpgrades != null) ? Reflect.field(mineUpgrades, captureMineCellId) : null);
			if(captureMine == null){ throw 
			   HaxeException.wrap("Value is null! (at src/evtedor/Commands.hx:213: characters 24-76)"); }
			object items = ((map != null) ? Runtime.getField(map,"items",1108126720,true) : null);
			if(items == null){ throw 
			   HaxeException.wrap("Value is null! (at src/evtedor/Commands.hx:215: characters 24-61)"); }
			{
				int index = 0;
				// Keys are visited in orderedKeys order. Items whose key appears in
				// captureMine.newItems are left untouched.
				Array itemKeys = DynamicObject.orderedKeys(items);
				while((index < itemKeys.length)) {
					string itemKey = Runtime.toString(itemKeys.__get(index));
					index = (index + 1);
					if(!Reflect.hasField(Runtime.getField(captureMine,"newItems",1700196224,true), itemKey)) {
						// Remaining health 0 gives remainingHealthPerc 0, so each item's restore
						// time is the full restoreDuration of its level.
						applyBuildingDamage(Reflect.field(items, itemKey), 0);
					}
				}
			}
			// Deleted last, so the capture is consumed only after all damage is written.
			context.storage._delete(new Array(new object[]{"map", "mineUpgrades", captureMineCellId}));
		}

		/// <summary>
		/// Walks the damage map of the stored battle result by item key. Only entries that still
		/// exist on the map and have a damage value below full health (10000) get a damageState.
		/// The stored result is always deleted at the end, so each result is applied once.
		/// </summary>
		public void applyLastBattleResult(object result) {
			int index = 0;
			Array damageKeys = DynamicObject.orderedKeys(Runtime.getField(result,"damage",501518447,true));
			while((index < damageKeys.length)) {
				string entryKey = Runtime.toString(damageKeys.__get(index));
				index = (index + 1);
				// The map is read again for every key. Damage entries whose item is no longer on
				// the map find no entry and are skipped.
				object mapObj = Runtime.getField(context.storage.data,"map",5442204,true);
				object itemsObj = (mapObj != null) ? Runtime.getField(mapObj,"items",1108126720,true) : null;
				object entry = (itemsObj != null) ? Reflect.field(itemsObj, entryKey) : null;
				object damage = Reflect.field(Runtime.getField(result,"damage",501518447,true), entryKey);
				// The damage value is passed on as remaining health. Example: 2500 writes a damage
				// state with a quarter of health left, and 10000 leaves the item as it was.
				if((entry != null) && (damage != null) && (Runtime.toInt(damage) < 10000)) {
					applyBuildingDamage(entry, Runtime.toInt(damage));
				}
			}
			context.storage._delete(new Array(new object[]{"self", "lastBattleResult"}));
		}

		/// <summary>
		/// Writes map.items[itemId].damageState for one item. remainingHealth is on a 0..10000
		/// scale, and the item's level definition supplies health and restoreDuration.
		/// </summary>
		public void applyBuildingDamage(object item, int remainingHealth) {
			object building = context.defs._get(new Array(new object[]{"mapItems", Runtime.toString(Runtime.getField(item,"defId",1461859584,true))}));
			// Throws when defs has no mapItems entry for the item's defId.
			if(building == null){ throw 
			   HaxeException.wrap("Value is null! (at src/evtedor/Commands.hx:235: characters 19-64)"); }
			// levels is indexed directly by the item's level value.
			object levelDef = ((Array)Runtime.getField(building,"levels",609205871,true)).__get((int)Runtime.getField_f(item,"level",1919096196,true));
			// Levels with 0 health are skipped, so nothing is written for them.
			if((int)Runtime.getField_f(levelDef,"health",2097555612,true) == 0) {
				return;
			}
			// Converts to a fraction rounded to whole percent. Example: 2550 gives 25.5 + 0.5,
			// floored to 26, so 0.26. With restoreDuration 3600 the restore time is 3600 * 0.74 =
			// 2664.
			double remainingHealthPerc = ((System.Math.Floor((( remainingHealth ) / ((double)10000) * ((double)100) + 0.5))) / ((double)100));
			double timeToRestore = Runtime.getField_f(levelDef,"restoreDuration",1874669762,true) * ((1 - remainingHealthPerc));
			// Holds the start time (commandTime), the end time (commandTime plus restore time)
			// that clearMapItemDamage compares against, and remainingHealth.
			object damageState = new haxe.lang.DynamicObject(new int[0], new object[0], new int[]{99632527, 790726024, 1787203203}, new double[]{this.commandTime, this.commandTime + timeToRestore, remainingHealth});
			// Stored under the item id turned into a string, the same key form clearMapItemDamage
			// uses.
			context.storage._set(new Array(new object[]{"map", "items", Std.@string((int)Runtime.getField_f(item,"itemId",151629774,true)), "damageState"}), damageState);
		}

		/// <summary>
		/// Locks an NPC chain event. With spendReal it first charges real currency at the recover
		/// cost, with the reason tagged TroopChange.
		/// </summary>
		public void lockNpcChain(string eventId, bool spendReal) {
			var chain = context.modules.npcChain;
			if (spendReal) {
				   int realCost = chain.queries.getReallRecoverCost(eventId);
				   object eventObj = chain.queries.getChainEvent(eventId);
				   object eventStatus = chain.queries.getEventScore(eventId);
				   string stage = "" + chain.queries.getCurrentStageIndex(eventId);
				   string cellId = chain.queries.getCurrentCellId(eventId);
				   string difficulty = Runtime.toString(Runtime.getField(eventObj, "difficulty", 1200508475, true));
				   string questId = chain.queries.getNpcChainQuestId(eventId);
				   string groupId = chain.queries.getGroupIdentifier(eventId);
				   ResourceChangeReason reason = ResourceChangeReason.NpcChain("TroopChange", cellId, eventId, (int)Runtime.getField_f(eventStatus,"points",1999508003,true),stage, difficulty, questId, groupId);
			
				   this.context.modules.player.spendResources(DynamicObject.make("real", realCost), reason, false, null);
		   }
				 
           // Called whether or not anything was spent, with spendReal passed through.
           chain.lockEvent(eventId, spendReal, commandTime);
		}

		public void unlockNpcChain(string eventId) {
			this.context.modules.npcChain.unlockEvent(eventId, commandTime);
		}

		/// <summary>
		/// The raw buffer is wrapped in TroopBuffer before it reaches npcChain.
		/// </summary>
		public void hireNpcChainTroop(string eventId, object buffer, bool spendReal) {
            var troopBuffer = new TroopBuffer(buffer);
            context.modules.npcChain.hireTroop(eventId, troopBuffer, spendReal, commandTime);
        }

        public void deleteNpcChainHero(string eventId, int squadId) {
			context.modules.npcChain.deleteSquadHero(eventId, squadId);
		}

		public void setTutorialNpcChainSquadUnits(string eventId, int squadId, int groundLevel, int numUnits, string unitDefId, bool spendReal) {		   
           context.modules.npcChain.setSquadUnits(eventId, squadId, unitDefId, numUnits);
		}

		/// <summary>
		/// Renames the player, charges real currency when nextRenameCost is positive, and reports
		/// the change as a NameChanged client event.
		/// </summary>
		public void setPlayerName(string name) {
			object selfObj = Runtime.getField(context.storage.data,"self",1280347020,true);
			object playerObj = ((selfObj != null) ? Runtime.getField(selfObj,"player",934865761,true) : null);
			string storedName = ((playerObj != null) ? Runtime.toString(Runtime.getField(playerObj,"name",1224700491,true)) : null);
			// A missing name is treated as an empty string.
			string oldName = ((storedName != null) ? storedName : "");
			bool renameCountIsNull = false;
			// When the player already has a name but no renamesCount, the count is set to 1 before
			// the cost is queried, so nextRenameCost sees it. With no previous name nothing is
			// set.
			if(oldName != "") {
				object selfObj1 = Runtime.getField(context.storage.data,"self",1280347020,true);
				object playerObj1 = ((selfObj1 != null) ? Runtime.getField(selfObj1,"player",934865761,true) : null);
				renameCountIsNull = ((playerObj1 != null) ? Runtime.getField(playerObj1,"renamesCount",1199903066,true) : null) == null;
			}
			else {
				renameCountIsNull = false;
			}
			if(renameCountIsNull) {
				context.storage._set(new Array(new object[]{"self", "player", "renamesCount"}), 1);
			}
			// Renaming to the same name throws. The comparison is exact string equality, and a
			// first name compares against an empty string.
			if(name == oldName) {
				throw 
				   HaxeException.wrap(Runtime.concat(Runtime.concat("Попытка сменить имя на такое же, как и было: ", name), "."));
			}
			// A cost of 0 or less skips spending.
			int cost = context.modules.player.playerQueries.nextRenameCost();
			if(cost > 0) {
				context.modules.player.spendResources(DynamicObject.make("real", cost), ResourceChangeReason.ChangeName, false, null);
			}
			object selfObj2 = Runtime.getField(context.storage.data,"self",1280347020,true);
			object playerObj2 = ((selfObj2 != null) ? Runtime.getField(selfObj2,"player",934865761,true) : null);
			object renamesCount = ((playerObj2 != null) ? Runtime.getField(playerObj2,"renamesCount",1199903066,true) : null);
			// The event carries the old name, the new name, the stored renamesCount (0 if absent)
			// and the cost. It is queued before updateName, so the count is read before updateName
			// runs.
			context.modules.transaction.changes.push(Change.ClientEvent(ClientEvent.NameChanged(oldName, name, ((renamesCount != null) ? Runtime.toInt(renamesCount) : 0), cost)));
			context.modules.player.updateName(name);
		}

		/// <summary>
		/// Stores the tracking campaign id and its source side by side under self.
		/// </summary>
		public void setTrackingId(string id, string source) {
			context.storage._set(new Array(new object[]{"self", "appsFlyerCampaign"}), id);
			context.storage._set(new Array(new object[]{"self", "appsFlyerSource"}), source);
		}

		/// <summary>
		/// Marks the current tutorial stage done and clears it, then releases the tutor stage
		/// whether or not a stage was set.
		/// </summary>
		public void skipTutorStage() {
			object selfObj = Runtime.getField(context.storage.data,"self",1280347020,true);
			string currentStage = ((selfObj != null) ? Runtime.toString(Runtime.getField(selfObj,"tutorialStage",1499459136,true)) : null);
			if(currentStage != null) {
				var tutorialModule = context.modules.tutorial;
				object selfObject = Runtime.getField(tutorialModule.context.storage.data,"self",1280347020,true);
				string tutorialStage = (selfObject != null) ? Runtime.toString(Runtime.getField(selfObject, "tutorialStage", 1499459136, true)) : null; 
				// Clears the stage pointer only when the tutorial module's storage still holds the
				// same stage that was read above.
				if(tutorialStage != null && tutorialStage == currentStage) {
					tutorialModule.context.storage._delete(new Array(new object[]{"self", "tutorialStage"}));
				}
				tutorialModule.context.storage._set(new Array(new object[]{"self", "tutorialStagesDone", currentStage}), true);
			}
			// Runs on every call, with or without a current stage.
			context.modules.tutorial.releaseTutorStage();
		}

		public void startTutorialStage(string stageId, bool force) {

             // force puts the stage at the top of the tutorial queue; otherwise it goes to the
             // bottom.
             context.modules.tutorial.setTutorStage(stageId, (force)? TutorialPriority.atTopOfQueue : TutorialPriority.atBottomOfQueue);
        }
		
		/// <summary>
		/// Removes a building's damage state once its restore period is over.
		/// </summary>
		public void clearMapItemDamage(int itemId) {
			object map = Runtime.getField(context.storage.data,"map",5442204,true);
			object items = ((map != null) ? Runtime.getField(map,"items",1108126720,true) : null);
			object item = ((items != null) ? Reflect.field(items, Std.@string(itemId)) : null);
			object damageState = ((item != null) ? Runtime.getField(item,"damageState",1684497186,true) : null);
			if(damageState == null){ throw 
			   HaxeException.wrap("Value is null! (at src/evtedor/Commands.hx:314: characters 27-84)"); }
			// Removing it early throws. Example: with endTime 5000, commandTime 4999 throws, and
			// 5000 or later deletes the state.
			if(commandTime < Runtime.getField_f(damageState,"endTime",790726024,true)) {
                throw 
                   HaxeException.wrap("попытка удалить состояние повреждения здания раньше времени!");
			}
			context.storage._delete(new Array(new object[]{"map", "items", Std.@string(itemId), "damageState"}));
		}

		/// <summary>
		/// Placement by coordinates, with a null slot argument.
		/// </summary>
		public void buyMapItem(string defId, int x, int y, bool spendReal) {
			context.modules.map.createItem(commandTime, defId, x, y, spendReal, null);
		}

		/// <summary>
		/// Placement in a slot passes 0, 0 as coordinates together with the slot id.
		/// </summary>
		public void buyMapItemInSlot(string defId, string slotId, bool spendReal) {
			context.modules.map.createItem(commandTime, defId, 0, 0, spendReal, slotId);
		}

		/// <summary>
		/// Finish and speed-up share finishCreateItem: false here is the normal finish, and
		/// speedUpMapItemBuilding passes true.
		/// </summary>
		public void finishMapItemBuilding(int itemId) {
			context.modules.map.finishCreateItem(commandTime, itemId, false);
		}

		public void abortMapItemBuilding(int itemId) {
			context.modules.map.abortCreateItem(commandTime, itemId);
		}

		public void speedUpMapItemBuilding(int itemId) {
			context.modules.map.finishCreateItem(commandTime, itemId, true);
		}

		/// <summary>
		/// Selling only deletes the item, and no time is passed.
		/// </summary>
		public void sellMapItem(int itemId) {
			context.modules.map.deleteItem(itemId);
		}

		/// <summary>
		/// Move and swap both hand the mapStorage module to the map module.
		/// </summary>
		public void moveMapItem(int itemId, int x, int y) {
			context.modules.map.moveItem(context.modules.mapStorage, itemId, x, y);
		}

		public void swapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2) {
			context.modules.map.swapItems(context.modules.mapStorage, itemId1, x1, y1, itemId2, x2, y2);
		}

		public void expireMapItem(int itemId) {
			context.modules.map.expireItem(commandTime, itemId);
		}

		public void removeExpiringMapItem(int itemId) {
			context.modules.map.removeExpiringItem(itemId);
		}

		public void collectResource(int itemId) {
			context.modules.map.collectResource(commandTime, itemId);
		}

		public void startMapItemUpgrade(int itemId, bool instantly, bool spendReal) {
			context.modules.map.setUpgradeState(commandTime, itemId, instantly, spendReal);
		}

		/// <summary>
		/// As with building, finish and speed-up share finishUpgrade and differ only in the last
		/// flag.
		/// </summary>
		public void finishMapItemUpgrade(int itemId) {
			context.modules.map.finishUpgrade(commandTime, itemId, false);
		}

		public void abortMapItemUpgrade(int itemId) {
			context.modules.map.abortUpgrade(commandTime, itemId);
		}

		public void speedUpMapItemUpgrade(int itemId) {
			context.modules.map.finishUpgrade(commandTime, itemId, true);
		}

		/// <summary>
		/// Saving goes through layoutManager, while loading goes through the mapLayouts module
		/// itself.
		/// </summary>
		public void saveLayout(int slot) {
			context.modules.mapLayouts.layoutManager.saveToSlot(slot);
		}

		public void loadLayout(int slot) {
			context.modules.mapLayouts.loadFromSlot(slot);
		}

		public void setActiveBaseSkin(string baseSkinId) {
			context.modules.baseSkins.setActiveBaseSkin(baseSkinId);
		}

		public void setActiveSkinBonus(string baseSkinId) {
			context.modules.baseSkins.setActiveSkinBonus(baseSkinId);
		}

		public void cleanNewAvailableSkins() {
			context.modules.baseSkins.cleanNewAvailableSkins();
		}

		/// <summary>
		/// Initial services are the regular services followed by an activities update at
		/// commandTime.
		/// </summary>
		public void useInitialServices() {
			useServices();
			context.modules.activities.update(commandTime);
		}

		public void useServices() {
			context.serviceProcessor.useServices(commandTime);
		}

		public void changeEnemy(string cellId) {
			context.modules.globalMap.changeEnemy(commandTime, cellId);
		}

		/// <summary>
		/// instant maps to InstantType.ForReal, otherwise to None. The strengthen tutorial is
		/// marked complete after every recruit call, instant or not.
		/// </summary>
		public void recruitUnits(int groundId, string unitId, bool spendReal, bool instant) {
			context.modules.units.recruitUnits(groundId, unitId, spendReal, instant ? InstantType.ForReal : InstantType.None, commandTime);
            context.modules.tutorial.setStrengthenTutorComplete();
		}

		public void instantRecruitUnitsAndHeroes(bool spendReal) {
			context.modules.freeRecruitingModule.instantRecruitUnitsAndHeroes(spendReal, commandTime);
		}

		public void instantRecruitTroopsAndHeroes(object buffer, bool spendReal) {
			context.modules.freeRecruitingModule.instantRecruitTroopsAndHeroes(buffer, spendReal, commandTime);
		}

		public void recruitUnitsToAllSquads(bool spendReal, bool instant) {
			context.modules.units.recruitUnitsToAllSquads(spendReal, instant ? InstantType.ForReal : InstantType.None, commandTime);
            context.modules.tutorial.setStrengthenTutorComplete();
		}

		/// <summary>
		/// Unit, action and mine upgrades each have start, finish, speed-up and abort commands.
		/// Each forwards to the matching research method with commandTime first.
		/// </summary>
		public void startUnitUpgrade(string unitDefId, bool instantly, bool spendReal) {
			context.modules.research.startUpgradeUnit(commandTime, unitDefId, instantly, spendReal);
		}

		public void finishUnitUpgrade(string unitDefId) {
			context.modules.research.finishUpgradeUnit(commandTime, unitDefId);
		}

		public void speedUpUnitUpgrade(string unitDefId) {
			context.modules.research.speedUpUpgradeUnit(commandTime, unitDefId);
		}

		public void abortUnitUpgrade(string unitDefId) {
			context.modules.research.abortUpgradeUnit(commandTime, unitDefId);
		}

		public void startActionUpgrade(string actionDefId, bool instantly, bool spendReal) {
			context.modules.research.startUpgradeAction(commandTime, actionDefId, instantly, spendReal);
		}

		public void finishActionUpgrade(string actionDefId) {
			context.modules.research.finishUpgradeAction(commandTime, actionDefId);
		}

		public void speedUpActionUpgrade(string actionDefId) {
			context.modules.research.speedUpUpgradeAction(commandTime, actionDefId);
		}

		public void abortActionUpgrade(string actionDefId) {
			context.modules.research.abortUpgradeAction(commandTime, actionDefId);
		}

		public void startMineUpgrade(string mineDefId, bool instantly, bool spendReal) {
			context.modules.research.startUpgradeMine(commandTime, mineDefId, instantly, spendReal);
		}

		public void finishMineUpgrade(string mineDefId) {
			context.modules.research.finishUpgradeMine(commandTime, mineDefId);
		}

		public void speedUpMineUpgrade(string mineDefId) {
			context.modules.research.speedUpUpgradeMine(commandTime, mineDefId);
		}

		public void abortMineUpgrade(string mineDefId) {
			context.modules.research.abortUpgradeMine(commandTime, mineDefId);
		}

		public void updateUnits(int groundId) {
			context.modules.units.updateUnits(groundId, commandTime);
		}

		/// <summary>
		/// Retreat only notifies the tutorial module; no battle module method is called here.
		/// </summary>
		public void battleRetreat() {
            context.modules.tutorial.battleRetreat();
		}

		public void updateAllSquads() {
			context.modules.units.updateAllSquads(commandTime);
		}

		/// <summary>
		/// The paid speed-up always uses InstantType.ForReal. The free variant below goes through
		/// freeRecruitingModule instead.
		/// </summary>
		public void speedUpTraining(int groundId) {
			context.modules.units.speedUpTraining(groundId, commandTime, InstantType.ForReal);
		}

		public void speedUpTrainingForFree() {
			context.modules.freeRecruitingModule.speedUpSquadsAndHeroes(commandTime);
		}

		public void abortTraining(int groundId) {
			context.modules.units.abortTraining(groundId, commandTime);
		}

		/// <summary>
		/// Battle starts forward to the battle module with commandTime first. startCellBattle also
		/// passes the modifiers array as received.
		/// </summary>
		public void startCellBattle(string cellId, bool spendReal, Array modifiers) {
			context.modules.battle.startCellBattle(commandTime, cellId, spendReal, modifiers);
		}

		public void startBattleReportBattle(int battleReportId, bool spendReal) {
			context.modules.battle.startBattleReportBattle(commandTime, battleReportId, spendReal);
		}

		public void startClanWarFirstPeriodBattle(int districtId, bool spendReal) {
			context.modules.battle.startClanWarFirstPeriodBattle(commandTime, districtId, spendReal);
		}

		/// <summary>
		/// Duel club battles go through miniGames.duelClub and take the time as their last
		/// argument.
		/// </summary>
		public void startDuelClubOwnBaseBattle(string gameId, string attackTypeId) {
			context.modules.miniGames.duelClub.tryStartOwnBaseBattle(gameId, attackTypeId, commandTime);
		}

		/// <summary>
		/// Appends one action to self.currentBattle.actions. Throws if no battle or no actions list
		/// is stored.
		/// </summary>
		public void recordBattleAction(string name, double posX, double posY, int arg, int time) {
			object selfObj = Runtime.getField(context.storage.data,"self",1280347020,true);
			object battle = ((selfObj != null) ? Runtime.getField(selfObj,"currentBattle",960054865,true) : null);
			Array actionList = ((battle != null) ? ((Array)Runtime.getField(battle,"actions",1731068925,true)) : null);
			if(actionList == null){ throw 
			   HaxeException.wrap("Value is null! (at src/evtedor/Commands.hx:521: characters 34-88)"); }
			// The stored list goes through CopyObject.copyObjectDynamic, gets the new entry, and
			// the result is written back with storage._set.
			Array actions = ((Array)(CopyObject.copyObjectDynamic(actionList)));
			// Each entry holds the action name plus arg, posX, posY and time as numbers.
			actions.push(new haxe.lang.DynamicObject(new int[]{1224700491}, new object[]{name}, new int[]{4849238, 1247577156, 1247577157, 1291635725}, new double[]{arg, posX, posY, time}));
			context.storage._set(new Array(new object[]{"self", "currentBattle", "actions"}), actions);
		}

		public void startNpcChainBattle(string eventId, string cellId, bool resetProgress, bool spendReal) {
			context.modules.battle.startNpcChainBattle(commandTime, eventId, cellId, resetProgress, spendReal);
		}

		/// <summary>
		/// An actions list must exist on the current battle before it is ended. The list read here
		/// is the one given to the tutorial listener.
		/// </summary>
		public object battleEnd(int duration) {
			object selfObj = Runtime.getField(context.storage.data,"self",1280347020,true);
			object battle = ((selfObj != null) ? Runtime.getField(selfObj,"currentBattle",960054865,true) : null);
			Array actionList = ((battle != null) ? ((Array)Runtime.getField(battle,"actions",1731068925,true)) : null);
			if(actionList == null){ throw 
			   HaxeException.wrap("Value is null! (at src/evtedor/Commands.hx:537: characters 23-77)"); }
			object result = context.modules.battle.endBattle(commandTime, duration);
			// Runs after endBattle, and the result of endBattle is what the command returns.
			context.modules.tutorial.battleEndListener(actionList, duration);
			return result;
		}

		/// <summary>
		/// The tutorial hears about the opened cell only after openCell returns without throwing.
		/// </summary>
		public void openGlobalMapCell(string cellId, bool spendReal) {
			context.modules.globalMap.openCell(commandTime, cellId, spendReal);
			context.modules.tutorial.cellOpened(cellId);
		}

		public void updateMineLevel(string cellId) {
			context.modules.globalMap.updateMineLevel(cellId);
		}

		public void updateCellLevel(string cellId) {
			context.modules.globalMap.updateCellLevel(cellId);
		}

		/// <summary>
		/// The third argument to setCellBattleReward is null from this command.
		/// </summary>
		public void setCellBattleReward(string cellId) {
			context.modules.battle.setCellBattleReward(commandTime, cellId, null);
		}

		public void setBattleReportBattleReward(int battleReportId) {
			context.modules.battle.setBattleReportBattleReward(battleReportId);
		}

		public void placeHero(int heroId, int x, int y) {
			context.modules.heroes.placeHero(commandTime, heroId, x, y);
		}

		public void AddTutorialBattleCoins() {
			context.modules.tutorial.resourcesHelper.AddTutorialBattleCoins();
		}

		public void AddTutorialDockWoods() {
			context.modules.tutorial.resourcesHelper.AddTutorialDockWoods();
		}

		public void AddTutorialOpenCellCoins() {
			context.modules.tutorial.resourcesHelper.AddTutorialOpenCellCoins();
		}

		/// <summary>
		/// The first argument is used as a squad id for setHeroToSquad.
		/// </summary>
		public void addHeroToTrainingGround(int squadId, int heroId) {
			context.modules.heroes.setHeroToSquad(commandTime, squadId, heroId);
		}

		public void moveHeroToStorage(int heroId) {
			context.modules.heroes.moveHeroToStorage(commandTime, heroId, null);
        }
			
		public void speedUpHeroDeath(int heroId) {
			context.modules.heroes.speedUpHeroDeath(commandTime, heroId, InstantType.ForReal);
		}

		public void tickHeroDeath(int heroId) {
			context.modules.heroes.tickHeroDeath(commandTime, heroId);
		}

		public void buyChest(string defId) {
			context.modules.chests.buyChest(defId, commandTime);
		}

		public void buyChestPack(string defId) {
			context.modules.chests.buyChestPack(defId, commandTime);
		}

		public void claimFreeChest() {
			context.modules.chests.claimFreeChest(commandTime);
		}

		public void clearObstacle(int itemId, bool spendReal) {
			context.modules.obstacles.clear(itemId, spendReal);
		}

		public void collectTribute(string resType) {
			context.modules.globalMap.collectTribute(resType, commandTime);
		}

		public void collectDockResources() {
			context.modules.player.collectDockResources();
		}

		public void markHeroAsViewed(int heroId) {
			context.modules.heroes.markHeroAsViewed(heroId);
		}

		/// <summary>
		/// The second argument to doFuse is always false from this command.
		/// </summary>
		public void fuseHero(int heroId, bool spendReal) {
			context.modules.heroFuse.doFuse(heroId, false, spendReal, commandTime);
		}

		/// <summary>
		/// Returns whatever heroBoost.doBoost returns. consumables is passed on unconverted.
		/// </summary>
		public object boostHero(int heroId, object consumables, Array heroes, bool spendReal) {
			return context.modules.heroBoost.doBoost(heroId, consumables, heroes, commandTime, spendReal);
		}

		public void sacrificeHeroesForSkillSlot(int heroId, Array heroes, bool spendReal) {
			context.modules.heroSkills.sacrificeHeroesForSkillSlot(heroId, heroes, commandTime, spendReal);
		}

		public void sacrificeHeroesForRareSkill(int heroId, Array heroes, bool spendReal) {
			context.modules.rareHero.sacrificeHeroesForRareSkill(heroId, heroes, commandTime, spendReal);
		}

		public void changeRandomRareSkill(int heroId) {
			context.modules.rareHero.changeRandomRareSkill(heroId);
		}

		public void clearNotAppliedSlotSkillData(int heroId) {
			context.modules.heroSkills.clearNotAppliedSlotSkillData(heroId);
		}

		public void clearNotAppliedRareSkillData(int heroId) {
			context.modules.rareHero.clearNotAppliedRareSkillData(heroId);
		}

		public void setSkillIntoSlot(int heroId, int slotNumber) {
			context.modules.heroSkills.setSkillIntoSlot(heroId, slotNumber, commandTime);
		}

		public void setRareSkill(int heroId) {
			context.modules.rareHero.setRareSkill(heroId);
		}

		public int getHeroesForSkillsTutorial() {
			throw 
			   HaxeException.wrap("Колдовство и магия");
		}

		/// <summary>
		/// A free activation is honoured only while a tutorial stage is set. Example: free true
		/// with no tutorialStage becomes false before activateBuff is called, and free false is
		/// never turned into true.
		/// </summary>
		public void activateBuff(string buffId, bool free) {
			if(free) {
				object selfObject = Runtime.getField(context.modules.tutorial.context.storage.data,"self",1280347020,true);
				free = ((selfObject != null) ? Runtime.toString(Runtime.getField(selfObject, "tutorialStage", 1499459136, true)) : null) != null;
			}
			context.modules.buffs.activateBuff(buffId, commandTime, free);
		}

		/// <summary>
		/// Deletes self.buffs[buffId] directly through the buffs module storage; no buffs module
		/// method is called.
		/// </summary>
		public void deactivateBuff(string buffId) {
			context.modules.buffs.storage._delete(new Array(new object[]{"self", "buffs", buffId}));
		}

		public void markReportsAsViewed(Array types) {
			context.modules.battleReports.markReportsAsViewed(types);
		}

		public void removeBattleReports(Array types) {
			context.modules.battleReports.removeReports(types);
		}

		public void spawnEnemy() {
			context.modules.globalMap.spawnBase(commandTime);
		}

		public void tickTemporaryBuffCellCooldown(string cellId) {
			context.modules.globalMap.tickTemporaryBuffCellCooldown(commandTime, cellId);
		}

		public void updateMissions() {
			context.modules.missions.updateMissions(commandTime);
		}

		public void startMissionStageQuest(string missionType, string reputation) {
            context.modules.missions.startStageQuest(missionType, reputation, commandTime);
        }

		public void skipMissionStageQuest(string missionType) {
            context.modules.missions.skipStageQuest(missionType);
        }

		/// <summary>
		/// Sets seen to true on every current mission not yet seen. With no currentMissions nothing
		/// happens.
		/// </summary>
		public void markMissionAsSeen() {
			object selfObj = Runtime.getField(context.storage.data,"self",1280347020,true);
			object missions = (selfObj != null) ? Runtime.getField(selfObj, "missions", 1621328551, true) : null;
			object currentMissions = (missions != null) ? Runtime.getField(missions, "currentMissions", 888486912, true) : null;
			if(currentMissions != null) {
				int index = 0;
				Array missionTypes = DynamicObject.orderedKeys(currentMissions);
				while((index < missionTypes.length)) {
					string missionType = Runtime.toString(missionTypes.__get(index));
					index = (index + 1);
					// Missions already marked seen are not written again.
					if(!Runtime.toBool(Runtime.getField(Reflect.field(currentMissions, missionType),"seen",1280345467,true))) {
                        context.storage._set(new Array(new object[]{"self", "missions", "currentMissions", missionType, "seen"}), true);
                    }
				}
			}
		}

		public void finishMissionByTime(string missionType) {
			context.modules.missions.finishMissionByTime(missionType, commandTime);
		}

		/// <summary>
		/// Returns the missions module's result unchanged, and likewise for collecting a mission
		/// quest reward below.
		/// </summary>
		public object removeFinishedMission(string missionType) {
			return context.modules.missions.removeFinishedMission(missionType, commandTime);
		}

		public object collectMissionQuestReward(string missionType, bool forceCollect) {
			return context.modules.missions.collectMissionQuestReward(missionType, commandTime, forceCollect);
		}

		public void collectHeroTombs() {
			context.modules.map.collectHeroTombs();
		}

		public void collectAchievementReward(string achievementId) {
			context.modules.achievements.collectAchievementReward(achievementId, commandTime);
		}

		/// <summary>
		/// The reward id is turned into a string key with Std.string before claimReward.
		/// </summary>
		public Array claimDailyReward(int rewardId) {
			return context.modules.dailyRewardsChain.claimReward(Std.@string(rewardId), commandTime);
		}

		public void deleteInboxMessage(string id) {
			context.modules.inbox.deleteInboxMessage(id);
		}

		public Array claimInboxMessageRewards(string id) {
			return context.modules.inbox.claimInboxMessageRewards(id, commandTime);
		}

		public void clearCurrentAdviceId() {
			context.storage._delete(new Array(new object[]{"self", "currentAdvice"}));
		}

		/// <summary>
		/// Stores self.currentAdvice as a new object holding the advice id. data is added only when
		/// it is not null, so a null data leaves no data field.
		/// </summary>
		public void setCurrentAdviceId(int adviceId, string data) {
			object advice = new haxe.lang.DynamicObject(new int[0], new object[0], new int[]{23515}, new double[]{adviceId});
			if(data != null) {
				Runtime.setField(advice, "data", 1113806378, data);
			}
			context.storage._set(new Array(new object[]{"self", "currentAdvice"}), advice);
		}

		public void startChainEvent(string eventId) {
			context.modules.npcChain.startChainEvent(eventId, commandTime);
		}

		public void resetNightmareCellUpgradeFlag(string eventId, string cellId) {
			context.modules.npcChain.resetNightmareCellUpgradeFlag(eventId, cellId);
		}

		public int purchaseResourceSale() {
			return context.modules.sales.purchaseResourceSale(commandTime);
		}

		public void finishSale(string saleId) {
			context.modules.sales.tryFinishSale(saleId, commandTime);
		}

		/// <summary>
		/// Grants the reward at most once. The received flag is set even when applyReward is false,
		/// so a later call with true grants nothing.
		/// </summary>
		public void applyFacebookReward(bool applyReward) {
			object selfObj = Runtime.getField(context.storage.data,"self",1280347020,true);
			object rewardReceived = (selfObj != null) ? Runtime.getField(selfObj, "facebookRewardReceived", 505246102, true) : null;
			if(rewardReceived != null && Runtime.toBool(rewardReceived)){
				return;
			}
			context.storage._set(new Array(new object[]{"self", "facebookRewardReceived"}), true);
			if(applyReward) {
				// Resources come from commonVariables.facebookReward.resources in defs. When they
				// are absent nothing is added, but the flag stays set.
				object rewardResources = Runtime.getField(context.defs._get(new Array(new object[]{"commonVariables", "facebookReward"})),"resources",967890917,true);
				if(rewardResources != null) {
					context.modules.player.addResources(rewardResources, ResourceChangeReason.FacebookReward);
				}
			}
		}

		public void startWatchVideoAd(string adContentOption, string lastRewardedVideoMapIdForSpeedUp) {
			context.modules.ads.startWatchAd(commandTime, adContentOption, lastRewardedVideoMapIdForSpeedUp);
		}

		public object recieveVideoAdRewardSurprise() {
			return context.modules.ads.recieveRewardSurprise(commandTime);
		}

		public void updateDailyRewardsChain() {
			context.modules.dailyRewardsChain.updateDailyRewardChain(commandTime);
		}

		public void tickTournamentEnd() {
			context.modules.tournament.tickTournamentEnd(commandTime);
		}

		public object receiveTournamentReward() {
			return context.modules.tournament.receiveTournamentReward(commandTime);
		}

		public void preprocessPrizePack() {
			context.modules.prizes.preprocessPrizePack();
		}

		public void updateContracts() {
			context.modules.contracts.updateContracts(commandTime);
		}

		/// <summary>
		/// Contract slot ids arrive as ints and are turned into strings with Std.string for every
		/// contracts call.
		/// </summary>
		public void updateContract(int contractSlotId, bool needAvailableToAddCheck, bool speedUp) {
			context.modules.contracts.updateContract(Std.@string(contractSlotId), needAvailableToAddCheck, speedUp, commandTime);
		}

		public void startContract(int contractSlotId, bool spendReal) {
			context.modules.contracts.startContract(Std.@string(contractSlotId), spendReal, commandTime);
		}

		public void finishContract(int contractSlotId, bool speedUp) {
			context.modules.contracts.finishContract(Std.@string(contractSlotId), speedUp, commandTime);
		}

		public void resetCompletedContractsCount() {
			context.modules.contracts.resetCompletedContractsCount(commandTime);
		}

		public object collectContractReward(int contractSlotId) {
			return context.modules.contracts.collectContractReward(Std.@string(contractSlotId), commandTime);
		}

		public void collectAirportOverheadResources() {
			context.modules.contracts.collectOverheadResources(commandTime);
		}

		public void replaceContract(int contractSlotId) {
			context.modules.contracts.replaceContract(Std.@string(contractSlotId), commandTime);
		}

		/// <summary>
		/// force is passed straight to refreshItems together with commandTime.
		/// </summary>
		public void refreshBlackMarket(bool force) {
			context.modules.blackMarket.refreshItems(commandTime, force);
		}

		public object buyBlackMarketItem(string id, int count, bool spendReal) {
			return context.modules.blackMarket.buyItem(commandTime, id, count, spendReal);
		}

		public void giveResourcesForCraftTutorial() {
			haxe.Log.trace.__hx_invoke2_o(0d, "Что-то не так, команда должна дергаться только из тутора", 0d,
				new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"giveResourcesForCraftTutorial", "evtedor.Commands", "Commands.hx"}, new int[]{1981972957}, new double[]{848d}));
		}

		public void checkStateForClanWarTutorial() {
			haxe.Log.trace.__hx_invoke2_o(0d, "Что-то не так, команда должна дергаться только из тутора", 0d,
				new haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"checkStateForClanWarTutorial", "evtedor.Commands", "Commands.hx"}, new int[]{1981972957}, new double[]{852d}));
		}

        /// <summary>
        /// The try variant takes commandTime, while the for-real reset below takes none.
        /// </summary>
        public void tryResetClanDonateResourcesLimit() {
			context.modules.player.tryResetClanDonateResourcesLimit(commandTime);
		}

		public void resetClanDonateResourcesLimitForReal() {
			context.modules.player.resetClanDonateResourcesLimitForReal();
		}

		/// <summary>
		/// The clan war troop buffer is passed on raw, unlike hireTroop, which wraps it in
		/// TroopBuffer.
		/// </summary>
		public void setClanWarTroop(int attackId, bool spendReal, object buffer) {
			context.modules.clan.setClanWarTroop(attackId, spendReal, buffer, commandTime);
		}

		/// <summary>
		/// Closes the clan3Chat tutorial stage. It is cleared only if it is the current stage, but
		/// it is always marked done.
		/// </summary>
		public void skipClanChatTutorial() {
			var tutorialModule = context.modules.tutorial;
			// The stage id comes from ReservedTutorId.Clan3Chat.
			string stageId = ReservedTutorId.Clan3Chat;
			
			object selfObject = Runtime.getField(tutorialModule.context.storage.data,"self",1280347020,true);
			string currentStage = (selfObject != null) ? Runtime.toString(Runtime.getField(selfObject, "tutorialStage", 1499459136, true)) : null; 
			if(currentStage != null && currentStage == stageId) {
				tutorialModule.context.storage._delete(new Array(new object[]{"self", "tutorialStage"}));
			}
			tutorialModule.context.storage._set(new Array(new object[]{"self", "tutorialStagesDone", stageId}), true);
		}

		public void switchClanInvitationsEnableState() {
			context.modules.clan.switchInvitationsEnableState();
		}

		public void bornRareHero(string defId, Array heroes) {
			context.modules.rareHero.bornRareHero(defId, heroes, commandTime);
		}

		public void startLockHeroTutorial() {
			context.modules.tutorial.tryStartLockHeroTutor();
		}

		/// <summary>
		/// Returns the bool from tryApplyDeepLinkCampaign.
		/// </summary>
		public bool applyDeepLinkCampaign(string campaignId) {
			return context.modules.clientActionCampaigns.tryApplyDeepLinkCampaign(campaignId, commandTime);
		}

		public string addAbilitiesCardsForTutorial(string slotType) {
			return context.modules.heroAbilities.addAbilitiesCardsForTutorial(slotType);
		}

		/// <summary>
		/// Builds one slot per ability by pairing abilities and levels by index, and throws if the
		/// arrays differ in length. Example: ["a", "b"] with [2, 3] gives slot a at level 2 and
		/// slot b at level 3.
		/// </summary>
		public void setHeroAbilitiesInSlots(int heroId, Array abilities, Array levels) {
			if(abilities.length != levels.length) {
				throw 
				   HaxeException.wrap("Invalid input parameters");
			}
			Array slots = new Array();
			int i = 0;
			int count = abilities.length;
			while((i < count)) {
				int index = i++;
				string name = Runtime.toString(abilities.__get(index));
				int level = Runtime.toInt(levels.__get(index));
				object slot = new haxe.lang.DynamicObject(new int[]{23515}, new object[]{name}, new int[]{1919096196}, new double[]{level});
				slots.push(slot);
			}
			context.modules.heroAbilities.setHeroAbilitiesInSlots(heroId, slots, commandTime);
		}

		/// <summary>
		/// Levels up the ability in a hero slot: it takes the ability out of the slot, sacrifices
		/// cards at the current level, puts it back at level + 1, and then queues
		/// HeroAbilitiesChanged. Example: level 2 comes back as level 3.
		/// </summary>
		public void levelUpAbilityFromHeroSlot(int heroId, int slotIndx, string itemsId, int level) {
			// Removal comes first, before the cards are sacrificed. Removal and re-insertion both
			// use the LevelUpHeroAbility reason.
			context.modules.heroAbilities.removeAbilityFromSlot(heroId, slotIndx, ResourceChangeReason.LevelUpHeroAbility);
			sacrificeCardsToLevelUpAbilities(itemsId, level);
			context.modules.heroAbilities.setAbilityIntoSlot(heroId, slotIndx, itemsId, level + 1, ResourceChangeReason.LevelUpHeroAbility, commandTime);
			context.modules.heroAbilities.context.modules.transaction.changes.push(Change.ClientEvent(ClientEvent.HeroAbilitiesChanged(heroId)));
		}
		
		public void sacrificeCardsToLevelUpAbilities(string itemsId, int level) {
			context.modules.heroAbilities.sacrificeCardsToLevelUpAbilities(itemsId, level);
		}

		public void clearLastVideoOfferData() {
			context.modules.ads.clearLastVideoOfferData();
		}

		public void sellExpertiseCard(int count) {
			context.modules.heroExpertise.sellExpertiseCard(count);
		}

		public void sellHeroAbilityCard(string id, int level, int count) {
			context.modules.heroAbilities.sellHeroAbilityCardItems(id, level, count);
		}

		public Array recieveGift(string defId) {
			return context.modules.gift.recieveGift(defId, commandTime);
		}

		public void setInformersEventFirstShown() {
			context.modules.informers.setFirstShown();
		}

		public void setInformersBaseFirstShown() {
			context.modules.informers.setBaseFirstShown();
		}

		public void wipeProgressOnInformersBase() {
			context.modules.informers.wipeProgress();
		}

		/// <summary>
		/// The competition is looked up by the id as given, and its update gets commandTime.
		/// </summary>
		public void updateCompetition(string competitionId) {
			context.modules.competitions.getCompetition(competitionId).update(commandTime);
		}

		/// <summary>
		/// Sets the competition's notificationTime to the end of the current period of the activity
		/// behind the competition's event. Returns early when the competition has no stored state.
		/// </summary>
		public void clearCompetitionNotification(string competitionId) {
			CompetitionModule competition = context.modules.competitions.getCompetition(competitionId);
			object selfObj = Runtime.getField(competition.storage.data, "self", 1280347020, true);
			object competitions = (selfObj != null) ? Runtime.getField(selfObj, "competitions", 1796990164, true) : null;
			object competitionState = (competitions != null) ? Reflect.field(competitions, competition.competitionId) : null;
			if (competitionState == null) {
				return;
			}

			// The event id stored in the state wins, and defs competitions.<id>.eventId is the
			// fallback. The defs value must exist even when the state has its own id, because it
			// is checked for null first.
			string stateEventId = Runtime.toString(Runtime.getField(competitionState, "eventId", 110805653, true));
			string defEventId = Runtime.toString(competition.defs._get(new Array(new object[]{"competitions", competition.competitionId, "eventId"})));
			if (defEventId == null) {
				throw HaxeException.wrap("Value is null! (at src/evtedor/modules/CompetitionModule.hx:46: characters 17-69)");
			}
			string eventId = (stateEventId != null) ? stateEventId : defEventId;

			EventsModule eventsModule = competition.eventsModule;
			haxe.ds.StringMap events = eventsModule.events;
			evtedor.modules.Event competitionEvent;
			// Events are looked up in eventsModule.events. A missing one is created from defs and
			// cached in that map, and an id that is not in defs.events throws.
			if (events.exists(eventId)) {
				competitionEvent = (evtedor.modules.Event)events.get(eventId);
			}
			else {
				if (!Reflect.hasField(eventsModule.defs._get(new Array(new object[]{"events"})), eventId)) {
					throw HaxeException.wrap(Runtime.concat(Runtime.concat("Can't create event: Undefined event id \"", eventId), "\""));
				}
				competitionEvent = new evtedor.modules.Event(eventId, eventsModule.defs, eventsModule.storage, eventsModule.activities, eventsModule.restrictions, eventsModule.player);
				events.set(eventId, competitionEvent);
			}

			object eventSelfObj = Runtime.getField(competitionEvent.storage.data, "self", 1280347020, true);
			object eventStates = (eventSelfObj != null) ? Runtime.getField(eventSelfObj, "events", 376065817, true) : null;
			object eventState = (eventStates != null) ? Reflect.field(eventStates, competitionEvent.eventId) : null;
			object startData = (eventState != null) ? Runtime.getField(eventState, "startData", 2069286828, true) : null;
			object eventDef = competitionEvent.defs._get(new Array(new object[]{"events", competitionEvent.eventId}));
			if (eventDef == null) {
				throw HaxeException.wrap("Value is null! (at src/evtedor/modules/EventsModule.hx:167: characters 16-48)");
			}
			// Parameters come from the event's startData once it has started, otherwise from the
			// event definition. Either one must hold activityId.
			object eventParameters = (startData != null) ? Runtime.getField(startData, "parameters", 1367260842, true) : eventDef;
			string activityId = Runtime.toString(Runtime.getField(eventParameters, "activityId", 1492434826, true));
			Activity activity = competitionEvent.activities.getActivity(activityId);

			object activitySelfObj = Runtime.getField(activity.storage.data, "self", 1280347020, true);
			object activityStates = (activitySelfObj != null) ? Runtime.getField(activitySelfObj, "activities", 1491645421, true) : null;
			object activityState = (activityStates != null) ? Reflect.field(activityStates, activity.activityId) : null;
			object activityData;
			// Stored activity state is used as it is. Otherwise a minimal activity record is built
			// from the definition.
			if (activityState != null) {
				activityData = activityState;
			}
			else {
				object activityDef = activity.defs._get(new Array(new object[]{"activities", activity.activityId}));
				if (activityDef == null) {
					throw HaxeException.wrap("Value is null! (at src/evtedor/modules/ActivitiesModule.hx:64: characters 16-47)");
				}
				object startType = Runtime.getField(activityDef, "startType", 100428860, true);
				double startTime;
				// The first field name of startType picks the start time: scheduled asks the
				// scheduler, single reads single.startTime, and anything else throws.
				switch (Runtime.toString(Reflect.fields(startType).__get(0))) {
					case "scheduled":
						startTime = activity.scheduler.getActivityStartTime(activity.activityId);
						break;
					case "single":
						startTime = Runtime.getField_f(Runtime.getField(startType, "single", 958490248, true), "startTime", 99632527, true);
						break;
					default:
						throw HaxeException.wrap("invalid choice");
				}
				Array stageDurations = (Array)Runtime.getField(activityDef, "stageDurations", 957253633, true);
				// The built record holds stageDurations and startTime, the form that
				// getCurrentPeriodFinishTime receives here.
				activityData = new haxe.lang.DynamicObject(new int[]{957253633}, new object[]{stageDurations}, new int[]{99632527}, new double[]{startTime});
			}

			// The period containing commandTime is found from the activity data, and its finish
			// time is stored as notificationTime.
			double notificationTime = ActivityTools.getCurrentPeriodFinishTime(activityData, commandTime);
			competition.storage._set(new Array(new object[]{"self", "competitions", competition.competitionId, "notificationTime"}), notificationTime);
		}

		public void collectCompetitionStatue(string competitionId, int x, int y) {
			context.modules.competitions.getCompetition(competitionId).collectStatue(x, y, commandTime);
		}

		public void updateActivity(string activityId) {
			context.modules.activities.getActivity(activityId).update(commandTime);
		}

		/// <summary>
		/// Updates a duel club only when self.miniGames[gameId].duelClub exists; otherwise the
		/// command does nothing.
		/// </summary>
		public void updateDuelClub(string gameId) {
			object selfObj = Runtime.getField(context.modules.miniGames.duelClub.context.storage.data,"self",1280347020,true);
			object miniGames = ((selfObj != null) ? Runtime.getField(selfObj,"miniGames",1108368938,true) : null);
			object gameObj = ((miniGames != null) ? Reflect.field(miniGames, gameId) : null);
			object duelClubObj = ((gameObj != null) ? Runtime.getField(gameObj,"duelClub",384931726,true) : null);
			if(duelClubObj == null) {
				return;
			}
			context.modules.miniGames.duelClub.update(gameId, commandTime);
		}

		/// <summary>
		/// buyEnergy takes amount and time before gameId, while dispatch reads gameId first.
		/// </summary>
		public void buyDuelEnergy(string gameId, int amount) {
			context.modules.miniGames.duelClub.buyEnergy(amount, commandTime, gameId);
		}

		public void removeActivatedDuelModifier(string gameId, int slotId) {
			context.modules.miniGames.duelClub.removeActivatedModifier(slotId, commandTime, gameId);
		}

		public void removeCurrentDuelModifier(string gameId, int slotId) {
		    context.modules.miniGames.duelClub.removeCurrentModifier(slotId, commandTime, gameId);
		}

		public void selectOwnDuelBase(string gameId, int index) {
			context.modules.miniGames.duelClub.selectOwnBase(gameId, index, commandTime);
		}

		/// <summary>
		/// The template is wrapped in TroopBuffer before it is saved under slotId.
		/// </summary>
		public void saveTroopTemplate(string slotId, object template) {
			var troopBuffer = new TroopBuffer(template);
			context.modules.troopsTemplates.saveTemplate(slotId, troopBuffer);
		}

		/// <summary>
		/// Recruits a whole troop and then places each squad's hero. Every squad in the buffer must
		/// have units, or it throws before anything is recruited.
		/// </summary>
		public void hireTroop(object buffer, bool spendReal, bool instant) {
			var troopBuffer = new TroopBuffer(buffer);

			if (!troopBuffer.get_allSquadsHasUnits()) {
				throw 
				   HaxeException.wrap("All squads must have units");
			}
			// instant maps to InstantType.ForReal, otherwise to None.
			context.modules.units.recruitTroop(troopBuffer, spendReal, instant ? InstantType.ForReal : InstantType.None, commandTime);
			object squadIterator = troopBuffer.iterator();
			while(Runtime.toBool(Runtime.callField(squadIterator, "hasNext", 407283053, (object[])null))) {
				var squadBuffer = (SquadBuffer)(Runtime.callField(squadIterator, "next", 1224901875, (object[])null));
				// Each squad's current hero is moved to storage first. When the buffer names a
				// hero, that hero is moved to storage and then set on the squad. Squads are
				// handled one at a time in iterator order.
				context.modules.heroes.moveSquadHeroToStorage(squadBuffer.squadId, commandTime);
				if(squadBuffer.get_hasHero()) {
					context.modules.heroes.moveHeroToStorage(commandTime, Runtime.toInt(squadBuffer.heroId), null);
					context.modules.heroes.setHeroToSquad(commandTime, squadBuffer.squadId, Runtime.toInt(squadBuffer.heroId));
				}
			}
		}

		/// <summary>
		/// Restores insured resources for the given battle report id at commandTime.
		/// </summary>
		public void ApplyInsurance(int reportId) {
			context.modules.insurance.restoreResources(reportId, commandTime);
		}

		public void NotifySubscriptionOnUpdate() {
			context.modules.subscriptions.notifyOnUpdate(commandTime);
		}

		public void openPiggyBank() {
			context.modules.piggyBank.openPiggyBank(commandTime);
		}

		/// <summary>
		/// Passes the recolor flag and commandTime to the customColors module.
		/// </summary>
		public void setRecolorChatMessageState(bool recolor) {
			context.modules.customColors.setRecolorChatMessageState(recolor, commandTime);
		}
	}
}
