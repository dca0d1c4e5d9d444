/*
 * Keeps one entry per statue under self.statues in DataStorage, keyed by the statue's map item def
 * id. createStatue writes an empty entry. removeStatue deletes the entry, asks the heroes module
 * to move heroes that no longer fit into storage and, if any were moved, queues a client event
 * carrying those heroes and a localized reason. The four dependencies are set in the constructor
 * and are also exposed through the hash-based field accessors.
 */
using System;
using haxe.lang;
using haxe.root;
using evtedor.client;
using evtedor.core;
using evtedor.modules.heroes;
namespace evtedor.modules.statues {
    public class StatuesManager : haxe.lang.HxObject {
        public StatuesManager(haxe.lang.EmptyObject empty) {
        }

        /// <summary>
        /// The dependencies are stored as given; removeStatue uses all four, so each must be set
        /// before it runs.
        /// </summary>
        public StatuesManager(DataStorage storage, DefStorage defs, HeroesModule heroes, TransactionManager clientEvents) {
            StatuesManager.__hx_ctor_rambo_modules_statues_StatuesManager(this, storage, defs, heroes, clientEvents);
        }

        protected static void __hx_ctor_rambo_modules_statues_StatuesManager(StatuesManager __hx_this, DataStorage storage, DefStorage defs, HeroesModule heroes, TransactionManager clientEvents) {
            __hx_this.storage = storage;
            __hx_this.defs = defs;
            __hx_this.heroes = heroes;
            __hx_this.clientEvents = clientEvents;
        }

        public DataStorage storage;
        public DefStorage defs;
        public HeroesModule heroes;
        public TransactionManager clientEvents;

        public virtual void createStatue(string statueMapItemDefId){
            // Writes a new empty object at self.statues.<id>, replacing any existing entry for the
            // same id.
            this.storage._set(new Array<object>(new object[]{"self", "statues", statueMapItemDefId}), (object)new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
        }

        /// <summary>
        /// The statue entry is deleted before the heroes module is asked to move redundant heroes,
        /// and time is passed through unchanged.
        /// </summary>
        public virtual void removeStatue(string statueMapItemDefId, double time){
            this.storage._delete(new Array<object>(new object[]{"self", "statues", statueMapItemDefId}));

            haxe.root.Array movedHeroes = this.heroes.moveRedundantHeroesToStorage(time, null);

            // A null or empty result queues no DefenceHeroesRemoved event.
            if(movedHeroes != null && Runtime.toInt(movedHeroes.length) > 0){
                // The reason text is read from the locale definitions on each removal and
                // converted to a string.
                string reason = Runtime.toString(this.defs._get(new Array<object>(new object[]{"commonVariables", "locales", "defenceHeroesRemovedReasons", "statueRemoved"})));
                // The event is appended to the transaction manager's change list, not sent at
                // once.
                this.clientEvents.changes.push(Change.ClientEvent(ClientEvent.DefenceHeroesRemoved(movedHeroes, reason)));
            }
        }
        /// <summary>
        /// Each of the four dependency fields can be replaced by hash; other hashes go to the base
        /// class.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            switch (hash) {
                case 420206532: {
                    this.clientEvents = ((TransactionManager)(value) );
                    return value;
                }
                case 138740456: {
                    this.heroes = ((HeroesModule)(value) );
                    return value;
                }
                case 1114002190: {
                    this.defs = ((DefStorage)(value) );
                    return value;
                }
                case 1151917883: {
                    this.storage = ((DataStorage)(value) );
                    return value;
                }
                default: {
                    return base.__hx_setField(@field, hash, value, handleProperties);
                }
            }
        }

        /// <summary>
        /// Returns the dependency fields directly and the two methods as bound closures.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 420206532: {
                    return this.clientEvents;
                }
                case 138740456: {
                    return this.heroes;
                }
                case 1114002190: {
                    return this.defs;
                }
                case 1965654664: {
                    return (Closure) (new Closure(this, "removeStatue", 1965654664) );
                }
                case 676407104: {
                    return (Closure) (new Closure(this, "createStatue", 676407104) );
                }
                case 1151917883: {
                    return this.storage;
                }
                default: {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
            }
        }

        /// <summary>
        /// Both methods return nothing, so each case breaks out and null is returned.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
            switch (hash) {
                case 1965654664: {
                    this.removeStatue(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]));
                    break;
                }
                case 676407104: {
                    this.createStatue(Runtime.toString(dynargs[0]));
                    break;
                }
                default: {
                    return base.__hx_invokeField(@field, hash, dynargs);
                }
            }
            return null;
        }

        public override void __hx_getFields(Array<object> baseArr) {
            {
                baseArr.push("clientEvents");
                baseArr.push("heroes");
                baseArr.push("defs");
                baseArr.push("storage");
                base.__hx_getFields(baseArr);
            }
        }
    }
}
