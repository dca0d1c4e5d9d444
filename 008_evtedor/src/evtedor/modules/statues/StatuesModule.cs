/*
 * Places statues on the map so that only one map item of a statue's type remains, and builds the
 * statue at no cost. addStatue looks up the statue's map item definition, deletes every existing
 * map item of the same type, then creates the new item through MapStorage.createItem. That call
 * passes a cost function that returns an empty object and the restrictions module's
 * ensureRestrictionsMet as a check. Constructing the module also creates a StatueMapListener from
 * the same dependencies and registers it with the map storage's change handler.
 */
using System;
using haxe.lang;
using haxe.root;
using evtedor.core;
using evtedor.modules.heroes;
namespace evtedor.modules.statues {
    public class StatuesModule : haxe.lang.HxObject {
        public StatuesModule(haxe.lang.EmptyObject empty) {
        }


        public StatuesModule(CommandTimeProvider commandTimeProvider, MapStorage mapStorage, StatuesManager statuesManager, DefStorage defs, RestrictionsModule restrictions) {
            StatuesModule.__hx_ctor_rambo_modules_statues_StatuesModule(this, commandTimeProvider, mapStorage, statuesManager, defs, restrictions);
        }

        
        protected static void __hx_ctor_rambo_modules_statues_StatuesModule(StatuesModule __hx_this, CommandTimeProvider commandTimeProvider, MapStorage mapStorage, StatuesManager statuesManager, DefStorage defs, RestrictionsModule restrictions) {
            __hx_this.commandTimeProvider = commandTimeProvider;
            __hx_this.mapStorage = mapStorage;
            __hx_this.statuesManager = statuesManager;
            __hx_this.defs = defs;
            __hx_this.restrictions = restrictions;
            // The listener gets the same time provider, map storage, statues manager and
            // definitions as the module.
            __hx_this.statueMapListener = new StatueMapListener(commandTimeProvider, mapStorage, statuesManager, defs);
            // Registration happens in the constructor, so each new StatuesModule adds one more
            // listener to the same change handler.
            mapStorage.changeHandler.addListener(__hx_this.statueMapListener);
        }
        
        public StatueMapListener statueMapListener;
        public CommandTimeProvider commandTimeProvider;
        public MapStorage mapStorage;
        public StatuesManager statuesManager;
        public DefStorage defs;
        public RestrictionsModule restrictions;

        public virtual void addStatue(string id, double time, int x, int y){
            // id must be a key under mapItems in the definitions; a missing definition throws
            // before any map item is deleted.
            object v = defs._get(new Array<object>(new object[]{"mapItems", id}));

            if(v == null){
                throw HaxeException.wrap("Value is null! (at src/rambo/modules/statues/StatuesModule.hx:21: characters 26-55)");
            }

            // Removal runs before creation, so the type lookup cannot find the statue about to be
            // built. The type comes from the new statue's own definition.
            this.tryRemoveOldStatue(Runtime.toString(Runtime.getField(v, "type", 1292432058, true)));
            this.buildStatueForFree(id, time, x, y);
        }

        /// <summary>
        /// Deletes every map item returned for the type, not only statues placed by this module; an
        /// empty list deletes nothing.
        /// </summary>
        public virtual void tryRemoveOldStatue(string type){
            haxe.root.Array itemIds = this.mapStorage.getMapItemsByType(type);

            int _g = 0;
            while(_g < itemIds.length){
                // Each returned id is converted to text and parsed to an integer before it is
                // passed to deleteItem.
                int itemId = Runtime.toInt(Std.parseInt(Runtime.toString(itemIds[_g++])));

                this.mapStorage.deleteItem(itemId);
            }
        }

