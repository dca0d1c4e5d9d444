/*
 * Spawns an NPC chain event into the player's data tree and keeps its squads aligned with the
 * player's training grounds. spawnEvent first rejects an event already present and picks the first
 * npcChain cell from the definitions. It then builds the event record and writes an open-cell
 * entry, the event, the player's level at spawn and a zeroed score record before filling in
 * squads. storage holds the player data and is written by path arrays through _set, while
 * defStorage supplies definitions through _get. The duplicate, cell, definition and openCells
 * checks all run before the first write, but updateSquads can still throw after the writes.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.modules.npcChains
{
    public class NpcEventCreator : haxe.lang.HxObject
    {
        /// <summary>
        /// Leaves storage, defStorage and random null; only the other constructor assigns them.
        /// </summary>
        public NpcEventCreator(global::haxe.lang.EmptyObject empty)
        {
        }
        
        
        public NpcEventCreator(global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defStorage, global::evtedor.core.RandomProvider random)
        {
            global::evtedor.modules.npcChains.NpcEventCreator.__hx_ctor_rambo_modules_npcChains_NpcEventCreator(this, storage, defStorage, random);
        }
        
        
        protected static void __hx_ctor_rambo_modules_npcChains_NpcEventCreator(global::evtedor.modules.npcChains.NpcEventCreator __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.DefStorage defStorage, global::evtedor.core.RandomProvider random)
        {
            __hx_this.storage = storage;
            __hx_this.defStorage = defStorage;
            __hx_this.random = random;
        }
        
        
        /// <summary>
        /// Returns the record built by createEvent. chainEventId is both the key under
        /// self.npcChains and the definition id looked up in npcChains.events, so
        /// ensureNotSpawnedYet can match it either way. maxLevel may be null, in which case the
        /// event gets no maxPlayerLevel.
        /// </summary>
        public virtual object spawnEvent(string chainEventId, int minLevel, object maxLevel, double endTime, double spoilTime, int userLevel)
        {
            // Runs before any lookup or write, so a duplicate spawn throws with storage unchanged.
            this.ensureNotSpawnedYet(chainEventId);
            
            // Logs a trace with call-site information; it does not affect the result.
            global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "spawn event", ((double) (0) ), ((object) (new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"spawnEvent", "rambo.modules.npcChains.NpcEventCreator", "NpcEventCreator.hx"}, new int[]{1981972957}, new double[]{((double) (19) )})) ));
            // The cell choice is deterministic: it is the first npcChain cell in key order, so
            // every spawn targets the same cell while the definitions stay the same.
            string chainCell = this.getChainCell();
            object theEvent = this.createEvent(chainEventId, minLevel, maxLevel, endTime, spoilTime);
            object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object globalMap = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "globalMap", 1487753465, true))));
            
            // A missing self, globalMap or openCells all collapse to null and throw here, still
            // before anything is written.
            if (((globalMap == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(globalMap, "openCells", 921025639, true)))) == null)
            {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcEventCreator.hx:22: characters 15-59)");
            }
            
            // The open-cell entry holds the cell id as its only object field and is filed under
            // openCells by that same id.
            object obj = ((object) (new global::haxe.lang.DynamicObject(new int[]{75664925}, new object[]{chainCell}, new int[0], new double[0])));
            this.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", chainCell}), obj);
            object t = theEvent;
            // The event is stored before playerLevelAtSpawn and updateSquads because both address
            // paths inside this record.
            this.storage._set(new global::haxe.root.Array(new object[]{"self", "npcChains", chainEventId}), t);
            object t1 = ((object) (userLevel));
            this.storage._set(new global::haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "playerLevelAtSpawn"}), t1);
            object e = null;
            string endTimeStr = global::haxe.root.Std.@string(((object) (endTime)));
            
            // The score record keeps endTime as a string, converted with Std.string, next to four
            // numeric fields that start at zero, among them points.
            e = ((object) (new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{endTimeStr}, new int[]{103479213, 661778604, 1291635725, 1999508003}, new double[]{((double) (0) ), ((double) (0) ), ((double) (0) ), ((double) (0) )})) );
            this.storage._set(new global::haxe.root.Array(new object[]{"self", "npcChainScores", chainEventId}), e);
            // Called last because it throws when the event is not yet under self.npcChains.
            this.updateSquads(chainEventId);
            return theEvent;
        }
        
        
        /// <summary>
        /// Scans definition cells in orderedKeys order and returns the id of the first one whose
        /// type is npcChain; later matching cells are never chosen. An empty cell table or one with
        /// no such cell throws.
        /// </summary>
        public virtual string getChainCell()
        {
            object cells = this.defStorage._get(new global::haxe.root.Array(new object[]{"globalMap", "cells"}));
            int index = 0;
            global::haxe.root.Array cellIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cells);
            while ((index < cellIds.length))
            {
                string cellId = global::haxe.lang.Runtime.toString(cellIds.__get(index));
                index++;
                object cell = global::haxe.root.Reflect.@field(cells, cellId);
                string cellType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true));
                if ((cellType == "npcChain"))
                {
                    return cellId;
                }
                
            }
            
            throw global::haxe.lang.HaxeException.wrap("Нет ячеек для цепочки баз.");
        }
        
        
        /// <summary>
        /// Adds a chain squad for each training ground in self.squads that the event's squads lack,
        /// seeded with that ground's trainingGroundLevel. Existing entries are left alone, so
        /// repeated calls only fill gaps. For example, grounds {a, b} against event squads {a} add
        /// only b, and a's level is not refreshed.
        /// </summary>
        public virtual void updateSquads(string chainEventId)
        {
            object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object chains = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "npcChains", 714946835, true))));
            
            // Throws when the event is absent from self.npcChains.
            if (((chains == null) ? ((object) (null)) : ((object) (global::haxe.root.Reflect.@field(chains, chainEventId)))) == null)
            {
                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Нет ивента ", chainEventId));
            }
            
            object self1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object chains1 = ((self1 == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self1, "npcChains", 714946835, true))));
            object chainEventRaw = ((chains1 == null) ? ((object) (null)) : ((object) (global::haxe.root.Reflect.@field(chains1, chainEventId))));
            if (chainEventRaw == null)
            {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcEventCreator.hx:55: characters 15-63)");
            }
            
            object chainEvent = chainEventRaw;
            object self2 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object stdSquadsRaw = ((self2 == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self2, "squads", 1492251769, true))));
            // self.squads is required. When spawnEvent calls this, the throw happens after its
            // writes have already been made.
            if (stdSquadsRaw == null)
            {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcEventCreator.hx:56: characters 20-51)");
            }
            
            object stdSquads = stdSquadsRaw;
            object squads = global::haxe.lang.Runtime.getField(chainEvent, "squads", 1492251769, true);
            int index = 0;
            global::haxe.root.Array trainingGroundIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(stdSquads);
            while ((index < trainingGroundIds.length))
            {
                string trainingGroundId = global::haxe.lang.Runtime.toString(trainingGroundIds.__get(index));
                index++;
                // hasField is checked against the squads object read before the loop.
                if (!global::haxe.root.Reflect.hasField(squads, trainingGroundId))
                {
                    int trainingGroundLevel = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.@field(stdSquads, trainingGroundId), "trainingGroundLevel", 1854885251, true)) );
                    object newSquad = this.createChainSquad(trainingGroundLevel);
                    object t = newSquad;
                    this.storage._set(new global::haxe.root.Array(new object[]{"self", "npcChains", chainEventId, "squads", trainingGroundId}), t);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Passes silently when self.npcChains does not exist, since nothing can have been spawned
        /// yet. Otherwise it throws if the id is already a key, or if any stored chain carries it
        /// as eventDefId. The second check catches records filed under a different key.
        /// </summary>
        public virtual void ensureNotSpawnedYet(string @event)
        {
            object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            if (((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "npcChains", 714946835, true)))) == null)
            {
                return ;
            }
            
            object self1 = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object chains = ((self1 == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self1, "npcChains", 714946835, true))));
            if (((((chains == null) ? ((object) (null)) : ((object) (global::haxe.root.Reflect.@field(chains, @event)))) != null) || (this.findEvent(@event) != null)))
            {
                throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Ивент цепочек баз ", @event), " уже отспавнен"));
            }
            
        }
        
        
        /// <summary>
        /// Returns an empty container. findEvent iterates it when self.npcChains is missing, so
        /// that search finds zero keys.
        /// </summary>
        public virtual object createNpcChains()
        {
            return ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0])) );
        }
        
        
        /// <summary>
        /// Returns the key of the first chain, in orderedKeys order, whose eventDefId equals
        /// eventId. Returns null when nothing matches or no chains are stored. If several chains
        /// match, only the first key is reported.
        /// </summary>
        public virtual string findEvent(string eventId)
        {
            object self = global::haxe.lang.Runtime.getField(this.storage.data, "self", 1280347020, true);
            object storedChains = ((self == null) ? ((object) (null)) : ((object) (global::haxe.lang.Runtime.getField(self, "npcChains", 714946835, true))));
            object chains = ((storedChains == null) ? ((object) (this.createNpcChains())) : ((object) (storedChains)));
            
            int index = 0;
            global::haxe.root.Array chainIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(chains);
            while ((index < chainIds.length))
            {
                string chainId = global::haxe.lang.Runtime.toString(chainIds.__get(index));
                index++;
                if ((global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(chains, chainId), "eventDefId", 1400716934, true)) == eventId))
                {
                    return chainId;
                }
                
            }
            
            return null;
        }
        
        
        /// <summary>
        /// The squad record holds only the numeric trainingGroundLevel.
        /// </summary>
        public virtual object createChainSquad(int trainingGrounLevel)
        {
            return ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[]{1854885251}, new double[]{((double) (trainingGrounLevel) )})) );
        }
        
        
        /// <summary>
        /// Builds a fresh event record without storing it. The record holds the eventId resolved
        /// from npcChains.events[eventDefId].eventId, eventDefId itself, an empty squads object, an
        /// empty array, and a consumables object. In consumables, payedToday, lastSpawnTime,
        /// recoveryPacks and remainsToday all start at zero. The numeric fields hold minLevel,
        /// endTime, spoilTime and three zeros.
        /// </summary>
        public virtual object createEvent(string eventDefId, int minLevel, object maxLevel, double endTime, double spoilTime)
        {
            string eventId = global::haxe.lang.Runtime.toString(this.defStorage._get(new global::haxe.root.Array(new object[]{"npcChains", "events", eventDefId, "eventId"})));
            // A missing definition or eventId throws here, so spawnEvent fails before touching
            // storage.
            if ((eventId == null))
            {
                throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/npcChains/NpcEventCreator.hx:118: characters 15-74)");
            }
            
            object eventDefIdChecked = eventId;
            object squads = ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0])) );
            object consumables = ((object) (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[]{568375930, 717269682, 955131365, 1651828922}, new double[]{((double) (0) ), ((double) (0) ), ((double) (0) ), ((double) (0) )})) );
            object theEvent = ((object) (new global::haxe.lang.DynamicObject(new int[]{110805653, 1021241968, 1400716934, 1492251769, 1701356294}, new object[]{eventDefIdChecked, consumables, eventDefId, squads, new global::haxe.root.Array<object>(new object[]{})}, new int[]{67859985, 494233073, 686628566, 790726024, 854071362, 1836226417}, new double[]{((double) (0) ), ((double) (minLevel) ), ((double) (0) ), endTime, spoilTime, ((double) (0) )})) );
            // maxPlayerLevel exists only when a maximum was passed; readers must handle its
            // absence.
            if (((maxLevel != null)))
            {
                global::haxe.lang.Runtime.setField(theEvent, "maxPlayerLevel", 15450655, ((object) (global::haxe.lang.Runtime.toInt(maxLevel))));
            }
            
            return theEvent;
        }
        
        /// <summary>
        /// Routes dynamic writes by the precomputed hash of the field name. Only the three
        /// dependency fields are handled here; every other hash falls through to the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object @value, bool handleProperties)
        {
            switch (hash)
            {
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
                
                
                case 932127235:
                {
                    this.random = ((global::evtedor.core.RandomProvider) (@value) );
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
        /// current values; unknown hashes go to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 252019733:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "createChainSquad", 252019733)) );
                }
                
                
                case 385083459:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "ensureNotSpawnedYet", 385083459)) );
                }
                
                
                case 519410637:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "getChainCell", 519410637)) );
                }
                
                
                case 524287870:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "createEvent", 524287870)) );
                }
                
                
                case 803021791:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "spawnEvent", 803021791)) );
                }
                
                
                case 845725686:
                {
                    return ((object) (this.defStorage) );
                }
                
                
                case 932127235:
                {
                    return ((object) (this.random) );
                }
                
                
                case 1151917883:
                {
                    return ((object) (this.storage) );
                }
                
                
                case 1267855991:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "createNpcChains", 1267855991)) );
                }
                
                
                case 1488296802:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "updateSquads", 1488296802)) );
                }
                
                
                case 1690040609:
                {
                    return ((object) (new global::haxe.lang.Closure(this, "findEvent", 1690040609)) );
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Converts dynamic arguments into each method's parameter types. Void methods break out of
        /// the switch and yield null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs)
        {
            switch (hash)
            {
                case 252019733:
                {
                    return ((object) (this.createChainSquad(global::haxe.lang.Runtime.toInt(dynargs[0]))) );
                }
                
                
                case 385083459:
                {
                    this.ensureNotSpawnedYet(global::haxe.lang.Runtime.toString(dynargs[0]));
                    break;
                }
                
                
                case 519410637:
                {
                    return ((object) (this.getChainCell()) );
                }
                
                
                case 524287870:
                {
                    // dynargs[2] is passed unconverted because maxLevel is a nullable object.
                    return ((object) (this.createEvent(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((object) (dynargs[2])), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toDouble(dynargs[4]))) );
                }
                
                
                case 803021791:
                {
                    return ((object) (this.spawnEvent(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((object) (dynargs[2])), global::haxe.lang.Runtime.toDouble(dynargs[3]), global::haxe.lang.Runtime.toDouble(dynargs[4]), global::haxe.lang.Runtime.toInt(dynargs[5]))) );
                }
                
                
                case 1267855991:
                {
                    return ((object) (this.createNpcChains()) );
                }
                
                
                case 1488296802:
                {
                    this.updateSquads(global::haxe.lang.Runtime.toString(dynargs[0]));
                    break;
                }
                
                
                case 1690040609:
                {
                    return this.findEvent(global::haxe.lang.Runtime.toString(dynargs[0]));
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            return ((object) (null) );
        }
        
        
        /// <summary>
        /// Lists this class's field names for reflection, then appends those of the base class.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr)
        {
            baseArr.push("random");
            baseArr.push("defStorage");
            baseArr.push("storage");
            base.__hx_getFields(baseArr);
        }
        
        
        /// <summary>
        /// Player data tree, read through data and written by path arrays via _set.
        /// </summary>
        public global::evtedor.core.DataStorage storage;
        
        /// <summary>
        /// Definition source, read by path arrays via _get.
        /// </summary>
        public global::evtedor.core.DefStorage defStorage;
        
        public global::evtedor.core.RandomProvider random;
    }
}
