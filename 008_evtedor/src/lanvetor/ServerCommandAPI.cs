/*
 * Turns typed game and clan commands into calls on one injected executor delegate. Each public
 * method packs its parameters, in declared order, into a haxe Array and names the command with the
 * method name in lower camel case. A given callback is wrapped in a per-command wrapper whose
 * Delegate is passed as an Action<object>; a missing callback is passed as null. The executor's
 * result, of generic type T, is returned unchanged, so what a command yields and when its callback
 * runs are up to the executor. Three methods first reshape collection arguments into haxe values.
 */
using System;
using System.Collections.Generic;
using haxe.root;
using lanvetor;
using lanvetor.rambo.commonTypes;
using lanvetor.rambo.clanData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.defData;
using Array = haxe.root.Array;

namespace lanvetor {
    /// <summary>
    /// The class keeps no state besides the executor, so one instance can be reused for any number
    /// of commands. T is never inspected here, only returned. Every command method is virtual, so a
    /// subclass can intercept or replace single commands while the rest still go through the
    /// executor.
    /// </summary>
    public class ServerCommandAPI<T> {
        /// <summary>
        /// The executor is stored as given, with no null check. A null executor only shows up when
        /// a command method is called, because invoking the null delegate then throws
        /// NullReferenceException.
        /// </summary>
        public ServerCommandAPI(Func<string, Array, Action<object>, T> executor) {
            this.executor = executor;
        }

        /// <summary>
        /// Called with the command name, the positional argument Array and the adapted callback or
        /// null. It is protected, so subclasses can call it directly or reassign it after
        /// construction.
        /// </summary>
        protected Func<string, Array, Action<object>, T> executor;

