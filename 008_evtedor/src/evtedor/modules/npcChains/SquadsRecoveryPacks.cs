/*
 * Tracks each chain's recovery-pack counter and its daily regeneration. Every operation reads the
 * chain's consumables record through getConsumableRec and adjusts recoveryPacks, remainsToday,
 * payedToday or lastSpawnTime. It then saves the record with storeRec, which reports a change in
 * pack count as a resource statistic when given a reason. checkCharge drives time: on a new local
 * day it hands over to startDay, otherwise it grants one pack per elapsed cooldown until the
 * charge is complete. Day boundaries use the player's tzOffset from timeZoneModule's storage, or
 * zero when it is absent.
 */
using System;
using haxe.lang;

namespace evtedor.modules.npcChains
{
    public class SquadsRecoveryPacks : haxe.lang.HxObject
    {
        public SquadsRecoveryPacks(global::haxe.lang.EmptyObject empty)
        {
        }
        
        
        /// <summary>
        /// player may be null; that only turns off statistics in storeRec.
        /// </summary>
        public SquadsRecoveryPacks(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defStorage, global::evtedor.modules.TimeZoneModule timeZoneModule, global::evtedor.modules.player.CurrentLevelProvider levelProvider, global::evtedor.modules.npcChains.NpcChainQueries queries, global::evtedor.core.TransactionManager statReporter, global::evtedor.modules.PlayerModule player)
        {
            global::evtedor.modules.npcChains.SquadsRecoveryPacks.__hx_ctor_rambo_modules_npcChains_SquadsRecoveryPacks(this, storage, defStorage, timeZoneModule, levelProvider, queries, statReporter, player);
        }
        
        
        protected static void __hx_ctor_rambo_modules_npcChains_SquadsRecoveryPacks(global::evtedor.modules.npcChains.SquadsRecoveryPacks __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defStorage, global::evtedor.modules.TimeZoneModule timeZoneModule, global::evtedor.modules.player.CurrentLevelProvider levelProvider, global::evtedor.modules.npcChains.NpcChainQueries queries, global::evtedor.core.TransactionManager statReporter, global::evtedor.modules.PlayerModule player)
        {
            __hx_this.storage = storage;
            __hx_this.defStorage = defStorage;
            __hx_this.timeZoneModule = timeZoneModule;
            __hx_this.levelProvider = levelProvider;
            __hx_this.queries = queries;
            __hx_this.statReporter = statReporter;
            __hx_this.player = player;
        }
        
        
        /// <summary>
        /// Adds amount to recoveryPacks with no bounds check, so a negative amount lowers the
        /// count. storeRec reports the change under reason.
        /// </summary>
        public virtual void @add(string chainDefId, int amount, ResourceChangeReason reason)
        {
            object rec = this.getConsumableRec(chainDefId);
            global::haxe.lang.Runtime.setField_f(rec, "recoveryPacks", 955131365, ((double) ((((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true))) + amount)) ));
            this.storeRec(chainDefId, rec, reason);
        }
        
        
        /// <summary>
        /// Spends one pack and restarts regeneration on the cooldown grid anchored at local
        /// midnight. The record is stored with a TroopRestore reason carrying the current cell,
        /// score points, stage index, difficulty, quest id and group id.
        /// </summary>
        public virtual void usePack(string chainDefId, double timeNow)
        {
            object rec = this.getConsumableRec(chainDefId);
            // With fewer than one pack it throws before anything changes.
            if ((((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true))) < 1))
            {
                throw global::haxe.lang.HaxeException.wrap("Нет восстанавливалок.");
            }
            