        public virtual void buildStatueForFree(string defId, double time, int x, int y){
            // Passes an empty object as extra data, false for the next flag, the shared cost
            // function, a closure over restrictions.ensureRestrictionsMet, and then 0, 0 and null.
            this.mapStorage.createItem(time, defId, x, y, new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), false, StatuesModule_buildStatueForFree_34__Fun.__hx_current ?? (StatuesModule_buildStatueForFree_34__Fun.__hx_current = new StatuesModule_buildStatueForFree_34__Fun()), new Closure(this.restrictions, "ensureRestrictionsMet", 607808855), 0, 0, null);
        }
        /// <summary>
        /// All six fields can be written by hash. Replacing mapStorage or the listener here does
        /// not register anything with a change handler.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            switch (hash) {
                case 1109859047: {
                    this.restrictions = ((RestrictionsModule)(value) );
                    return value;
                }
                case 1114002190: {
                    this.defs = ((DefStorage)(value) );
                    return value;
                }
                case 191474014: {
                    this.statuesManager = ((StatuesManager)(value) );
                    return value;
                }
                case 1698285567: {
                    this.mapStorage = ((MapStorage)(value) );
                    return value;
                }
                case 1537265737: {
                    this.commandTimeProvider = ((CommandTimeProvider)(value) );
                    return value;
                }
                case 190463596: {
                    this.statueMapListener = ((StatueMapListener)(value) );
                    return value;
                }
                default: {
                    return base.__hx_setField(@field, hash, value, handleProperties);
                }
            }
        }

        /// <summary>
        /// Returns fields directly and the three methods as bound closures.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 1109859047: {
                    return this.restrictions;
                }
                case 1114002190: {
                    return this.defs;
                }
                case 191474014: {
                    return this.statuesManager;
                }
                case 1698285567: {
                    return this.mapStorage;
                }
                case 1537265737: {
                    return this.commandTimeProvider;
                }
                case 1719272835: {
                    return (Closure) (new Closure(this, "buildStatueForFree", 1719272835) );
                }
                case 2117156684: {
                    return (Closure) (new Closure(this, "tryRemoveOldStatue", 2117156684) );
                }
                case 1042291749: {
                    return (Closure) (new Closure(this, "addStatue", 1042291749) );
                }
                case 190463596: {
                    return this.statueMapListener;
                }
                default: {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
            }
        }

        /// <summary>
        /// Arguments are converted from the dynamic array in order; all three methods return
        /// nothing, so each case breaks out and null is returned.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
            switch (hash) {
                case 1719272835: {
                    this.buildStatueForFree(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]), Runtime.toInt(dynargs[2]), Runtime.toInt(dynargs[3]));
                    break;
                }
                case 2117156684: {
                    this.tryRemoveOldStatue(Runtime.toString(dynargs[0]));
                    break;
                }
                case 1042291749: {
                    this.addStatue(Runtime.toString(dynargs[0]), Runtime.toDouble(dynargs[1]), Runtime.toInt(dynargs[2]), Runtime.toInt(dynargs[3]));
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
                baseArr.push("restrictions");
                baseArr.push("defs");
                baseArr.push("statuesManager");
                baseArr.push("mapStorage");
                baseArr.push("commandTimeProvider");
                baseArr.push("statueMapListener");
                base.__hx_getFields(baseArr);
            }
        }
    }

    /// <summary>
    /// Eight-argument function that buildStatueForFree passes to createItem; one instance is kept
    /// in __hx_current and reused.
    /// </summary>
    public class StatuesModule_buildStatueForFree_34__Fun : Function {
        public static StatuesModule_buildStatueForFree_34__Fun __hx_current;
        public StatuesModule_buildStatueForFree_34__Fun() : base(8, 0) {
        }
        
        /// <summary>
        /// Reads and converts all eight arguments but uses none of them, returning a new empty
        /// object for any input, so its result never depends on the item, reason or amount.
        /// </summary>
        public override object __hx_invokeDynamic(object[] __fn_dynargs) {
            {
                string mapItemDefId = Runtime.toString(__fn_dynargs[0]);
                object restrictionParams = __fn_dynargs[1];
                ResourceChangeReason reason = ((ResourceChangeReason) (__fn_dynargs[2]) );
                double amount = Runtime.toDouble(__fn_dynargs[3]);
                bool personal = Runtime.toBool(__fn_dynargs[4]);
                bool removeDestroyable = Runtime.toBool(__fn_dynargs[5]);
                string fromMapItemId = Runtime.toString(__fn_dynargs[6]);
                object additionalData = ((object) (__fn_dynargs[7]) );
                return new DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            }
        }
        
    }
}