        /// <summary>
        /// Sends six values in this order: desc, announcement, open, minLevel, minRating, logo. For
        /// example ChangeClan("d", "a", true, 5, 100, 3) yields "changeClan" with ["d", "a", true,
        /// 5, 100, 3]. The receiver sees positions, not names, so swapping two same-typed
        /// parameters would silently send them in each other's slots.
        /// </summary>
        public virtual T ChangeClan(string desc, string announcement, bool open, int minLevel, int minRating, int logo, Action _callback = null) {
            // The ints and the bool are boxed into the object[] before the haxe Array is built.
            // The conditional passes null for a missing callback instead of building a wrapper
            // around null.
            return this.executor("changeClan", new Array(new object[] { desc, announcement, open, minLevel, minRating, logo }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ChangeClan_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends two strings, clanId then message. A null message is still placed in the array as
        /// null, so the array length stays two.
        /// </summary>
        public virtual T JoinClan(string clanId, string message, Action _callback = null) {
            return this.executor("joinClan", new Array(new object[] { clanId, message }), _callback == null ? null : (Action<object>) new ServerCommandAPI_JoinClan_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Even a command without parameters sends an empty, non-null Array, so the executor never
        /// receives a null argument list.
        /// </summary>
        public virtual T WithdrawClanRequest(Action _callback = null) {
            return this.executor("withdrawClanRequest", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_WithdrawClanRequest_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// requestId is the only array element. RejectClanRequest below builds the same one-element
        /// array and differs only in the command name.
        /// </summary>
        public virtual T AcceptClanRequest(string requestId, Action _callback = null) {
            return this.executor("acceptClanRequest", new Array(new object[] { requestId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AcceptClanRequest_72__Fun(_callback).Delegate);
        }

        public virtual T RejectClanRequest(string requestId, Action _callback = null) {
            return this.executor("rejectClanRequest", new Array(new object[] { requestId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_RejectClanRequest_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// memberId comes before role in the array. Both are plain strings, so their position is
        /// the only thing that tells them apart.
        /// </summary>
        public virtual T ChangeClanMemberRole(string memberId, string role, Action _callback = null) {
            return this.executor("changeClanMemberRole", new Array(new object[] { memberId, role }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ChangeClanMemberRole_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// newLeaderId is the only element sent.
        /// </summary>
        public virtual T ChangeClanLeader(string newLeaderId, Action _callback = null) {
            return this.executor("changeClanLeader", new Array(new object[] { newLeaderId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ChangeClanLeader_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// memberId is the only element. The same single-string shape is used by LeaveClan's
        /// neighbours with different names, so the command name decides the action.
        /// </summary>
        public virtual T RemoveClanMember(string memberId, Action _callback = null) {
            return this.executor("removeClanMember", new Array(new object[] { memberId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_RemoveClanMember_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends no arguments at all, like RemoveClan below.
        /// </summary>
        public virtual T LeaveClan(Action _callback = null) {
            return this.executor("leaveClan", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_LeaveClan_72__Fun(_callback).Delegate);
        }

        public virtual T RemoveClan(Action _callback = null) {
            return this.executor("removeClan", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_RemoveClan_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends four values: data, platform, currency, amount. Unlike most commands, the callback
        /// takes a CheckRecieptResult, and that typed callback is what the wrapper is built around.
        /// </summary>
        public virtual T RegisterSubscription(string data, string platform, string currency, int amount, Action<CheckRecieptResult> _callback = null) {
            return this.executor("registerSubscription", new Array(new object[] { data, platform, currency, amount }), _callback == null ? null : (Action<object>) new ServerCommandAPI_RegisterSubscription_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Uses the same callback type as RegisterSubscription, but sends only data and platform,
        /// with no currency or amount.
        /// </summary>
        public virtual T RegisterIap(string data, string platform, Action<CheckRecieptResult> _callback = null) {
            return this.executor("registerIap", new Array(new object[] { data, platform }), _callback == null ? null : (Action<object>) new ServerCommandAPI_RegisterIap_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends id, currency, amount in that order. amount is an int, so fractional amounts cannot
        /// be passed through this method.
        /// </summary>
        public virtual T CheckPaymentStatus(string id, string currency, int amount, Action _callback = null) {
            return this.executor("checkPaymentStatus", new Array(new object[] { id, currency, amount }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CheckPaymentStatus_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends paymentWallId, then position.
        /// </summary>
        public virtual T SetSrPaymentData(string paymentWallId, int position, Action _callback = null) {
            return this.executor("setSrPaymentData", new Array(new object[] { paymentWallId, position }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SetSrPaymentData_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// The dictionary is not sent as is: its entries become fields of a haxe DynamicObject, one
        /// field per key. For example {"a": 10, "b": 5} becomes an object with fields a = 10 and b
        /// = 5, and the Array sent is [that object, spendReal].
        /// </summary>
        public virtual T DonateResources(Dictionary<string, int> resources, bool spendReal, Action _callback = null) {
            // Built from four empty arrays, which gives an object with no fields. An empty
            // dictionary therefore sends an empty object rather than null.
            object resourceFields = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            // A null dictionary throws NullReferenceException here, before the executor is
            // reached, so nothing is sent. Fields are added in dictionary enumeration order, which
            // the receiver should not rely on.
            foreach (KeyValuePair<string, int> entry in resources) {
                // Each value is boxed as an int. Keys are unique in a Dictionary, so no field is
                // written twice.
                Reflect.setField(resourceFields, entry.Key, entry.Value);
            }
            return this.executor("donateResources", new Array(new object[] { resourceFields, spendReal }), _callback == null ? null : (Action<object>) new ServerCommandAPI_DonateResources_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// clanId is the only argument.
        /// </summary>
        public virtual T TryToCleanLogs(string clanId, Action _callback = null) {
            return this.executor("tryToCleanLogs", new Array(new object[] { clanId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_TryToCleanLogs_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends no arguments, the same as TryAddHhBases below.
        /// </summary>
        public virtual T CollectFactoryResources(Action _callback = null) {
            return this.executor("collectFactoryResources", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CollectFactoryResources_72__Fun(_callback).Delegate);
        }

        public virtual T TryAddHhBases(Action _callback = null) {
            return this.executor("tryAddHhBases", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_TryAddHhBases_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends itemId, then speedUpCount. SpeedUpFactory below takes the same two ints and
        /// differs only by command name, so calling the wrong method sends the other command with
        /// identical arguments.
        /// </summary>
        public virtual T SpeedUpFactoryWithoutOverhead(int itemId, int speedUpCount, Action _callback = null) {
            return this.executor("speedUpFactoryWithoutOverhead", new Array(new object[] { itemId, speedUpCount }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SpeedUpFactoryWithoutOverhead_72__Fun(_callback).Delegate);
        }

        public virtual T SpeedUpFactory(int itemId, int speedUpCount, Action _callback = null) {
            return this.executor("speedUpFactory", new Array(new object[] { itemId, speedUpCount }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SpeedUpFactory_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends no arguments.
        /// </summary>
        public virtual T CreateCarrier(Action _callback = null) {
            return this.executor("createCarrier", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CreateCarrier_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends defId, x and y as three separate elements; for example ("d", 4, 7) becomes ["d",
        /// 4, 7]. BuyCarrierMapItemInSlot below sends defId and a slotId string instead.
        /// </summary>
        public virtual T BuyCarrierMapItem(string defId, int x, int y, Action _callback = null) {
            return this.executor("buyCarrierMapItem", new Array(new object[] { defId, x, y }), _callback == null ? null : (Action<object>) new ServerCommandAPI_BuyCarrierMapItem_72__Fun(_callback).Delegate);
        }

        public virtual T BuyCarrierMapItemInSlot(string defId, string slotId, Action _callback = null) {
            return this.executor("buyCarrierMapItemInSlot", new Array(new object[] { defId, slotId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_BuyCarrierMapItemInSlot_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// itemId is the only element. AbortCarrierMapItemBuilding below has the same shape under
        /// another name.
        /// </summary>
        public virtual T FinishCarrierMapItemBuilding(int itemId, Action _callback = null) {
            return this.executor("finishCarrierMapItemBuilding", new Array(new object[] { itemId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FinishCarrierMapItemBuilding_72__Fun(_callback).Delegate);
        }

        public virtual T AbortCarrierMapItemBuilding(int itemId, Action _callback = null) {
            return this.executor("abortCarrierMapItemBuilding", new Array(new object[] { itemId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AbortCarrierMapItemBuilding_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// instantly is sent as a boolean after itemId; what it changes is decided by the receiver.
        /// </summary>
        public virtual T UpgradeCarrierMapItem(int itemId, bool instantly, Action _callback = null) {
            return this.executor("upgradeCarrierMapItem", new Array(new object[] { itemId, instantly }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpgradeCarrierMapItem_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// itemId is the only element.
        /// </summary>
        public virtual T FinishCarrierMapItemUpgrade(int itemId, Action _callback = null) {
            return this.executor("finishCarrierMapItemUpgrade", new Array(new object[] { itemId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FinishCarrierMapItemUpgrade_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// speedupValue is a double, so it is boxed as a double rather than an int. The array is
        /// [mapItemId, speedupValue, useFreeSpeedUp].
        /// </summary>
        public virtual T SpeedupClanMapItemState(int mapItemId, double speedupValue, bool useFreeSpeedUp, Action _callback = null) {
            return this.executor("speedupClanMapItemState", new Array(new object[] { mapItemId, speedupValue, useFreeSpeedUp }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SpeedupClanMapItemState_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends itemId, x, y in that order.
        /// </summary>
        public virtual T MoveCarrierMapItem(int itemId, int x, int y, Action _callback = null) {
            return this.executor("moveCarrierMapItem", new Array(new object[] { itemId, x, y }), _callback == null ? null : (Action<object>) new ServerCommandAPI_MoveCarrierMapItem_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends six ints in two triples: the first item with its x and y, then the second. For
        /// example (1, 0, 0, 2, 3, 4) sends [1, 0, 0, 2, 3, 4]. The receiver reads these by
        /// position, so the triple order must stay as it is.
        /// </summary>
        public virtual T SwapCarrierMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, Action _callback = null) {
            return this.executor("swapCarrierMapItems", new Array(new object[] { itemId1, x1, y1, itemId2, x2, y2 }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SwapCarrierMapItems_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends heroId, x, y, the same shape as MoveCarrierMapItem but under a different command
        /// name.
        /// </summary>
        public virtual T PlaceCarrierHero(int heroId, int x, int y, Action _callback = null) {
            return this.executor("placeCarrierHero", new Array(new object[] { heroId, x, y }), _callback == null ? null : (Action<object>) new ServerCommandAPI_PlaceCarrierHero_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends heroId, exp, level. FuseClanHero below has the same shape, with fuse in the third
        /// slot.
        /// </summary>
        public virtual T BoostClanHero(int heroId, int exp, int level, Action _callback = null) {
            return this.executor("boostClanHero", new Array(new object[] { heroId, exp, level }), _callback == null ? null : (Action<object>) new ServerCommandAPI_BoostClanHero_72__Fun(_callback).Delegate);
        }

        public virtual T FuseClanHero(int heroId, int exp, int fuse, Action _callback = null) {
            return this.executor("fuseClanHero", new Array(new object[] { heroId, exp, fuse }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FuseClanHero_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// heroId alone. This command and the next two share that shape and are told apart only by
        /// name.
        /// </summary>
        public virtual T UpdateClanHeroSkillSlots(int heroId, Action _callback = null) {
            return this.executor("updateClanHeroSkillSlots", new Array(new object[] { heroId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateClanHeroSkillSlots_72__Fun(_callback).Delegate);
        }

        public virtual T UpdateClanHeroRareSkill(int heroId, Action _callback = null) {
            return this.executor("updateClanHeroRareSkill", new Array(new object[] { heroId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateClanHeroRareSkill_72__Fun(_callback).Delegate);
        }

        public virtual T UpdateClanHeroExpertiseData(int heroId, Action _callback = null) {
            return this.executor("updateClanHeroExpertiseData", new Array(new object[] { heroId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateClanHeroExpertiseData_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// time is sent as a double.
        /// </summary>
        public virtual T StartTournament(double time, Action _callback = null) {
            return this.executor("startTournament", new Array(new object[] { time }), _callback == null ? null : (Action<object>) new ServerCommandAPI_StartTournament_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends heroId, then locked.
        /// </summary>
        public virtual T SetHeroLocked(int heroId, bool locked, Action _callback = null) {
            return this.executor("setHeroLocked", new Array(new object[] { heroId, locked }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SetHeroLocked_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// itemId alone. RemoveUnavailableCarrierHero below sends the same array under another
        /// name.
        /// </summary>
        public virtual T RemoveCarrierHero(int itemId, Action _callback = null) {
            return this.executor("removeCarrierHero", new Array(new object[] { itemId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_RemoveCarrierHero_72__Fun(_callback).Delegate);
        }

        public virtual T RemoveUnavailableCarrierHero(int itemId, Action _callback = null) {
            return this.executor("removeUnavailableCarrierHero", new Array(new object[] { itemId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_RemoveUnavailableCarrierHero_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends treeId, then packId. FinalizeResearchPerkGrade after it takes no arguments.
        /// </summary>
        public virtual T ResearchPerkPackNextGrade(string treeId, string packId, Action _callback = null) {
            return this.executor("researchPerkPackNextGrade", new Array(new object[] { treeId, packId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ResearchPerkPackNextGrade_72__Fun(_callback).Delegate);
        }

        public virtual T FinalizeResearchPerkGrade(Action _callback = null) {
            return this.executor("finalizeResearchPerkGrade", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FinalizeResearchPerkGrade_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends workshopId, blueprintId, spendReal. TickCraft, CollectCraft and AbortCraft below
        /// all put the same workshopId first.
        /// </summary>
        public virtual T StartCraft(int workshopId, string blueprintId, bool spendReal, Action _callback = null) {
            return this.executor("startCraft", new Array(new object[] { workshopId, blueprintId, spendReal }), _callback == null ? null : (Action<object>) new ServerCommandAPI_StartCraft_72__Fun(_callback).Delegate);
        }

        public virtual T TickCraft(int workshopId, Action _callback = null) {
            return this.executor("tickCraft", new Array(new object[] { workshopId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_TickCraft_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// speedUp follows workshopId in the array.
        /// </summary>
        public virtual T CollectCraft(int workshopId, bool speedUp, Action _callback = null) {
            return this.executor("collectCraft", new Array(new object[] { workshopId, speedUp }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CollectCraft_72__Fun(_callback).Delegate);
        }

        public virtual T AbortCraft(int workshopId, Action _callback = null) {
            return this.executor("abortCraft", new Array(new object[] { workshopId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AbortCraft_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends a double speedupValue and a bool useFreeSpeedUp. Unlike SpeedupClanMapItemState,
        /// no item id is sent.
        /// </summary>
        public virtual T SpeedupPerkResearch(double speedupValue, bool useFreeSpeedUp, Action _callback = null) {
            return this.executor("speedupPerkResearch", new Array(new object[] { speedupValue, useFreeSpeedUp }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SpeedupPerkResearch_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// resType is the only element.
        /// </summary>
        public virtual T UseClanWarReward(string resType, Action _callback = null) {
            return this.executor("useClanWarReward", new Array(new object[] { resType }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UseClanWarReward_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends no arguments. StopClanMatchmaking and TickMatchmaking below do the same.
        /// </summary>
        public virtual T StartClanMatchmaking(Action _callback = null) {
            return this.executor("startClanMatchmaking", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_StartClanMatchmaking_72__Fun(_callback).Delegate);
        }

        public virtual T StopClanMatchmaking(Action _callback = null) {
            return this.executor("stopClanMatchmaking", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_StopClanMatchmaking_72__Fun(_callback).Delegate);
        }

        public virtual T TickMatchmaking(Action _callback = null) {
            return this.executor("tickMatchmaking", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_TickMatchmaking_72__Fun(_callback).Delegate);
        }

        public virtual T AttackEnemyCarrier(Action _callback = null) {
            return this.executor("attackEnemyCarrier", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AttackEnemyCarrier_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// attackedUserId is the only element.
        /// </summary>
        public virtual T AttackEnemyClanMember(string attackedUserId, Action _callback = null) {
            return this.executor("attackEnemyClanMember", new Array(new object[] { attackedUserId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AttackEnemyClanMember_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// playerId is the only element, the same as FinishIncompleteClanWarBattle below.
        /// </summary>
        public virtual T BuyClanWarAttackMaterial(string playerId, Action _callback = null) {
            return this.executor("buyClanWarAttackMaterial", new Array(new object[] { playerId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_BuyClanWarAttackMaterial_72__Fun(_callback).Delegate);
        }

        public virtual T FinishIncompleteClanWarBattle(string playerId, Action _callback = null) {
            return this.executor("finishIncompleteClanWarBattle", new Array(new object[] { playerId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FinishIncompleteClanWarBattle_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends playerId, then isDeletingFromClan.
        /// </summary>
        public virtual T FinishIncompleteClanHhBattle(string playerId, bool isDeletingFromClan, Action _callback = null) {
            return this.executor("finishIncompleteClanHhBattle", new Array(new object[] { playerId, isDeletingFromClan }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FinishIncompleteClanHhBattle_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends boostConsumableId, then value.
        /// </summary>
        public virtual T SellBoostConsumables(string boostConsumableId, int value, Action _callback = null) {
            return this.executor("sellBoostConsumables", new Array(new object[] { boostConsumableId, value }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SellBoostConsumables_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// The double time comes first, then eventId.
        /// </summary>
        public virtual T FinishNpcChain(double time, string eventId, Action _callback = null) {
            return this.executor("finishNpcChain", new Array(new object[] { time, eventId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FinishNpcChain_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// chainEventId is the only element.
        /// </summary>
        public virtual T FillNpcChainOpponents(string chainEventId, Action _callback = null) {
            return this.executor("fillNpcChainOpponents", new Array(new object[] { chainEventId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FillNpcChainOpponents_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends no arguments, like ApplyLastWarResult below.
        /// </summary>
        public virtual T TickClanWar(Action _callback = null) {
            return this.executor("tickClanWar", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_TickClanWar_72__Fun(_callback).Delegate);
        }

        public virtual T ApplyLastWarResult(Action _callback = null) {
            return this.executor("applyLastWarResult", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ApplyLastWarResult_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends mapId, then clanId.
        /// </summary>
        public virtual T LockMap(string mapId, string clanId, Action _callback = null) {
            return this.executor("lockMap", new Array(new object[] { mapId, clanId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_LockMap_72__Fun(_callback).Delegate);
        }

        public virtual T UpdateClanMemberLevel(Action _callback = null) {
            return this.executor("updateClanMemberLevel", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateClanMemberLevel_72__Fun(_callback).Delegate);
        }

        public virtual T UpdatePlayerClanRating(Action _callback = null) {
            return this.executor("updatePlayerClanRating", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdatePlayerClanRating_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// spendReal is the only element sent.
        /// </summary>
        public virtual T AdminCreateDock(bool spendReal, Action _callback = null) {
            return this.executor("adminCreateDock", new Array(new object[] { spendReal }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AdminCreateDock_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends eight values: name, desc, announcement, open, minLevel, minRating, logo,
        /// spendReal. Compared with ChangeClan, name is added at the front and spendReal at the
        /// end, and the callback takes a ClanData.
        /// </summary>
        public virtual T CreateClan(string name, string desc, string announcement, bool open, int minLevel, int minRating, int logo, bool spendReal, Action<ClanData> _callback = null) {
            return this.executor("createClan", new Array(new object[] { name, desc, announcement, open, minLevel, minRating, logo, spendReal }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CreateClan_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends memberId, value, currentTime; currentTime is boxed as a double.
        /// </summary>
        public virtual T ChangeMemberSkipClanWarsValue(string memberId, bool value, double currentTime, Action _callback = null) {
            return this.executor("changeMemberSkipClanWarsValue", new Array(new object[] { memberId, value, currentTime }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ChangeMemberSkipClanWarsValue_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// The members travel as a nested haxe Array inside the argument Array. For clanId "c" and
        /// members {"u1", "u2"} the executor gets ["c", ["u1", "u2"]].
        /// </summary>
        public virtual T AdminAddClanMembers(string clanId, string[] members, Action _callback = null) {
            // The Array is created with the same length as members, so __set writes into slots 0
            // to Length-1. A null members array throws NullReferenceException here, before
            // anything is sent. An empty array sends an empty nested Array.
            Array memberArray = new Array(new object[members.Length]);
            for (int i = 0; i < members.Length; i++) {
                // Elements are copied in index order, so the nested Array keeps the caller's
                // ordering.
                memberArray.__set(i, members[i]);
            }
            return this.executor("adminAddClanMembers", new Array(new object[] { clanId, memberArray }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AdminAddClanMembers_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends srcClanId before tgtClanId; reversing them would swap source and target.
        /// </summary>
        public virtual T AdminCopyCarrier(string srcClanId, string tgtClanId, Action _callback = null) {
            return this.executor("adminCopyCarrier", new Array(new object[] { srcClanId, tgtClanId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AdminCopyCarrier_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// playerId is the only element.
        /// </summary>
        public virtual T AdminCopyPlayerMap(string playerId, Action _callback = null) {
            return this.executor("adminCopyPlayerMap", new Array(new object[] { playerId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_AdminCopyPlayerMap_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Uses the same DynamicObject conversion as DonateResources: each key becomes a field
        /// holding its int. The array sent is [that object, level], and the callback takes a
        /// string.
        /// </summary>
        public virtual T TransformAbilitiesCardsIntoNewOne(Dictionary<string, int> itemsToTransform, int level, Action<string> _callback = null) {
            object itemFields = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            // As in DonateResources, a null dictionary throws here before the executor is reached,
            // and an empty one sends an object with no fields.
            foreach (KeyValuePair<string, int> entry in itemsToTransform) {
                Reflect.setField(itemFields, entry.Key, entry.Value);
            }
            return this.executor("transformAbilitiesCardsIntoNewOne", new Array(new object[] { itemFields, level }), _callback == null ? null : (Action<object>) new ServerCommandAPI_TransformAbilitiesCardsIntoNewOne_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends heroId, then slotIdx.
        /// </summary>
        public virtual T ChangeHeroAbilitySlotType(int heroId, int slotIdx, Action _callback = null) {
            return this.executor("changeHeroAbilitySlotType", new Array(new object[] { heroId, slotIdx }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ChangeHeroAbilitySlotType_72__Fun(_callback).Delegate);
        }

        public virtual T UpdateClanChest(Action _callback = null) {
            return this.executor("updateClanChest", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateClanChest_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends memberId, then skipHeadhunting.
        /// </summary>
        public virtual T ChangeClanHeadhuntingSkipState(string memberId, bool skipHeadhunting, Action _callback = null) {
            return this.executor("changeClanHeadhuntingSkipState", new Array(new object[] { memberId, skipHeadhunting }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ChangeClanHeadhuntingSkipState_72__Fun(_callback).Delegate);
        }

        public virtual T UpdateClanHeadhunting(Action _callback = null) {
            return this.executor("updateClanHeadhunting", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateClanHeadhunting_72__Fun(_callback).Delegate);
        }

        public virtual T InitClanHeadhuntingRivalsData(Action _callback = null) {
            return this.executor("initClanHeadhuntingRivalsData", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_InitClanHeadhuntingRivalsData_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// checkForEventStart is the only element sent.
        /// </summary>
        public virtual T UpdateClanHeadhuntingRivalsData(bool checkForEventStart, Action _callback = null) {
            return this.executor("updateClanHeadhuntingRivalsData", new Array(new object[] { checkForEventStart }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateClanHeadhuntingRivalsData_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// baseId alone. SpeedupClanHeadhuntingBaseReset below sends the same array under another
        /// name.
        /// </summary>
        public virtual T ResetClanHeadhuntingBase(string baseId, Action _callback = null) {
            return this.executor("resetClanHeadhuntingBase", new Array(new object[] { baseId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ResetClanHeadhuntingBase_72__Fun(_callback).Delegate);
        }

        public virtual T SpeedupClanHeadhuntingBaseReset(string baseId, Action _callback = null) {
            return this.executor("speedupClanHeadhuntingBaseReset", new Array(new object[] { baseId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SpeedupClanHeadhuntingBaseReset_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends baseId, then userId.
        /// </summary>
        public virtual T StartHeadhuntingBattle(string baseId, string userId, Action _callback = null) {
            return this.executor("startHeadhuntingBattle", new Array(new object[] { baseId, userId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_StartHeadhuntingBattle_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// chestId is the only argument, and the callback receives an int[].
        /// </summary>
        public virtual T CollectHeadhuntingChest(int chestId, Action<int[]> _callback = null) {
            return this.executor("collectHeadhuntingChest", new Array(new object[] { chestId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CollectHeadhuntingChest_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends x, then y.
        /// </summary>
        public virtual T CollectPersonalHeadhuntingFinalReward(int x, int y, Action _callback = null) {
            return this.executor("collectPersonalHeadhuntingFinalReward", new Array(new object[] { x, y }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CollectPersonalHeadhuntingFinalReward_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends time as a double, then points as an int.
        /// </summary>
        public virtual T TryAddClanChestPoints(double time, int points, Action _callback = null) {
            return this.executor("tryAddClanChestPoints", new Array(new object[] { time, points }), _callback == null ? null : (Action<object>) new ServerCommandAPI_TryAddClanChestPoints_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Takes no arguments but has a typed callback receiving an int[], like
        /// CollectHeadhuntingChest.
        /// </summary>
        public virtual T CollectClanChest(Action<int[]> _callback = null) {
            return this.executor("collectClanChest", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CollectClanChest_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// defId is the only element, and the callback takes OpenChestResult[].
        /// CollectCompetitionReward uses the same callback type.
        /// </summary>
        public virtual T OpenChest(string defId, Action<OpenChestResult[]> _callback = null) {
            return this.executor("openChest", new Array(new object[] { defId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_OpenChest_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends needToSpendTokens, forReal, lotteryId, time. The two leading booleans are told
        /// apart only by position. The callback takes ChestRewardCategory[].
        /// </summary>
        public virtual T ResetLotteryWheel(bool needToSpendTokens, bool forReal, string lotteryId, double time, Action<ChestRewardCategory[]> _callback = null) {
            return this.executor("resetLotteryWheel", new Array(new object[] { needToSpendTokens, forReal, lotteryId, time }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ResetLotteryWheel_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends forReal, lotteryId, time, the same as ResetLotteryWheel without its first boolean.
        /// The callback takes a WheelLotteryChestResult.
        /// </summary>
        public virtual T GetLotteryWin(bool forReal, string lotteryId, double time, Action<WheelLotteryChestResult> _callback = null) {
            return this.executor("getLotteryWin", new Array(new object[] { forReal, lotteryId, time }), _callback == null ? null : (Action<object>) new ServerCommandAPI_GetLotteryWin_72__Fun(_callback).Delegate);
        }

        public virtual T ChangeRandomSlotSkill(int heroId, Action _callback = null) {
            return this.executor("changeRandomSlotSkill", new Array(new object[] { heroId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_ChangeRandomSlotSkill_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// productId is the only element.
        /// </summary>
        public virtual T SavePaymentData(string productId, Action _callback = null) {
            return this.executor("savePaymentData", new Array(new object[] { productId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_SavePaymentData_72__Fun(_callback).Delegate);
        }

        public virtual T FinalizeCurrentBattle(Action _callback = null) {
            return this.executor("finalizeCurrentBattle", new Array(new object[] {  }), _callback == null ? null : (Action<object>) new ServerCommandAPI_FinalizeCurrentBattle_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// platform is the only element.
        /// </summary>
        public virtual T UpdateOffers(string platform, Action _callback = null) {
            return this.executor("updateOffers", new Array(new object[] { platform }), _callback == null ? null : (Action<object>) new ServerCommandAPI_UpdateOffers_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// eventId alone. CalculateEventResult below sends the same array under another name.
        /// </summary>
        public virtual T CreateEventOpponents(string eventId, Action _callback = null) {
            return this.executor("createEventOpponents", new Array(new object[] { eventId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CreateEventOpponents_72__Fun(_callback).Delegate);
        }

        public virtual T CalculateEventResult(string eventId, Action _callback = null) {
            return this.executor("calculateEventResult", new Array(new object[] { eventId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CalculateEventResult_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// competitionId is the only element, and the callback takes OpenChestResult[].
        /// </summary>
        public virtual T CollectCompetitionReward(string competitionId, Action<OpenChestResult[]> _callback = null) {
            return this.executor("collectCompetitionReward", new Array(new object[] { competitionId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_CollectCompetitionReward_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends the string gameId, then the int slotId.
        /// </summary>
        public virtual T DuelClubAddOwnBaseModifier(string gameId, int slotId, Action _callback = null) {
            return this.executor("duelClubAddOwnBaseModifier", new Array(new object[] { gameId, slotId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_DuelClubAddOwnBaseModifier_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// gameId is the only element.
        /// </summary>
        public virtual T DuelClubFillOwnBaseCandidates(string gameId, Action _callback = null) {
            return this.executor("duelClubFillOwnBaseCandidates", new Array(new object[] { gameId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_DuelClubFillOwnBaseCandidates_72__Fun(_callback).Delegate);
        }

        /// <summary>
        /// Sends three strings in the order opponent, gameId, attackTypeId. Since all three share a
        /// type, their position is the only thing the receiver can use to tell them apart.
        /// </summary>
        public virtual T DuelClubStartOpponentBaseBattle(string opponent, string gameId, string attackTypeId, Action _callback = null) {
            return this.executor("duelClubStartOpponentBaseBattle", new Array(new object[] { opponent, gameId, attackTypeId }), _callback == null ? null : (Action<object>) new ServerCommandAPI_DuelClubStartOpponentBaseBattle_72__Fun(_callback).Delegate);
        }
    }
}