            int packs = ((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true)) );
            global::haxe.lang.Runtime.setField_f(rec, "recoveryPacks", 955131365, ((double) ((packs - 1)) ));
            object consumablesDef = this.queries.getConsumablesDef(chainDefId);
            object self = global::haxe.lang.Runtime.getField(this.timeZoneModule.storage.data, "self", 1280347020, true);
            object tzOffsetRaw = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "tzOffset", 1357535673, true))));
            
            double tzOffset = ((tzOffsetRaw != null) ? global::haxe.lang.Runtime.toDouble(tzOffsetRaw) : ((double) (0) ));
            // Computes the local midnight of timeNow in UTC milliseconds; 8.64E+07 ms is one day.
            // It shifts by tzOffset, drops the rest of the day, shifts back and rounds with +0.5
            // and Floor. For example, with tzOffset 10,800,000 and timeNow 100,000,000:
            // 110,800,000 minus 24,400,000 is 86,400,000, and subtracting the offset gives
            // 75,600,000.
            double nextSpawnTime = global::System.Math.Floor(((((timeNow + tzOffset) - ((timeNow + tzOffset) % 8.64E+07)) - tzOffset) + 0.5));
            // Steps by cooldown to the first grid point at or after timeNow; a cooldown of zero or
            // less never advances. For example, midnight 75,600,000, cooldown 3,600,000 and
            // timeNow 100,000,000 stop at 100,800,000.
            while ((nextSpawnTime < timeNow))
            {
                nextSpawnTime += global::haxe.lang.Runtime.getField_f(consumablesDef, "cooldown", 2040679339, true);
            }
            
            // Stores the grid point one cooldown earlier, 97,200,000 in that example. checkCharge
            // then grants the next pack at 100,800,000 instead of one cooldown after the moment of
            // use.
            global::haxe.lang.Runtime.setField_f(rec, "lastSpawnTime", 717269682, (nextSpawnTime - global::haxe.lang.Runtime.getField_f(consumablesDef, "cooldown", 2040679339, true)));
            object chainEvent = this.queries.getChainEvent(chainDefId);
            object score = this.queries.getEventScore(chainDefId);
            string cell = this.queries.getCurrentCellId(chainDefId);
            int currentScore = ((int) (global::haxe.lang.Runtime.getField_f(score, "points", 1999508003, true)) );
            string currentStageIndex = global::haxe.lang.Runtime.concat(string.Empty, global::haxe.lang.Runtime.toString(((object) (this.queries.getCurrentStageIndex(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent, "eventDefId", 1400716934, true)))))));
            string diff = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent, "difficulty", 1200508475, true));
            string queId = this.queries.getNpcChainQuestId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent, "eventDefId", 1400716934, true)));
            string groupId = this.queries.getGroupIdentifier(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent, "eventDefId", 1400716934, true)));
            ResourceChangeReason reason = ResourceChangeReason.NpcChain("TroopRestore", cell, chainDefId, ((object) (currentScore)), currentStageIndex, diff, queId, groupId);
            this.storeRec(chainDefId, rec, reason);
        }
        
        
        /// <summary>
        /// Counts one paid use today; startDay resets the count to zero. The null reason means
        /// storeRec records no statistic, and the pack count is unchanged anyway.
        /// </summary>
        public virtual void useReal(string chainDefId)
        {
            object rec = this.getConsumableRec(chainDefId);
            int payedToday = ((int) (global::haxe.lang.Runtime.getField_f(rec, "payedToday", 568375930, true)) );
            global::haxe.lang.Runtime.setField_f(rec, "payedToday", 568375930, ((double) ((payedToday + 1)) ));
            this.storeRec(chainDefId, rec, null);
        }
        
        
        /// <summary>
        /// Brings the record up to timeNow. A new day resets it via startDay, a complete charge
        /// leaves it alone, and otherwise one pack is granted per full cooldown elapsed since
        /// lastSpawnTime.
        /// </summary>
        public virtual void checkCharge(string chainDefId, double timeNow)
        {
            // Chains without a definition under npcChains.events are ignored.
            if (((this.defStorage._get(new global::haxe.root.Array(new object[]{"npcChains", "events", chainDefId})) == null)))
            {
                return ;
            }
            
            object consumableDef = this.queries.getConsumablesDef(chainDefId);
            object rec = this.getConsumableRec(chainDefId);
            // A new local day replaces regeneration entirely. startDay loads its own record, and
            // this rec is discarded.
            bool byNewDay = this.isNewDay(global::haxe.lang.Runtime.getField_f(rec, "lastSpawnTime", 717269682, true), timeNow);
            if (byNewDay)
            {
                this.startDay(chainDefId, timeNow);
                return ;
            }
            
            // Nothing is written when the charge is already complete.
            bool isCharged = this.queries.chargeCompleded(rec, consumableDef);
            if (isCharged)
            {
                return ;
            }
            
            object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object chainsRaw = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "npcChains", 714946835, true))));
            // A missing self.npcChains throws; a chain that is absent from it returns quietly
            // below.
            if (chainsRaw == null)
            {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/SquadsRecoveryPacks.hx:62: characters 72-106)");
            }
            
            object chains = chainsRaw;
            if (!global::haxe.root.Reflect.hasField(chains, chainDefId))
            {
                return ;
            }
            
            // Regeneration counts from lastSpawnTime, which startDay and usePack both place on the
            // midnight-anchored cooldown grid.
            double nextSpawnTime = global::haxe.lang.Runtime.getField_f(rec, "lastSpawnTime", 717269682, true) + global::haxe.lang.Runtime.getField_f(consumableDef, "cooldown", 2040679339, true);
            object chain = global::haxe.root.Reflect.@field(chains, chainDefId);
            object score = this.queries.getEventScore(chainDefId);
            // Score, stage, quest and group are read once because the loop does not change them.
            string currentStage = global::haxe.lang.Runtime.concat(string.Empty, global::haxe.lang.Runtime.toString(((object) (this.queries.getCurrentStageIndex(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chain, "eventDefId", 1400716934, true)))))));
            string queId = this.queries.getNpcChainQuestId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chain, "eventDefId", 1400716934, true)));
            string groupId = this.queries.getGroupIdentifier(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chain, "eventDefId", 1400716934, true)));
            // The comparison is strict, so a pack due exactly at timeNow waits for a later call.
            // For example, lastSpawnTime 75,600,000, cooldown 3,600,000 and timeNow 84,000,000
            // grant two packs. That leaves lastSpawnTime at 82,800,000 and remainsToday lowered by
            // 2, unless the charge completes first.
            while ((nextSpawnTime < timeNow))
            {
                // Checked before each grant. Once chargeCompleded reports true on the updated
                // record, the loop stores and stops without granting more.
                if (this.queries.chargeCompleded(rec, consumableDef))
                {
                    string diff = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chain, "difficulty", 1200508475, true));
                    int points = ((int) (global::haxe.lang.Runtime.getField_f(score, "points", 1999508003, true)) );
                    ResourceChangeReason reason = ResourceChangeReason.NpcChain("TimeRestore", default(string), chainDefId, ((object) (points)), currentStage, diff, queId, groupId);
                    this.storeRec(chainDefId, rec, reason);
                    return ;
                }
                
                // lastSpawnTime advances only by whole cooldowns, so leftover time before timeNow
                // carries over to the next call.
                global::haxe.lang.Runtime.setField_f(rec, "lastSpawnTime", 717269682, nextSpawnTime);
                nextSpawnTime += global::haxe.lang.Runtime.getField_f(consumableDef, "cooldown", 2040679339, true);
                int remainsToday = ((int) (global::haxe.lang.Runtime.getField_f(rec, "remainsToday", 1651828922, true)) );
                global::haxe.lang.Runtime.setField_f(rec, "remainsToday", 1651828922, ((double) ((remainsToday - 1)) ));
                int recoveryPacks = ((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true)) );
                global::haxe.lang.Runtime.setField_f(rec, "recoveryPacks", 955131365, ((double) ((recoveryPacks + 1)) ));
            }
            
            // Reached when time runs out before the charge completes. The record is stored even if
            // the loop ran zero times; storeRec then sees no pack change and reports nothing.
            string diff1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chain, "difficulty", 1200508475, true));
            int points1 = ((int) (global::haxe.lang.Runtime.getField_f(score, "points", 1999508003, true)) );
            ResourceChangeReason reason1 = ResourceChangeReason.NpcChain("TimeRestore", default(string), chainDefId, ((object) (points1)), currentStage, diff1, queId, groupId);
            this.storeRec(chainDefId, rec, reason1);
        }
        
        
        /// <summary>
        /// Returns true when the local midnight of time2 is strictly after time1. startDay sets
        /// lastSpawnTime to exactly that midnight, so the rest of that day reads as false. For
        /// example, with tzOffset 10,800,000, time1 70,000,000 and time2 100,000,000 give midnight
        /// 75,600,000, which is later, so the result is true.
        /// </summary>
        public virtual bool isNewDay(double time1, double time2)
        {
            object self = global::haxe.lang.Runtime.getField(this.timeZoneModule.storage.data, "self", 1280347020, true);
            object tzOffsetRaw = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "tzOffset", 1357535673, true))));
            
            double tzOffsetLocal = ((tzOffsetRaw != null) ? global::haxe.lang.Runtime.toDouble(tzOffsetRaw) : ((double) (0) ));
            double localTimeDay1 = global::System.Math.Floor(((((time2 + tzOffsetLocal) - ((time2 + tzOffsetLocal) % 8.64E+07)) - tzOffsetLocal) + 0.5));
            return (localTimeDay1 > time1);
        }
        
        
        /// <summary>
        /// Resets the daily counters. lastSpawnTime becomes the local midnight of timeNow, and
        /// recoveryPacks is raised to packsAtStart but never lowered: 1 becomes 3 with packsAtStart
        /// 3, while 5 stays 5. remainsToday is set to dayLimit and payedToday to 0.
        /// </summary>
        public virtual void startDay(string chainDefId, double timeNow)
        {
            object consumablesDef = this.queries.getConsumablesDef(chainDefId);
            object rec = this.getConsumableRec(chainDefId);
            object self = global::haxe.lang.Runtime.getField(this.timeZoneModule.storage.data, "self", 1280347020, true);
            object tzOffsetRaw = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "tzOffset", 1357535673, true))));
            
            double tzOffset = ((tzOffsetRaw != null) ? global::haxe.lang.Runtime.toDouble(tzOffsetRaw) : ((double) (0) ));
            global::haxe.lang.Runtime.setField_f(rec, "lastSpawnTime", 717269682, global::System.Math.Floor(((((timeNow + tzOffset) - ((timeNow + tzOffset) % 8.64E+07)) - tzOffset) + 0.5)));
            int currentPacks = ((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true)) );
            int packsAtStart = ((int) (global::haxe.lang.Runtime.getField_f(consumablesDef, "packsAtStart", 1492451861, true)) );
            global::haxe.lang.Runtime.setField_f(rec, "recoveryPacks", 955131365, ((double) (((currentPacks > packsAtStart) ? currentPacks : packsAtStart)) ));
            global::haxe.lang.Runtime.setField_f(rec, "remainsToday", 1651828922, ((double) (((int) (global::haxe.lang.Runtime.getField_f(consumablesDef, "dayLimit", 45337407, true)))) ));
            global::haxe.lang.Runtime.setField_f(rec, "payedToday", 568375930, ((double) (0) ));
            object chainEvent1 = this.queries.getChainEvent(chainDefId);
            int points = ((int) (global::haxe.lang.Runtime.getField_f(this.queries.getEventScore(chainDefId), "points", 1999508003, true)) );
            string stageIndex = global::haxe.lang.Runtime.concat(string.Empty, global::haxe.lang.Runtime.toString(((object) (this.queries.getCurrentStageIndex(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent1, "eventDefId", 1400716934, true)))))));
            string diff = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent1, "difficulty", 1200508475, true));
            string queId = this.queries.getNpcChainQuestId(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent1, "eventDefId", 1400716934, true)));
            string groupId = this.queries.getGroupIdentifier(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chainEvent1, "eventDefId", 1400716934, true)));
            // TimeRestore reasons carry no cell. storeRec reports only if raising the count to
            // packsAtStart changed it.
            ResourceChangeReason reason = ResourceChangeReason.NpcChain("TimeRestore", default(string), chainDefId, ((object) (points)), stageIndex, diff, queId, groupId);
            this.storeRec(chainDefId, rec, reason);
        }
        
        
        /// <summary>
        /// Compares rec's pack count with the stored record before overwriting it; the delta is
        /// nonzero only when rec is a distinct object from the stored one. If the counts differ and
        /// both reason and player are present, it logs a squadsRecovery consumable gain or spend of
        /// the absolute difference. For example, stored 2 to 5 receives 3, and stored 5 to 4 spends
        /// 1.
        /// </summary>
        public virtual void storeRec(string chainDefId, object rec, ResourceChangeReason reason)
        {
            object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object chains = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "npcChains", 714946835, true))));
            object chain = ((chains == null) ? ((object) (null)) : ((object) (global::haxe.root.Reflect.@field(chains, chainDefId))));
            object stored = ((chain == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(chain, "consumables", 1021241968, true))));
            // When no consumables record is stored yet, no statistic is made, but the write below
            // still happens.
            if (((stored != null)))
            {
                bool diff = (((int) (global::haxe.lang.Runtime.getField_f(stored, "recoveryPacks", 955131365, true))) != ((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true))));
                if (diff)
                {
                    if (((reason != null) && (this.player != null)))
                    {
                        object stat = this.player.createResourceChangeStat(reason, this.levelProvider);
                        int consumableDeltaCount = ((int) (global::System.Math.Abs(((double) ((((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true))) - ((int) (global::haxe.lang.Runtime.getField_f(stored, "recoveryPacks", 955131365, true)))))))) );
                        if ((((int) (global::haxe.lang.Runtime.getField_f(rec, "recoveryPacks", 955131365, true))) > ((int) (global::haxe.lang.Runtime.getField_f(stored, "recoveryPacks", 955131365, true)))))
                        {
                            string consumableId = "squadsRecovery";
                            global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.receiveItem(stat, consumableId, "consumable", consumableDeltaCount);
                        }
                        else
                        {
                            string consumableId1 = "squadsRecovery";
                            global::evtedor.modules.stats._ResourceChangeStat.ResourceChangeStat_Impl_.spendItem(stat, consumableId1, "consumable", consumableDeltaCount);
                        }
                        
                    }
                    
                }
                
            }
            
            // Must come after the comparison, since afterwards the stored and new counts would
            // match.
            this.storage._set(new global::haxe.root.Array(new object[]{"self", "npcChains", chainDefId, "consumables"}), rec);
        }
        
        
        /// <summary>
        /// Every method starts from this result and saves it back through storeRec. The record from
        /// queries passes through CopyObject.copyObjectDynamic first.
        /// </summary>
        public virtual object getConsumableRec(string chainDefId)
        {
            return ((object) (global::evtedor.core.CopyObject.copyObjectDynamic(this.queries.getConsumableRec(chainDefId))) );
        }
        
        /// <summary>
        /// Routes dynamic writes by field-name hash to the seven dependency fields; other hashes go
        /// to the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
        {
            switch (hash)
            {
                case 380091925:
                {
                    this.statReporter = ((global::evtedor.core.TransactionManager) (@value) );
                    return @value;
                }
                
                
                case 366842214:
                {
                    this.queries = ((global::evtedor.modules.npcChains.NpcChainQueries) (@value) );
                    return @value;
                }
                
                
                case 476440277:
                {
                    this.levelProvider = ((global::evtedor.modules.player.CurrentLevelProvider) (@value) );
                    return @value;
                }
                
                
                case 715552357:
                {
                    this.timeZoneModule = ((global::evtedor.modules.TimeZoneModule) (@value) );
                    return @value;
                }
                
                
                case 934865761:
                {
                    this.player = ((global::evtedor.modules.PlayerModule) (@value) );
                    return @value;
                }
                
                
                case 845725686:
                {
                    this.defStorage = ((global::evtedor.core.DefStorage) (@value) );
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
        
        
        /// <summary>
        /// Method names resolve to closures bound to this instance, and field names to their
        /// values; unknown hashes go to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 4846113:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "add", 4846113)) );
                }
                
                
                case 428305756:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "checkCharge", 428305756)) );
                }
                
                
                case 1116726042:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "startDay", 1116726042)) );
                }
                
                
                case 1241527654:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "isNewDay", 1241527654)) );
                }
                
                
                case 1279942135:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "getConsumableRec", 1279942135)) );
                }
                
                
                case 1370447855:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "storeRec", 1370447855)) );
                }
                
                
                case 1492999872:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "usePack", 1492999872)) );
                }
                
                
                case 1515377477:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "useReal", 1515377477)) );
                }
                
                
                case 366842214:
                {
                    return ((object) (this.queries) );
                }
                
                
                case 380091925:
                {
                    return ((object) (this.statReporter) );
                }
                
                
                case 476440277:
                {
                    return ((object) (this.levelProvider) );
                }
                
                
                case 715552357:
                {
                    return ((object) (this.timeZoneModule) );
                }
                
                
                case 845725686:
                {
                    return ((object) (this.defStorage) );
                }
                
                
                case 934865761:
                {
                    return ((object) (this.player) );
                }
                
                
                case 1151917883:
                {
                    return ((object) (this.storage) );
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Converts dynamic arguments to each method's types; void methods break out and yield
        /// null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs)
        {
            switch (hash)
            {
                case 4846113:
                {
                    this.@add(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((ResourceChangeReason) (dynargs[2]) ));
                    break;
                }
                
                
                case 428305756:
                {
                    this.checkCharge(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
                    break;
                }
                
                
                case 1116726042:
                {
                    this.startDay(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
                    break;
                }
                
                
                case 1241527654:
                {
                    return ((object) (this.isNewDay(global::haxe.lang.Runtime.toDouble(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]))) );
                }
                
                
                case 1279942135:
                {
                    return ((object) (this.getConsumableRec(global::haxe.lang.Runtime.toString(dynargs[0]))) );
                }
                
                
                case 1370447855:
                {
                    this.storeRec(global::haxe.lang.Runtime.toString(dynargs[0]), ((object) (dynargs[1])), ((ResourceChangeReason) (dynargs[2]) ));
                    break;
                }
                
                
                case 1492999872:
                {
                    this.usePack(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
                    break;
                }
                
                
                case 1515377477:
                {
                    this.useReal(global::haxe.lang.Runtime.toString(dynargs[0]));
                    break;
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            return ((object) (null) );
        }
        
        
        /// <summary>
        /// Lists this class's field names for reflection, then those of the base class.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("player");
            baseArr.push("statReporter");
            baseArr.push("queries");
            baseArr.push("levelProvider");
            baseArr.push("timeZoneModule");
            baseArr.push("defStorage");
            baseArr.push("storage");
            base.__hx_getFields(baseArr);
        }
        
        
        /// <summary>
        /// Optional; when it is null, storeRec writes without reporting.
        /// </summary>
        public global::evtedor.modules.PlayerModule player;
        
        public global::evtedor.core.TransactionManager statReporter;
        
        /// <summary>
        /// Supplies chain events, scores, stage indexes, consumable definitions and the consumables
        /// record, and decides whether a charge is complete.
        /// </summary>
        public global::evtedor.modules.npcChains.NpcChainQueries queries;
        
        /// <summary>
        /// Passed through to createResourceChangeStat in storeRec.
        /// </summary>
        public global::evtedor.modules.player.CurrentLevelProvider levelProvider;
        
        /// <summary>
        /// Used only for the tzOffset held in its storage data.
        /// </summary>
        public global::evtedor.modules.TimeZoneModule timeZoneModule;
        
        public global::evtedor.core.DefStorage defStorage;
        
        public global::evtedor.core.DataStorage storage;
    }
}
