/*
 * Turns each game action into one call on an injected executor delegate, which receives a command
 * name string, a haxe Array of positional arguments and an Action<object> completion delegate.
 * Every method follows the same path. It boxes its parameters into an object[] in declaration
 * order and wraps that in an Array. It then builds a per-command wrapper object around the
 * optional _callback and hands that wrapper's Delegate to the executor. Methods that take C#
 * arrays or dictionaries first rebuild them as haxe Array or DynamicObject values, so the executor
 * only sees haxe runtime structures. The class keeps no state besides the executor, and what
 * happens once a command has been handed over is decided entirely by that delegate.
 */
namespace lanvetor
{
    using haxe.lang;
    using haxe.root;
    
    /// <summary>
    /// Every command method is virtual and returns void. Any result reaches the caller only through
    /// the wrapper built around _callback, never through a return value, so code that needs the
    /// outcome must wait for that callback rather than read state right after the call.
    /// </summary>
    public class CommandAPI : System.Object
    {
        /// <summary>
        /// Stores the delegate as given, with no null check. A null executor therefore fails only
        /// later, as a NullReferenceException at the first command method that invokes it, not
        /// during construction.
        /// </summary>
        public CommandAPI(System.Action<string, Array, System.Action<object>> executor) : base()
        {
            this.executor = executor;
        }
        
        
        /// <summary>
        /// The timezone offset is the only argument. For example, SessionStart(180) invokes
        /// executor with "sessionStart" and the argument Array [180]. This method does not
        /// interpret the unit or sign of the offset; it is passed through unchanged.
        /// </summary>
        public virtual void SessionStart(int tzOffset, System.Action _callback = null)
        {
            // A new wrapper is constructed on every call around _callback, which defaults to null.
            // How a null callback is handled belongs to that wrapper's code, not to this method,
            // which passes the wrapper's Delegate along unconditionally.
            this.executor(@"sessionStart", new Array(new object[]{tzOffset}), ((System.Action<object>) (new CommandAPI_SessionStart_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Commands without parameters still build a fresh zero-length Array. The executor
        /// therefore receives an empty argument list rather than null for these calls.
        /// </summary>
        public virtual void NextDayStart(System.Action _callback = null)
        {
            this.executor(@"nextDayStart", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_NextDayStart_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void TryApplyBattleResult(System.Action _callback = null)
        {
            this.executor(@"tryApplyBattleResult", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_TryApplyBattleResult_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Only positions are transmitted, never parameter names, so the order of the object[] is
        /// the contract. SpendExpertiseCards(12, 3) sends [12, 3]; reordering the elements here
        /// would make the receiver read the card count as the hero id.
        /// </summary>
        public virtual void SpendExpertiseCards(int heroId, int cardsCount, System.Action _callback = null)
        {
            this.executor(@"spendExpertiseCards", new Array(new object[]{heroId, cardsCount}), ((System.Action<object>) (new CommandAPI_SpendExpertiseCards_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends three ints in the order heroId, slotNumber, consumableCount. For example, (4, 2,
        /// 10) becomes [4, 2, 10].
        /// </summary>
        public virtual void UpgradeHeroTalentSlot(int heroId, int slotNumber, int consumableCount, System.Action _callback = null)
        {
            this.executor(@"upgradeHeroTalentSlot", new Array(new object[]{heroId, slotNumber, consumableCount}), ((System.Action<object>) (new CommandAPI_UpgradeHeroTalentSlot_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The event id string is sent as the single argument. A null eventId is boxed as a null
        /// element rather than rejected here.
        /// </summary>
        public virtual void UpdateNpcChainSquads(string eventId, System.Action _callback = null)
        {
            this.executor(@"updateNpcChainSquads", new Array(new object[]{eventId}), ((System.Action<object>) (new CommandAPI_UpdateNpcChainSquads_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateNpcChains(System.Action _callback = null)
        {
            this.executor(@"updateNpcChains", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UpdateNpcChains_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateSales(System.Action _callback = null)
        {
            this.executor(@"updateSales", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UpdateSales_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Mixes an int and a string in one argument Array; each keeps its own boxed runtime type,
        /// so the receiver sees an int at index 0 and a string at index 1.
        /// </summary>
        public virtual void SetHeroLabel(int heroId, string labelId, System.Action _callback = null)
        {
            this.executor(@"setHeroLabel", new Array(new object[]{heroId, labelId}), ((System.Action<object>) (new CommandAPI_SetHeroLabel_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Both values are strings sent as is; difficulty is not checked against any set of allowed
        /// values before being passed on.
        /// </summary>
        public virtual void SetUpChainEventDifficulty(string eventId, string difficulty, System.Action _callback = null)
        {
            this.executor(@"setUpChainEventDifficulty", new Array(new object[]{eventId, difficulty}), ((System.Action<object>) (new CommandAPI_SetUpChainEventDifficulty_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CollectNpcChainReward(string rewardId, System.Action _callback = null)
        {
            this.executor(@"collectNpcChainReward", new Array(new object[]{rewardId}), ((System.Action<object>) (new CommandAPI_CollectNpcChainReward_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void PostNpcChainInboxMessage(System.Action _callback = null)
        {
            this.executor(@"postNpcChainInboxMessage", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_PostNpcChainInboxMessage_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CheckNpcChainsCharge(System.Action _callback = null)
        {
            this.executor(@"checkNpcChainsCharge", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_CheckNpcChainsCharge_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// spendReal defaults to false. When a caller omits it, false is still sent explicitly in
        /// the second slot, so the Array always has two elements.
        /// </summary>
        public virtual void RecoverNpcChainsSquads(string eventId, bool spendReal = false, System.Action _callback = null)
        {
            this.executor(@"recoverNpcChainsSquads", new Array(new object[]{eventId, spendReal}), ((System.Action<object>) (new CommandAPI_RecoverNpcChainsSquads_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateDailyGifts(System.Action _callback = null)
        {
            this.executor(@"updateDailyGifts", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UpdateDailyGifts_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The callback takes OpenChestResult[] instead of no arguments, and it is wrapped by the
        /// _88__Fun variant that every value-returning command here uses. The executor still sees
        /// only an Action&lt;object&gt;, so any delivery to the typed callback goes through that
        /// wrapper.
        /// </summary>
        public virtual void ReceiveDailyGift(System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback = null)
        {
            this.executor(@"receiveDailyGift", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ReceiveDailyGift_88__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The region string is forwarded unchanged as the only argument.
        /// </summary>
        public virtual void SetRegion(string region, System.Action _callback = null)
        {
            this.executor(@"setRegion", new Array(new object[]{region}), ((System.Action<object>) (new CommandAPI_SetRegion_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void AcceptTermsOfUse(System.Action _callback = null)
        {
            this.executor(@"acceptTermsOfUse", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_AcceptTermsOfUse_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ApplyMineCapture(System.Action _callback = null)
        {
            this.executor(@"applyMineCapture", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ApplyMineCapture_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Unlike RecoverNpcChainsSquads, spendReal has no default here, so every caller must
        /// choose it explicitly. It is sent second, after eventId.
        /// </summary>
        public virtual void LockNpcChain(string eventId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"lockNpcChain", new Array(new object[]{eventId, spendReal}), ((System.Action<object>) (new CommandAPI_LockNpcChain_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UnlockNpcChain(string eventId, System.Action _callback = null)
        {
            this.executor(@"unlockNpcChain", new Array(new object[]{eventId}), ((System.Action<object>) (new CommandAPI_UnlockNpcChain_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Converts a two-level dictionary, team key to slot key to string value, into nested haxe
        /// objects before sending it with the event id and spend flag.
        /// </summary>
        public virtual void HireNpcChainTroop(string eventId, global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer, bool spendReal, System.Action _callback = null)
        {
            // The delegate is read once into a local before the conversion loops run; the final
            // call uses this reference.
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            // Calling GetEnumerator on a null buffer throws a NullReferenceException, so nothing
            // is sent when the dictionary is missing.
            global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>>.Enumerator teamIterator = buffer.GetEnumerator();
            // The outer haxe object is built from empty arrays, so it holds no fields until
            // Reflect.setField adds one per team key.
            object buffer1 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            // Dictionary enumeration order is unspecified, so the order in which team fields are
            // added is unspecified as well; each key still maps to its own inner object.
            while (teamIterator.MoveNext())
            {
                string teamType = teamIterator.Current.Key;
                // A null inner dictionary throws at this GetEnumerator call, which aborts the
                // whole command before executor runs.
                global::System.Collections.Generic.Dictionary<string, string>.Enumerator slotIterator = teamIterator.Current.Value.GetEnumerator();
                // A fresh inner object is created per team, so slot fields of different teams
                // never share storage.
                object buffer2 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                while (slotIterator.MoveNext())
                {
                    // Each slot key becomes a field name and its string becomes the value.
                    // Dictionary keys are unique, so no field is overwritten within one team.
                    global::haxe.root.Reflect.setField(buffer2, slotIterator.Current.Key, slotIterator.Current.Value);
                }
                
                
                // The team object is attached after its slots are filled. An empty inner
                // dictionary still produces an empty object under its team key. For example,
                // {"main": {"1": "u1"}, "reserve": {}} gives buffer1.main = {1: "u1"} and
                // buffer1.reserve = {}.
                global::haxe.root.Reflect.setField(buffer1, teamType, buffer2);
            }
            
            
            // The argument order is eventId, the converted object, then spendReal; the original C#
            // Dictionary itself is not passed.
            executor(@"hireNpcChainTroop", new Array(new object[]{eventId, buffer1, spendReal}), ((System.Action<object>) (new CommandAPI_HireNpcChainTroop_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void DeleteNpcChainHero(string eventId, int squadId, System.Action _callback = null)
        {
            this.executor(@"deleteNpcChainHero", new Array(new object[]{eventId, squadId}), ((System.Action<object>) (new CommandAPI_DeleteNpcChainHero_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends six values in this exact order: event id, squad id, ground level, unit count, unit
        /// definition id, spend flag. For example, ("e", 1, 2, 5, "u", false) becomes ["e", 1, 2,
        /// 5, "u", false].
        /// </summary>
        public virtual void SetTutorialNpcChainSquadUnits(string eventId, int squadId, int groundLevel, int numUnits, string unitDefId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"setTutorialNpcChainSquadUnits", new Array(new object[]{eventId, squadId, groundLevel, numUnits, unitDefId, spendReal}), ((System.Action<object>) (new CommandAPI_SetTutorialNpcChainSquadUnits_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SetPlayerName(string name, System.Action _callback = null)
        {
            this.executor(@"setPlayerName", new Array(new object[]{name}), ((System.Action<object>) (new CommandAPI_SetPlayerName_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends id and source as two string positions, with id first.
        /// </summary>
        public virtual void SetTrackingId(string id, string source, System.Action _callback = null)
        {
            this.executor(@"setTrackingId", new Array(new object[]{id, source}), ((System.Action<object>) (new CommandAPI_SetTrackingId_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SkipTutorStage(System.Action _callback = null)
        {
            this.executor(@"skipTutorStage", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_SkipTutorStage_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// force defaults to false and is always sent as the second element, even when the caller
        /// omits it.
        /// </summary>
        public virtual void StartTutorialStage(string stageId, bool force = false, System.Action _callback = null)
        {
            this.executor(@"startTutorialStage", new Array(new object[]{stageId, force}), ((System.Action<object>) (new CommandAPI_StartTutorialStage_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Map item commands identify the item by an int id, sent here as the sole argument.
        /// </summary>
        public virtual void ClearMapItemDamage(int itemId, System.Action _callback = null)
        {
            this.executor(@"clearMapItemDamage", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_ClearMapItemDamage_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Places a new item by definition id at grid coordinates. BuyMapItem("tower", 5, 9, false)
        /// sends ["tower", 5, 9, false], with x before y.
        /// </summary>
        public virtual void BuyMapItem(string defId, int x, int y, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"buyMapItem", new Array(new object[]{defId, x, y, spendReal}), ((System.Action<object>) (new CommandAPI_BuyMapItem_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Identifies the target position by a slot id string instead of x and y, so the Array has
        /// three elements rather than four.
        /// </summary>
        public virtual void BuyMapItemInSlot(string defId, string slotId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"buyMapItemInSlot", new Array(new object[]{defId, slotId, spendReal}), ((System.Action<object>) (new CommandAPI_BuyMapItemInSlot_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// FinishMapItemBuilding, AbortMapItemBuilding and SpeedUpMapItemBuilding share one shape:
        /// a single item id, differing only in the command string.
        /// </summary>
        public virtual void FinishMapItemBuilding(int itemId, System.Action _callback = null)
        {
            this.executor(@"finishMapItemBuilding", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_FinishMapItemBuilding_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void AbortMapItemBuilding(int itemId, System.Action _callback = null)
        {
            this.executor(@"abortMapItemBuilding", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_AbortMapItemBuilding_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SpeedUpMapItemBuilding(int itemId, System.Action _callback = null)
        {
            this.executor(@"speedUpMapItemBuilding", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_SpeedUpMapItemBuilding_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SellMapItem(int itemId, System.Action _callback = null)
        {
            this.executor(@"sellMapItem", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_SellMapItem_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends the item id followed by the new position. MoveMapItem(7, 3, 4) becomes [7, 3, 4].
        /// </summary>
        public virtual void MoveMapItem(int itemId, int x, int y, System.Action _callback = null)
        {
            this.executor(@"moveMapItem", new Array(new object[]{itemId, x, y}), ((System.Action<object>) (new CommandAPI_MoveMapItem_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Both items travel in a single command as two id, x, y triples. SwapMapItems(1, 2, 3, 4,
        /// 5, 6) sends [1, 2, 3, 4, 5, 6], with the first item's triple ahead of the second's.
        /// </summary>
        public virtual void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, System.Action _callback = null)
        {
            this.executor(@"swapMapItems", new Array(new object[]{itemId1, x1, y1, itemId2, x2, y2}), ((System.Action<object>) (new CommandAPI_SwapMapItems_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// ExpireMapItem and RemoveExpiringMapItem send identical arguments; only the command name
        /// tells them apart.
        /// </summary>
        public virtual void ExpireMapItem(int itemId, System.Action _callback = null)
        {
            this.executor(@"expireMapItem", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_ExpireMapItem_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void RemoveExpiringMapItem(int itemId, System.Action _callback = null)
        {
            this.executor(@"removeExpiringMapItem", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_RemoveExpiringMapItem_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CollectResource(int itemId, System.Action _callback = null)
        {
            this.executor(@"collectResource", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_CollectResource_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Two required flags follow the item id in the order instantly, then spendReal. Swapping
        /// the arguments at the call site swaps their meaning, since both are bool and the compiler
        /// cannot catch it.
        /// </summary>
        public virtual void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startMapItemUpgrade", new Array(new object[]{itemId, instantly, spendReal}), ((System.Action<object>) (new CommandAPI_StartMapItemUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void FinishMapItemUpgrade(int itemId, System.Action _callback = null)
        {
            this.executor(@"finishMapItemUpgrade", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_FinishMapItemUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void AbortMapItemUpgrade(int itemId, System.Action _callback = null)
        {
            this.executor(@"abortMapItemUpgrade", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_AbortMapItemUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SpeedUpMapItemUpgrade(int itemId, System.Action _callback = null)
        {
            this.executor(@"speedUpMapItemUpgrade", new Array(new object[]{itemId}), ((System.Action<object>) (new CommandAPI_SpeedUpMapItemUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The layout slot is an int. SaveLayout and LoadLayout send the same shape, so the command
        /// string alone selects the direction.
        /// </summary>
        public virtual void SaveLayout(int slot, System.Action _callback = null)
        {
            this.executor(@"saveLayout", new Array(new object[]{slot}), ((System.Action<object>) (new CommandAPI_SaveLayout_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void LoadLayout(int slot, System.Action _callback = null)
        {
            this.executor(@"loadLayout", new Array(new object[]{slot}), ((System.Action<object>) (new CommandAPI_LoadLayout_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SetActiveBaseSkin(string baseSkinId, System.Action _callback = null)
        {
            this.executor(@"setActiveBaseSkin", new Array(new object[]{baseSkinId}), ((System.Action<object>) (new CommandAPI_SetActiveBaseSkin_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The parameter is named baseSkinId, as in SetActiveBaseSkin, and it is sent unchanged as
        /// the only element under the setActiveSkinBonus command.
        /// </summary>
        public virtual void SetActiveSkinBonus(string baseSkinId, System.Action _callback = null)
        {
            this.executor(@"setActiveSkinBonus", new Array(new object[]{baseSkinId}), ((System.Action<object>) (new CommandAPI_SetActiveSkinBonus_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CleanNewAvailableSkins(System.Action _callback = null)
        {
            this.executor(@"cleanNewAvailableSkins", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_CleanNewAvailableSkins_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UseInitialServices(System.Action _callback = null)
        {
            this.executor(@"useInitialServices", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UseInitialServices_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UseServices(System.Action _callback = null)
        {
            this.executor(@"useServices", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UseServices_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The enemy is identified by a cell id string.
        /// </summary>
        public virtual void ChangeEnemy(string cellId, System.Action _callback = null)
        {
            this.executor(@"changeEnemy", new Array(new object[]{cellId}), ((System.Action<object>) (new CommandAPI_ChangeEnemy_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The argument order is groundId, unitId, spendReal, instant. Both flags are required
        /// here, while RecruitUnitsToAllSquads gives instant a default.
        /// </summary>
        public virtual void RecruitUnits(int groundId, string unitId, bool spendReal, bool instant, System.Action _callback = null)
        {
            this.executor(@"recruitUnits", new Array(new object[]{groundId, unitId, spendReal, instant}), ((System.Action<object>) (new CommandAPI_RecruitUnits_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends only the spend flag; there is no selection of ground or unit.
        /// </summary>
        public virtual void InstantRecruitUnitsAndHeroes(bool spendReal, System.Action _callback = null)
        {
            this.executor(@"instantRecruitUnitsAndHeroes", new Array(new object[]{spendReal}), ((System.Action<object>) (new CommandAPI_InstantRecruitUnitsAndHeroes_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Uses the same two-level dictionary conversion as HireNpcChainTroop but sends no event
        /// id, so the converted object is the first argument.
        /// </summary>
        public virtual void InstantRecruitTroopsAndHeroes(global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer, bool spendReal, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            // A null buffer throws here, before any command is sent.
            global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>>.Enumerator teamIterator = buffer.GetEnumerator();
            object buffer1 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            while (teamIterator.MoveNext())
            {
                string teamType = teamIterator.Current.Key;
                global::System.Collections.Generic.Dictionary<string, string>.Enumerator slotIterator = teamIterator.Current.Value.GetEnumerator();
                // A new inner object is built for each team key.
                object buffer2 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                while (slotIterator.MoveNext())
                {
                    global::haxe.root.Reflect.setField(buffer2, slotIterator.Current.Key, slotIterator.Current.Value);
                }
                
                
                // The inner object is stored under its team key after all of its slots have been
                // copied.
                global::haxe.root.Reflect.setField(buffer1, teamType, buffer2);
            }
            
            
            // Sends two elements: the converted object, then spendReal.
            executor(@"instantRecruitTroopsAndHeroes", new Array(new object[]{buffer1, spendReal}), ((System.Action<object>) (new CommandAPI_InstantRecruitTroopsAndHeroes_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// instant defaults to false and is sent second, after spendReal.
        /// </summary>
        public virtual void RecruitUnitsToAllSquads(bool spendReal, bool instant = false, System.Action _callback = null)
        {
            this.executor(@"recruitUnitsToAllSquads", new Array(new object[]{spendReal, instant}), ((System.Action<object>) (new CommandAPI_RecruitUnitsToAllSquads_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The unit upgrade commands take a unit definition string. Start sends three values (id,
        /// instantly, spendReal), while Finish, SpeedUp and Abort send only the id.
        /// </summary>
        public virtual void StartUnitUpgrade(string unitDefId, bool instantly, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startUnitUpgrade", new Array(new object[]{unitDefId, instantly, spendReal}), ((System.Action<object>) (new CommandAPI_StartUnitUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void FinishUnitUpgrade(string unitDefId, System.Action _callback = null)
        {
            this.executor(@"finishUnitUpgrade", new Array(new object[]{unitDefId}), ((System.Action<object>) (new CommandAPI_FinishUnitUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SpeedUpUnitUpgrade(string unitDefId, System.Action _callback = null)
        {
            this.executor(@"speedUpUnitUpgrade", new Array(new object[]{unitDefId}), ((System.Action<object>) (new CommandAPI_SpeedUpUnitUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void AbortUnitUpgrade(string unitDefId, System.Action _callback = null)
        {
            this.executor(@"abortUnitUpgrade", new Array(new object[]{unitDefId}), ((System.Action<object>) (new CommandAPI_AbortUnitUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Action upgrades mirror the unit upgrade commands: the same argument shapes, but keyed by
        /// an action definition id.
        /// </summary>
        public virtual void StartActionUpgrade(string actionDefId, bool instantly, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startActionUpgrade", new Array(new object[]{actionDefId, instantly, spendReal}), ((System.Action<object>) (new CommandAPI_StartActionUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void FinishActionUpgrade(string actionDefId, System.Action _callback = null)
        {
            this.executor(@"finishActionUpgrade", new Array(new object[]{actionDefId}), ((System.Action<object>) (new CommandAPI_FinishActionUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SpeedUpActionUpgrade(string actionDefId, System.Action _callback = null)
        {
            this.executor(@"speedUpActionUpgrade", new Array(new object[]{actionDefId}), ((System.Action<object>) (new CommandAPI_SpeedUpActionUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void AbortActionUpgrade(string actionDefId, System.Action _callback = null)
        {
            this.executor(@"abortActionUpgrade", new Array(new object[]{actionDefId}), ((System.Action<object>) (new CommandAPI_AbortActionUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Mine upgrades follow the same four-command pattern again, keyed by a mine definition id
        /// string.
        /// </summary>
        public virtual void StartMineUpgrade(string mineDefId, bool instantly, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startMineUpgrade", new Array(new object[]{mineDefId, instantly, spendReal}), ((System.Action<object>) (new CommandAPI_StartMineUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void FinishMineUpgrade(string mineDefId, System.Action _callback = null)
        {
            this.executor(@"finishMineUpgrade", new Array(new object[]{mineDefId}), ((System.Action<object>) (new CommandAPI_FinishMineUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SpeedUpMineUpgrade(string mineDefId, System.Action _callback = null)
        {
            this.executor(@"speedUpMineUpgrade", new Array(new object[]{mineDefId}), ((System.Action<object>) (new CommandAPI_SpeedUpMineUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void AbortMineUpgrade(string mineDefId, System.Action _callback = null)
        {
            this.executor(@"abortMineUpgrade", new Array(new object[]{mineDefId}), ((System.Action<object>) (new CommandAPI_AbortMineUpgrade_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Refreshes units for one ground, identified by int groundId.
        /// </summary>
        public virtual void UpdateUnits(int groundId, System.Action _callback = null)
        {
            this.executor(@"updateUnits", new Array(new object[]{groundId}), ((System.Action<object>) (new CommandAPI_UpdateUnits_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void BattleRetreat(System.Action _callback = null)
        {
            this.executor(@"battleRetreat", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_BattleRetreat_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateAllSquads(System.Action _callback = null)
        {
            this.executor(@"updateAllSquads", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UpdateAllSquads_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// SpeedUpTraining and AbortTraining take a ground id, but SpeedUpTrainingForFree takes
        /// none and so sends an empty Array.
        /// </summary>
        public virtual void SpeedUpTraining(int groundId, System.Action _callback = null)
        {
            this.executor(@"speedUpTraining", new Array(new object[]{groundId}), ((System.Action<object>) (new CommandAPI_SpeedUpTraining_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SpeedUpTrainingForFree(System.Action _callback = null)
        {
            this.executor(@"speedUpTrainingForFree", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_SpeedUpTrainingForFree_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void AbortTraining(int groundId, System.Action _callback = null)
        {
            this.executor(@"abortTraining", new Array(new object[]{groundId}), ((System.Action<object>) (new CommandAPI_AbortTraining_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Converts the C# string[] of modifiers into a haxe Array that travels as the third
        /// argument.
        /// </summary>
        public virtual void StartCellBattle(string cellId, bool spendReal, string[] modifiers, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            // Backed by an object[] of modifiers.Length elements. A null modifiers array throws on
            // .Length before anything is sent, and an empty one sends an empty Array.
            Array modifiersArg = new Array(new object[modifiers.Length]);
            for (int i = 0; i < modifiers.Length; i++)
            {
                // __set writes each element at the same index it had in the input, so the modifier
                // order is kept.
                modifiersArg.__set(i, modifiers[i]);
            }
            
            
            // StartCellBattle("c1", true, ["a", "b"]) sends ["c1", true, ["a", "b"]]: a nested
            // Array, not the elements spread out.
            executor(@"startCellBattle", new Array(new object[]{cellId, spendReal, modifiersArg}), ((System.Action<object>) (new CommandAPI_StartCellBattle_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// A battle report is referenced by an int id; the spend flag follows it.
        /// </summary>
        public virtual void StartBattleReportBattle(int battleReportId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startBattleReportBattle", new Array(new object[]{battleReportId, spendReal}), ((System.Action<object>) (new CommandAPI_StartBattleReportBattle_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void StartClanWarFirstPeriodBattle(int districtId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startClanWarFirstPeriodBattle", new Array(new object[]{districtId, spendReal}), ((System.Action<object>) (new CommandAPI_StartClanWarFirstPeriodBattle_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Both identifiers are strings, sent with gameId first.
        /// </summary>
        public virtual void StartDuelClubOwnBaseBattle(string gameId, string attackTypeId, System.Action _callback = null)
        {
            this.executor(@"startDuelClubOwnBaseBattle", new Array(new object[]{gameId, attackTypeId}), ((System.Action<object>) (new CommandAPI_StartDuelClubOwnBaseBattle_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// posX and posY are boxed as double while arg and time stay int, so the receiver sees
        /// mixed numeric types. For example, ("jump", 1.5, 2.0, 0, 300) sends ["jump", 1.5, 2.0, 0,
        /// 300].
        /// </summary>
        public virtual void RecordBattleAction(string name, double posX, double posY, int arg, int time, System.Action _callback = null)
        {
            this.executor(@"recordBattleAction", new Array(new object[]{name, posX, posY, arg, time}), ((System.Action<object>) (new CommandAPI_RecordBattleAction_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends four values: eventId, cellId, resetProgress, spendReal. The two trailing bools are
        /// order-sensitive.
        /// </summary>
        public virtual void StartNpcChainBattle(string eventId, string cellId, bool resetProgress, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startNpcChainBattle", new Array(new object[]{eventId, cellId, resetProgress, spendReal}), ((System.Action<object>) (new CommandAPI_StartNpcChainBattle_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends duration as an int. The result is typed as EndBattleResult and delivered through
        /// the value-carrying _88__Fun wrapper.
        /// </summary>
        public virtual void BattleEnd(int duration, System.Action<global::lanvetor.rambo.modules.battleModule.EndBattleResult> _callback = null)
        {
            this.executor(@"battleEnd", new Array(new object[]{duration}), ((System.Action<object>) (new CommandAPI_BattleEnd_88__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Opens a cell by string id, with the spend flag second.
        /// </summary>
        public virtual void OpenGlobalMapCell(string cellId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"openGlobalMapCell", new Array(new object[]{cellId, spendReal}), ((System.Action<object>) (new CommandAPI_OpenGlobalMapCell_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// UpdateMineLevel and UpdateCellLevel share one shape, a cell id string, and differ only
        /// in the command name.
        /// </summary>
        public virtual void UpdateMineLevel(string cellId, System.Action _callback = null)
        {
            this.executor(@"updateMineLevel", new Array(new object[]{cellId}), ((System.Action<object>) (new CommandAPI_UpdateMineLevel_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateCellLevel(string cellId, System.Action _callback = null)
        {
            this.executor(@"updateCellLevel", new Array(new object[]{cellId}), ((System.Action<object>) (new CommandAPI_UpdateCellLevel_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SetCellBattleReward(string cellId, System.Action _callback = null)
        {
            this.executor(@"setCellBattleReward", new Array(new object[]{cellId}), ((System.Action<object>) (new CommandAPI_SetCellBattleReward_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Takes an int report id, whereas SetCellBattleReward takes a string cell id.
        /// </summary>
        public virtual void SetBattleReportBattleReward(int battleReportId, System.Action _callback = null)
        {
            this.executor(@"setBattleReportBattleReward", new Array(new object[]{battleReportId}), ((System.Action<object>) (new CommandAPI_SetBattleReportBattleReward_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends the hero id followed by its target coordinates, x before y.
        /// </summary>
        public virtual void PlaceHero(int heroId, int x, int y, System.Action _callback = null)
        {
            this.executor(@"placeHero", new Array(new object[]{heroId, x, y}), ((System.Action<object>) (new CommandAPI_PlaceHero_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The command string begins with a capital letter, unlike most commands in this class, and
        /// it is sent exactly as written. Changing its case changes the name the executor receives.
        /// </summary>
        public virtual void AddTutorialBattleCoins(System.Action _callback = null)
        {
            this.executor(@"AddTutorialBattleCoins", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_AddTutorialBattleCoins_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// This command string is also capitalized and is sent with an empty argument Array.
        /// </summary>
        public virtual void AddTutorialDockWoods(System.Action _callback = null)
        {
            this.executor(@"AddTutorialDockWoods", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_AddTutorialDockWoods_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Also capitalized; it takes no arguments beyond the callback.
        /// </summary>
        public virtual void AddTutorialOpenCellCoins(System.Action _callback = null)
        {
            this.executor(@"AddTutorialOpenCellCoins", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_AddTutorialOpenCellCoins_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The parameter order is squadId then heroId, and they are sent in that order; a caller
        /// following the method name's word order could pass them reversed.
        /// </summary>
        public virtual void AddHeroToTrainingGround(int squadId, int heroId, System.Action _callback = null)
        {
            this.executor(@"addHeroToTrainingGround", new Array(new object[]{squadId, heroId}), ((System.Action<object>) (new CommandAPI_AddHeroToTrainingGround_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void MoveHeroToStorage(int heroId, System.Action _callback = null)
        {
            this.executor(@"moveHeroToStorage", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_MoveHeroToStorage_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// SpeedUpHeroDeath and TickHeroDeath both send a single hero id and differ only in command
        /// name.
        /// </summary>
        public virtual void SpeedUpHeroDeath(int heroId, System.Action _callback = null)
        {
            this.executor(@"speedUpHeroDeath", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_SpeedUpHeroDeath_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void TickHeroDeath(int heroId, System.Action _callback = null)
        {
            this.executor(@"tickHeroDeath", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_TickHeroDeath_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// BuyChest and BuyChestPack both send a single definition id string.
        /// </summary>
        public virtual void BuyChest(string defId, System.Action _callback = null)
        {
            this.executor(@"buyChest", new Array(new object[]{defId}), ((System.Action<object>) (new CommandAPI_BuyChest_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void BuyChestPack(string defId, System.Action _callback = null)
        {
            this.executor(@"buyChestPack", new Array(new object[]{defId}), ((System.Action<object>) (new CommandAPI_BuyChestPack_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ClaimFreeChest(System.Action _callback = null)
        {
            this.executor(@"claimFreeChest", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ClaimFreeChest_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends the obstacle item id with a spend flag; both are required.
        /// </summary>
        public virtual void ClearObstacle(int itemId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"clearObstacle", new Array(new object[]{itemId, spendReal}), ((System.Action<object>) (new CommandAPI_ClearObstacle_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The resource type is passed as a string and is not checked here.
        /// </summary>
        public virtual void CollectTribute(string resType, System.Action _callback = null)
        {
            this.executor(@"collectTribute", new Array(new object[]{resType}), ((System.Action<object>) (new CommandAPI_CollectTribute_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CollectDockResources(System.Action _callback = null)
        {
            this.executor(@"collectDockResources", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_CollectDockResources_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void MarkHeroAsViewed(int heroId, System.Action _callback = null)
        {
            this.executor(@"markHeroAsViewed", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_MarkHeroAsViewed_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends a hero id with a required spend flag.
        /// </summary>
        public virtual void FuseHero(int heroId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"fuseHero", new Array(new object[]{heroId, spendReal}), ((System.Action<object>) (new CommandAPI_FuseHero_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Builds two converted values, the consumables object and the heroes Array, and reports
        /// the outcome as a BoostResult through the value-carrying wrapper.
        /// </summary>
        public virtual void BoostHero(int heroId, global::System.Collections.Generic.Dictionary<string, int> consumables, int[] heroes, bool spendReal, System.Action<global::lanvetor.rambo.modules.heroes.heroBoostModule.BoostResult> _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            // A null consumables dictionary throws here, before the heroes array is touched.
            global::System.Collections.Generic.Dictionary<string, int>.Enumerator consumableIterator = consumables.GetEnumerator();
            // Each consumable id becomes a field holding its int count. For example, {"a": 2, "b":
            // 5} gives fields a = 2 and b = 5, and an empty dictionary gives an object with no
            // fields.
            object consumables1 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            while (consumableIterator.MoveNext())
            {
                global::haxe.root.Reflect.setField(consumables1, consumableIterator.Current.Key, consumableIterator.Current.Value);
            }
            
            
            // heroes is copied element by element into an Array of the same length; a null heroes
            // array throws on .Length.
            Array heroesArg = new Array(new object[heroes.Length]);
            for (int i = 0; i < heroes.Length; i++)
            {
                heroesArg.__set(i, heroes[i]);
            }
            
            
            // The argument order is heroId, consumables object, heroes Array, spendReal.
            executor(@"boostHero", new Array(new object[]{heroId, consumables1, heroesArg, spendReal}), ((System.Action<object>) (new CommandAPI_BoostHero_88__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Converts the int[] of heroes like BoostHero does, but sends no consumables and uses a
        /// callback without a value.
        /// </summary>
        public virtual void SacrificeHeroesForSkillSlot(int heroId, int[] heroes, bool spendReal, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            Array heroesArg = new Array(new object[heroes.Length]);
            for (int i = 0; i < heroes.Length; i++)
            {
                heroesArg.__set(i, heroes[i]);
            }
            
            
            executor(@"sacrificeHeroesForSkillSlot", new Array(new object[]{heroId, heroesArg, spendReal}), ((System.Action<object>) (new CommandAPI_SacrificeHeroesForSkillSlot_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Same argument shape as SacrificeHeroesForSkillSlot; only the command name differs.
        /// </summary>
        public virtual void SacrificeHeroesForRareSkill(int heroId, int[] heroes, bool spendReal, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            Array heroesArg = new Array(new object[heroes.Length]);
            for (int i = 0; i < heroes.Length; i++)
            {
                heroesArg.__set(i, heroes[i]);
            }
            
            
            executor(@"sacrificeHeroesForRareSkill", new Array(new object[]{heroId, heroesArg, spendReal}), ((System.Action<object>) (new CommandAPI_SacrificeHeroesForRareSkill_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The next four commands each send only a hero id, except SetSkillIntoSlot, which adds the
        /// slot number second.
        /// </summary>
        public virtual void ChangeRandomRareSkill(int heroId, System.Action _callback = null)
        {
            this.executor(@"changeRandomRareSkill", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_ChangeRandomRareSkill_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ClearNotAppliedSlotSkillData(int heroId, System.Action _callback = null)
        {
            this.executor(@"clearNotAppliedSlotSkillData", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_ClearNotAppliedSlotSkillData_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ClearNotAppliedRareSkillData(int heroId, System.Action _callback = null)
        {
            this.executor(@"clearNotAppliedRareSkillData", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_ClearNotAppliedRareSkillData_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SetSkillIntoSlot(int heroId, int slotNumber, System.Action _callback = null)
        {
            this.executor(@"setSkillIntoSlot", new Array(new object[]{heroId, slotNumber}), ((System.Action<object>) (new CommandAPI_SetSkillIntoSlot_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SetRareSkill(int heroId, System.Action _callback = null)
        {
            this.executor(@"setRareSkill", new Array(new object[]{heroId}), ((System.Action<object>) (new CommandAPI_SetRareSkill_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The callback receives a single int through the _88__Fun wrapper; no arguments are sent.
        /// </summary>
        public virtual void GetHeroesForSkillsTutorial(System.Action<int> _callback = null)
        {
            this.executor(@"getHeroesForSkillsTutorial", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_GetHeroesForSkillsTutorial_88__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The free flag is required and follows the buff id. DeactivateBuff sends only the id.
        /// </summary>
        public virtual void ActivateBuff(string buffId, bool free, System.Action _callback = null)
        {
            this.executor(@"activateBuff", new Array(new object[]{buffId, free}), ((System.Action<object>) (new CommandAPI_ActivateBuff_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void DeactivateBuff(string buffId, System.Action _callback = null)
        {
            this.executor(@"deactivateBuff", new Array(new object[]{buffId}), ((System.Action<object>) (new CommandAPI_DeactivateBuff_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The string[] becomes one nested Array, so the outer argument Array has exactly one
        /// element. For example, ["attack", "defense"] is sent as [["attack", "defense"]].
        /// </summary>
        public virtual void MarkReportsAsViewed(string[] types, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            // A null types array throws here on .Length; an empty one sends [[]].
            Array typesArg = new Array(new object[types.Length]);
            for (int i = 0; i < types.Length; i++)
            {
                typesArg.__set(i, types[i]);
            }
            
            
            executor(@"markReportsAsViewed", new Array(new object[]{typesArg}), ((System.Action<object>) (new CommandAPI_MarkReportsAsViewed_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Uses the same conversion and argument shape as MarkReportsAsViewed under a different
        /// command name.
        /// </summary>
        public virtual void RemoveBattleReports(string[] types, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            Array typesArg = new Array(new object[types.Length]);
            for (int i = 0; i < types.Length; i++)
            {
                typesArg.__set(i, types[i]);
            }
            
            
            executor(@"removeBattleReports", new Array(new object[]{typesArg}), ((System.Action<object>) (new CommandAPI_RemoveBattleReports_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SpawnEnemy(System.Action _callback = null)
        {
            this.executor(@"spawnEnemy", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_SpawnEnemy_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The cooldown tick is scoped to one cell id string.
        /// </summary>
        public virtual void TickTemporaryBuffCellCooldown(string cellId, System.Action _callback = null)
        {
            this.executor(@"tickTemporaryBuffCellCooldown", new Array(new object[]{cellId}), ((System.Action<object>) (new CommandAPI_TickTemporaryBuffCellCooldown_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateMissions(System.Action _callback = null)
        {
            this.executor(@"updateMissions", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UpdateMissions_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends missionType and reputation as two strings in that order.
        /// </summary>
        public virtual void StartMissionStageQuest(string missionType, string reputation, System.Action _callback = null)
        {
            this.executor(@"startMissionStageQuest", new Array(new object[]{missionType, reputation}), ((System.Action<object>) (new CommandAPI_StartMissionStageQuest_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SkipMissionStageQuest(string missionType, System.Action _callback = null)
        {
            this.executor(@"skipMissionStageQuest", new Array(new object[]{missionType}), ((System.Action<object>) (new CommandAPI_SkipMissionStageQuest_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void MarkMissionAsSeen(System.Action _callback = null)
        {
            this.executor(@"markMissionAsSeen", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_MarkMissionAsSeen_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Finishes a mission by its type string alone; no mission instance id is sent.
        /// </summary>
        public virtual void FinishMissionByTime(string missionType, System.Action _callback = null)
        {
            this.executor(@"finishMissionByTime", new Array(new object[]{missionType}), ((System.Action<object>) (new CommandAPI_FinishMissionByTime_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The callback receives a CollectQuestRewardResult, the same type
        /// CollectMissionQuestReward uses.
        /// </summary>
        public virtual void RemoveFinishedMission(string missionType, System.Action<global::lanvetor.rambo.gameData.CollectQuestRewardResult> _callback = null)
        {
            this.executor(@"removeFinishedMission", new Array(new object[]{missionType}), ((System.Action<object>) (new CommandAPI_RemoveFinishedMission_88__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// forceCollect is required and follows the mission type; the typed result arrives through
        /// the value-carrying wrapper.
        /// </summary>
        public virtual void CollectMissionQuestReward(string missionType, bool forceCollect, System.Action<global::lanvetor.rambo.gameData.CollectQuestRewardResult> _callback = null)
        {
            this.executor(@"collectMissionQuestReward", new Array(new object[]{missionType, forceCollect}), ((System.Action<object>) (new CommandAPI_CollectMissionQuestReward_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CollectHeroTombs(System.Action _callback = null)
        {
            this.executor(@"collectHeroTombs", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_CollectHeroTombs_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CollectAchievementReward(string achievementId, System.Action _callback = null)
        {
            this.executor(@"collectAchievementReward", new Array(new object[]{achievementId}), ((System.Action<object>) (new CommandAPI_CollectAchievementReward_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Takes an int reward id and delivers OpenChestResult[], the same callback type as
        /// ReceiveDailyGift.
        /// </summary>
        public virtual void ClaimDailyReward(int rewardId, System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback = null)
        {
            this.executor(@"claimDailyReward", new Array(new object[]{rewardId}), ((System.Action<object>) (new CommandAPI_ClaimDailyReward_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void DeleteInboxMessage(string id, System.Action _callback = null)
        {
            this.executor(@"deleteInboxMessage", new Array(new object[]{id}), ((System.Action<object>) (new CommandAPI_DeleteInboxMessage_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The callback element type is OpenChestResultInfo, not OpenChestResult, so handlers
        /// written for the chest commands do not fit this one.
        /// </summary>
        public virtual void ClaimInboxMessageRewards(string id, System.Action<global::lanvetor.rambo.gameData.OpenChestResultInfo[]> _callback = null)
        {
            this.executor(@"claimInboxMessageRewards", new Array(new object[]{id}), ((System.Action<object>) (new CommandAPI_ClaimInboxMessageRewards_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ClearCurrentAdviceId(System.Action _callback = null)
        {
            this.executor(@"clearCurrentAdviceId", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ClearCurrentAdviceId_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends the advice id together with a free-form data string, id first.
        /// </summary>
        public virtual void SetCurrentAdviceId(int adviceId, string data, System.Action _callback = null)
        {
            this.executor(@"setCurrentAdviceId", new Array(new object[]{adviceId, data}), ((System.Action<object>) (new CommandAPI_SetCurrentAdviceId_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void StartChainEvent(string eventId, System.Action _callback = null)
        {
            this.executor(@"startChainEvent", new Array(new object[]{eventId}), ((System.Action<object>) (new CommandAPI_StartChainEvent_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Identifies the cell by the event id and cell id together, in that order.
        /// </summary>
        public virtual void ResetNightmareCellUpgradeFlag(string eventId, string cellId, System.Action _callback = null)
        {
            this.executor(@"resetNightmareCellUpgradeFlag", new Array(new object[]{eventId, cellId}), ((System.Action<object>) (new CommandAPI_ResetNightmareCellUpgradeFlag_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// No arguments are sent; the callback receives a single int.
        /// </summary>
        public virtual void PurchaseResourceSale(System.Action<int> _callback = null)
        {
            this.executor(@"purchaseResourceSale", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_PurchaseResourceSale_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void FinishSale(string saleId, System.Action _callback = null)
        {
            this.executor(@"finishSale", new Array(new object[]{saleId}), ((System.Action<object>) (new CommandAPI_FinishSale_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends a single bool, the applyReward flag.
        /// </summary>
        public virtual void ApplyFacebookReward(bool applyReward, System.Action _callback = null)
        {
            this.executor(@"applyFacebookReward", new Array(new object[]{applyReward}), ((System.Action<object>) (new CommandAPI_ApplyFacebookReward_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends two strings in order: the ad content option, then the map id used for the
        /// speed-up.
        /// </summary>
        public virtual void StartWatchVideoAd(string adContentOption, string lastRewardedVideoMapIdForSpeedUp, System.Action _callback = null)
        {
            this.executor(@"startWatchVideoAd", new Array(new object[]{adContentOption, lastRewardedVideoMapIdForSpeedUp}), ((System.Action<object>) (new CommandAPI_StartWatchVideoAd_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The callback receives a Dictionary&lt;string, int&gt;, built from the raw result inside
        /// the wrapper.
        /// </summary>
        public virtual void RecieveVideoAdRewardSurprise(System.Action<global::System.Collections.Generic.Dictionary<string, int>> _callback = null)
        {
            this.executor(@"recieveVideoAdRewardSurprise", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_RecieveVideoAdRewardSurprise_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateDailyRewardsChain(System.Action _callback = null)
        {
            this.executor(@"updateDailyRewardsChain", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UpdateDailyRewardsChain_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void TickTournamentEnd(System.Action _callback = null)
        {
            this.executor(@"tickTournamentEnd", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_TickTournamentEnd_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The result type comes from the defData namespace, unlike the gameData result types used
        /// by the other reward commands.
        /// </summary>
        public virtual void ReceiveTournamentReward(System.Action<global::lanvetor.rambo.defData.TournamentPromoteReward> _callback = null)
        {
            this.executor(@"receiveTournamentReward", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ReceiveTournamentReward_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void PreprocessPrizePack(System.Action _callback = null)
        {
            this.executor(@"preprocessPrizePack", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_PreprocessPrizePack_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateContracts(System.Action _callback = null)
        {
            this.executor(@"updateContracts", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_UpdateContracts_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends three values: the slot id, then the needAvailableToAddCheck and speedUp flags, in
        /// that order.
        /// </summary>
        public virtual void UpdateContract(int contractSlotId, bool needAvailableToAddCheck, bool speedUp, System.Action _callback = null)
        {
            this.executor(@"updateContract", new Array(new object[]{contractSlotId, needAvailableToAddCheck, speedUp}), ((System.Action<object>) (new CommandAPI_UpdateContract_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// StartContract and FinishContract both key on the int slot id, with a bool second:
        /// spendReal for start, speedUp for finish.
        /// </summary>
        public virtual void StartContract(int contractSlotId, bool spendReal, System.Action _callback = null)
        {
            this.executor(@"startContract", new Array(new object[]{contractSlotId, spendReal}), ((System.Action<object>) (new CommandAPI_StartContract_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void FinishContract(int contractSlotId, bool speedUp, System.Action _callback = null)
        {
            this.executor(@"finishContract", new Array(new object[]{contractSlotId, speedUp}), ((System.Action<object>) (new CommandAPI_FinishContract_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ResetCompletedContractsCount(System.Action _callback = null)
        {
            this.executor(@"resetCompletedContractsCount", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ResetCompletedContractsCount_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The CollectContractRewardResult reaches the caller only through the typed callback.
        /// </summary>
        public virtual void CollectContractReward(int contractSlotId, System.Action<global::lanvetor.rambo.gameData.CollectContractRewardResult> _callback = null)
        {
            this.executor(@"collectContractReward", new Array(new object[]{contractSlotId}), ((System.Action<object>) (new CommandAPI_CollectContractReward_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CollectAirportOverheadResources(System.Action _callback = null)
        {
            this.executor(@"collectAirportOverheadResources", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_CollectAirportOverheadResources_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ReplaceContract(int contractSlotId, System.Action _callback = null)
        {
            this.executor(@"replaceContract", new Array(new object[]{contractSlotId}), ((System.Action<object>) (new CommandAPI_ReplaceContract_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// force is required and sent as the only argument.
        /// </summary>
        public virtual void RefreshBlackMarket(bool force, System.Action _callback = null)
        {
            this.executor(@"refreshBlackMarket", new Array(new object[]{force}), ((System.Action<object>) (new CommandAPI_RefreshBlackMarket_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Unlike the chest commands that return arrays, this callback receives a single
        /// OpenChestResult. The arguments are id, count, spendReal.
        /// </summary>
        public virtual void BuyBlackMarketItem(string id, int count, bool spendReal, System.Action<global::lanvetor.rambo.gameData.OpenChestResult> _callback = null)
        {
            this.executor(@"buyBlackMarketItem", new Array(new object[]{id, count, spendReal}), ((System.Action<object>) (new CommandAPI_BuyBlackMarketItem_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void GiveResourcesForCraftTutorial(System.Action _callback = null)
        {
            this.executor(@"giveResourcesForCraftTutorial", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_GiveResourcesForCraftTutorial_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void CheckStateForClanWarTutorial(System.Action _callback = null)
        {
            this.executor(@"checkStateForClanWarTutorial", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_CheckStateForClanWarTutorial_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void TryResetClanDonateResourcesLimit(System.Action _callback = null)
        {
            this.executor(@"tryResetClanDonateResourcesLimit", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_TryResetClanDonateResourcesLimit_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ResetClanDonateResourcesLimitForReal(System.Action _callback = null)
        {
            this.executor(@"resetClanDonateResourcesLimitForReal", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ResetClanDonateResourcesLimitForReal_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Uses the same two-level conversion as HireTroop, but the converted object is sent last,
        /// as [attackId, spendReal, buffer1].
        /// </summary>
        public virtual void SetClanWarTroop(int attackId, bool spendReal, global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            // A null buffer throws at this GetEnumerator call.
            global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>>.Enumerator teamIterator = buffer.GetEnumerator();
            object buffer1 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            while (teamIterator.MoveNext())
            {
                string teamType = teamIterator.Current.Key;
                global::System.Collections.Generic.Dictionary<string, string>.Enumerator slotIterator = teamIterator.Current.Value.GetEnumerator();
                object buffer2 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                while (slotIterator.MoveNext())
                {
                    // Slot key to value, copied field by field into the team object.
                    global::haxe.root.Reflect.setField(buffer2, slotIterator.Current.Key, slotIterator.Current.Value);
                }
                
                
                global::haxe.root.Reflect.setField(buffer1, teamType, buffer2);
            }
            
            
            // Sent after every team has been converted; nothing reaches executor if any inner
            // dictionary was null.
            executor(@"setClanWarTroop", new Array(new object[]{attackId, spendReal, buffer1}), ((System.Action<object>) (new CommandAPI_SetClanWarTroop_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SkipClanChatTutorial(System.Action _callback = null)
        {
            this.executor(@"skipClanChatTutorial", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_SkipClanChatTutorial_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SwitchClanInvitationsEnableState(System.Action _callback = null)
        {
            this.executor(@"switchClanInvitationsEnableState", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_SwitchClanInvitationsEnableState_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The heroes are converted to an Array and sent second, after the definition id.
        /// </summary>
        public virtual void BornRareHero(string defId, int[] heroes, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            Array heroesArg = new Array(new object[heroes.Length]);
            for (int i = 0; i < heroes.Length; i++)
            {
                heroesArg.__set(i, heroes[i]);
            }
            
            
            executor(@"bornRareHero", new Array(new object[]{defId, heroesArg}), ((System.Action<object>) (new CommandAPI_BornRareHero_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void StartLockHeroTutorial(System.Action _callback = null)
        {
            this.executor(@"startLockHeroTutorial", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_StartLockHeroTutorial_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The callback receives a bool through the value-carrying wrapper.
        /// </summary>
        public virtual void ApplyDeepLinkCampaign(string campaignId, System.Action<bool> _callback = null)
        {
            this.executor(@"applyDeepLinkCampaign", new Array(new object[]{campaignId}), ((System.Action<object>) (new CommandAPI_ApplyDeepLinkCampaign_88__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends the slot type and receives a string back through the typed callback.
        /// </summary>
        public virtual void AddAbilitiesCardsForTutorial(string slotType, System.Action<string> _callback = null)
        {
            this.executor(@"addAbilitiesCardsForTutorial", new Array(new object[]{slotType}), ((System.Action<object>) (new CommandAPI_AddAbilitiesCardsForTutorial_88__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Converts two parallel C# arrays into two separate Arrays that are sent side by side
        /// after the hero id.
        /// </summary>
        public virtual void SetHeroAbilitiesInSlots(int heroId, string[] abilities, int[] levels, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            // A null abilities array throws here, before the levels are read.
            Array abilitiesArray = new Array(new object[abilities.Length]);
            for (int i = 0; i < abilities.Length; i++)
            {
                abilitiesArray.__set(i, abilities[i]);
            }
            
            
            // The same Array reference, held as object for the argument list.
            object abilitiesArg = abilitiesArray;
            // Converted independently of abilities. The two lengths are not compared here, so
            // keeping them aligned is up to the caller.
            Array levelsArg = new Array(new object[levels.Length]);
            for (int i = 0; i < levels.Length; i++)
            {
                levelsArg.__set(i, levels[i]);
            }
            
            
            // SetHeroAbilitiesInSlots(3, ["x", "y"], [1, 2]) sends [3, ["x", "y"], [1, 2]].
            executor(@"setHeroAbilitiesInSlots", new Array(new object[]{heroId, abilitiesArg, levelsArg}), ((System.Action<object>) (new CommandAPI_SetHeroAbilitiesInSlots_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends four values in order: hero id, slot index, item id, level.
        /// </summary>
        public virtual void LevelUpAbilityFromHeroSlot(int heroId, int slotIndx, string itemsId, int level, System.Action _callback = null)
        {
            this.executor(@"levelUpAbilityFromHeroSlot", new Array(new object[]{heroId, slotIndx, itemsId, level}), ((System.Action<object>) (new CommandAPI_LevelUpAbilityFromHeroSlot_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SacrificeCardsToLevelUpAbilities(string itemsId, int level, System.Action _callback = null)
        {
            this.executor(@"sacrificeCardsToLevelUpAbilities", new Array(new object[]{itemsId, level}), ((System.Action<object>) (new CommandAPI_SacrificeCardsToLevelUpAbilities_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ClearLastVideoOfferData(System.Action _callback = null)
        {
            this.executor(@"clearLastVideoOfferData", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_ClearLastVideoOfferData_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Only a count is sent; no card id accompanies it.
        /// </summary>
        public virtual void SellExpertiseCard(int count, System.Action _callback = null)
        {
            this.executor(@"sellExpertiseCard", new Array(new object[]{count}), ((System.Action<object>) (new CommandAPI_SellExpertiseCard_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The card is identified by id and level together, and the count comes last.
        /// </summary>
        public virtual void SellHeroAbilityCard(string id, int level, int count, System.Action _callback = null)
        {
            this.executor(@"sellHeroAbilityCard", new Array(new object[]{id, level, count}), ((System.Action<object>) (new CommandAPI_SellHeroAbilityCard_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Takes a definition id and delivers OpenChestResult[] through the typed callback.
        /// </summary>
        public virtual void RecieveGift(string defId, System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _callback = null)
        {
            this.executor(@"recieveGift", new Array(new object[]{defId}), ((System.Action<object>) (new CommandAPI_RecieveGift_88__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SetInformersEventFirstShown(System.Action _callback = null)
        {
            this.executor(@"setInformersEventFirstShown", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_SetInformersEventFirstShown_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SetInformersBaseFirstShown(System.Action _callback = null)
        {
            this.executor(@"setInformersBaseFirstShown", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_SetInformersBaseFirstShown_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Takes no arguments, so it carries no confirmation flag.
        /// </summary>
        public virtual void WipeProgressOnInformersBase(System.Action _callback = null)
        {
            this.executor(@"wipeProgressOnInformersBase", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_WipeProgressOnInformersBase_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateCompetition(string competitionId, System.Action _callback = null)
        {
            this.executor(@"updateCompetition", new Array(new object[]{competitionId}), ((System.Action<object>) (new CommandAPI_UpdateCompetition_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void ClearCompetitionNotification(string competitionId, System.Action _callback = null)
        {
            this.executor(@"clearCompetitionNotification", new Array(new object[]{competitionId}), ((System.Action<object>) (new CommandAPI_ClearCompetitionNotification_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends the competition id followed by x and y coordinates.
        /// </summary>
        public virtual void CollectCompetitionStatue(string competitionId, int x, int y, System.Action _callback = null)
        {
            this.executor(@"collectCompetitionStatue", new Array(new object[]{competitionId, x, y}), ((System.Action<object>) (new CommandAPI_CollectCompetitionStatue_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void UpdateActivity(string activityId, System.Action _callback = null)
        {
            this.executor(@"updateActivity", new Array(new object[]{activityId}), ((System.Action<object>) (new CommandAPI_UpdateActivity_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The duel commands below all key on the gameId string, sent first.
        /// </summary>
        public virtual void UpdateDuelClub(string gameId, System.Action _callback = null)
        {
            this.executor(@"updateDuelClub", new Array(new object[]{gameId}), ((System.Action<object>) (new CommandAPI_UpdateDuelClub_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The energy amount is an int, sent after the game id.
        /// </summary>
        public virtual void BuyDuelEnergy(string gameId, int amount, System.Action _callback = null)
        {
            this.executor(@"buyDuelEnergy", new Array(new object[]{gameId, amount}), ((System.Action<object>) (new CommandAPI_BuyDuelEnergy_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// RemoveActivatedDuelModifier and RemoveCurrentDuelModifier send identical arguments, game
        /// id then slot id; the command name alone distinguishes them.
        /// </summary>
        public virtual void RemoveActivatedDuelModifier(string gameId, int slotId, System.Action _callback = null)
        {
            this.executor(@"removeActivatedDuelModifier", new Array(new object[]{gameId, slotId}), ((System.Action<object>) (new CommandAPI_RemoveActivatedDuelModifier_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void RemoveCurrentDuelModifier(string gameId, int slotId, System.Action _callback = null)
        {
            this.executor(@"removeCurrentDuelModifier", new Array(new object[]{gameId, slotId}), ((System.Action<object>) (new CommandAPI_RemoveCurrentDuelModifier_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void SelectOwnDuelBase(string gameId, int index, System.Action _callback = null)
        {
            this.executor(@"selectOwnDuelBase", new Array(new object[]{gameId, index}), ((System.Action<object>) (new CommandAPI_SelectOwnDuelBase_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Saves a team-to-slot layout under slotId, converting the dictionary the same way
        /// HireTroop does; a null template throws before sending.
        /// </summary>
        public virtual void SaveTroopTemplate(string slotId, global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> template, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>>.Enumerator teamIterator = template.GetEnumerator();
            // The outer object starts without fields and gains one per team key.
            object template1 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            while (teamIterator.MoveNext())
            {
                string teamType = teamIterator.Current.Key;
                global::System.Collections.Generic.Dictionary<string, string>.Enumerator slotIterator = teamIterator.Current.Value.GetEnumerator();
                object buffer2 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                while (slotIterator.MoveNext())
                {
                    global::haxe.root.Reflect.setField(buffer2, slotIterator.Current.Key, slotIterator.Current.Value);
                }
                
                
                global::haxe.root.Reflect.setField(template1, teamType, buffer2);
            }
            
            
            // The argument order is slot id, then the converted template.
            executor(@"saveTroopTemplate", new Array(new object[]{slotId, template1}), ((System.Action<object>) (new CommandAPI_SaveTroopTemplate_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends the converted troop layout first, followed by both required flags. For example,
        /// {"ground": {"0": "unitA"}} with true and false sends [{ground: {0: "unitA"}}, true,
        /// false].
        /// </summary>
        public virtual void HireTroop(global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>> buffer, bool spendReal, bool instant, System.Action _callback = null)
        {
            System.Action<string, Array, System.Action<object>> executor = this.executor;
            global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.Dictionary<string, string>>.Enumerator teamIterator = buffer.GetEnumerator();
            object buffer1 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            while (teamIterator.MoveNext())
            {
                string teamType = teamIterator.Current.Key;
                global::System.Collections.Generic.Dictionary<string, string>.Enumerator slotIterator = teamIterator.Current.Value.GetEnumerator();
                object buffer2 = new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                while (slotIterator.MoveNext())
                {
                    global::haxe.root.Reflect.setField(buffer2, slotIterator.Current.Key, slotIterator.Current.Value);
                }
                
                
                global::haxe.root.Reflect.setField(buffer1, teamType, buffer2);
            }
            
            
            // All teams are converted before the single executor call.
            executor(@"hireTroop", new Array(new object[]{buffer1, spendReal, instant}), ((System.Action<object>) (new CommandAPI_HireTroop_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The command string is capitalized and sent as written, with the report id as the only
        /// argument.
        /// </summary>
        public virtual void ApplyInsurance(int reportId, System.Action _callback = null)
        {
            this.executor(@"ApplyInsurance", new Array(new object[]{reportId}), ((System.Action<object>) (new CommandAPI_ApplyInsurance_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// The command string is capitalized and takes no arguments.
        /// </summary>
        public virtual void NotifySubscriptionOnUpdate(System.Action _callback = null)
        {
            this.executor(@"NotifySubscriptionOnUpdate", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_NotifySubscriptionOnUpdate_70__Fun(_callback).Delegate) ));
        }
        
        
        public virtual void OpenPiggyBank(System.Action _callback = null)
        {
            this.executor(@"openPiggyBank", new Array(new object[]{}), ((System.Action<object>) (new CommandAPI_OpenPiggyBank_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Sends a single bool for the recolor state.
        /// </summary>
        public virtual void SetRecolorChatMessageState(bool recolor, System.Action _callback = null)
        {
            this.executor(@"setRecolorChatMessageState", new Array(new object[]{recolor}), ((System.Action<object>) (new CommandAPI_SetRecolorChatMessageState_70__Fun(_callback).Delegate) ));
        }
        
        
        /// <summary>
        /// Shared by every command method and assigned only by the constructor shown. It is
        /// protected, so subclasses overriding the virtual commands can invoke it directly. Its
        /// parameters are the command name, the positional argument Array and the completion
        /// delegate.
        /// </summary>
        protected System.Action<string, Array, System.Action<object>> executor;
    }
}
