/*
 * Records which clan perk packs the player owns and at what grade, stored at
 * self.clanPerksTrees.<treeId>.<packId> and checked against the clanPerksTrees defs.
 * isPackAvailable reports whether a pack is owned or reachable through its prerequisite packs.
 * addGrade looks the grade up in the defs before recording it. addInitialTree replays a whole map
 * of trees grade by grade through addGrade, and resetAllTrees removes the stored trees.
 */
using haxe.lang;
using haxe.root;

using evtedor.core;
using evtedor.modules.perks;

namespace evtedor.modules {
    /// <summary>
    /// Holds only the storage, defs and perks module passed to its constructor.
    /// </summary>
    public class ClanPerksModule: HxObject {
        public DataStorage storage;
        public DefStorage defs;
        public PerksModule perks;
        public ClanPerksModule(EmptyObject empty) {
        }
        public ClanPerksModule(DataStorage storage, DefStorage defs, PerksModule perks) {
            __hx_ctor_rambo_modules_ClanPerksModule(this, storage, defs, perks);
        }
        protected static void __hx_ctor_rambo_modules_ClanPerksModule(ClanPerksModule __hx_this, DataStorage storage, DefStorage defs, PerksModule perks) {
            __hx_this.storage = storage;
            __hx_this.defs = defs;
            __hx_this.perks = perks;
        }
        /// <summary>
        /// A pack counts as available when it has a stored grade. When prerequisites are checked,
        /// it also counts when every id in its prefPackIds is stored. The recursive call passes
        /// false, so prerequisites are checked only one level deep. A null checkPrefPacks means
        /// check. Example: pack C with prefPackIds [A, B] is available if A and B are stored,
        /// unavailable if B is missing, and available if the list is empty.
        /// </summary>
        public virtual bool isPackAvailable(string treeId, string packId, object checkPrefPacks) {
            object treeDef = defs._get(new Array(new object[]{"clanPerksTrees", treeId}));
            if ((treeDef != null)) {
            }
            else {
                throw HaxeException.wrap("Value is null! (at src/rambo/modules/ClanPerksModule.hx:14: characters 20-59)");
            }
            // The pack def is looked up before the ownership check, but only the prerequisite
            // branch uses it.
            object packDef = Reflect.field(Runtime.getField(treeDef, "packs", 1028269946, true), packId);
            object selfData = Runtime.getField(storage.data, "self", 1280347020, true);
            object trees = (selfData != null ? Runtime.getField(selfData, "clanPerksTrees", 1311026886, true) : null);
            object tree = (trees != null ? Reflect.field(trees, treeId) : null);
            // Any stored value counts as owned, including grade 0.
            if (((tree != null ? Reflect.field(tree, packId) : null) != null)) {
                return true;
            }
            // When prerequisites are not checked and the pack is not stored, the method falls
            // through to false.
            if (((checkPrefPacks == null) || Runtime.toBool(checkPrefPacks))) {
                int index = 0;
                Array prefPackIds = ((Array)(Runtime.getField(packDef, "prefPackIds", 348147260, true)));
                while ((index < prefPackIds.length)) {
                    if (!(isPackAvailable(treeId, Runtime.toString(prefPackIds.__get(index++)), false))) {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the entry at gradeIndex in the pack's grades array; it throws when the tree def
        /// is missing.
        /// </summary>
        public virtual object getGrade(string treeId, string packId, int gradeIndex) {
            object treeDef = defs._get(new Array(new object[]{"clanPerksTrees", treeId}));
            if ((treeDef != null)) {
            }
            else {
                throw HaxeException.wrap("Value is null! (at src/rambo/modules/ClanPerksModule.hx:34: characters 20-59)");
            }
            return ((Array)(Runtime.getField(Reflect.field(Runtime.getField(treeDef, "packs", 1028269946, true), packId), "grades", 316291004, true))).__get(gradeIndex);
        }
        /// <summary>
        /// Stores gradeIndex as the pack's grade, replacing any earlier value. The getGrade call
        /// only performs the def lookup before the write, and its result is dropped.
        /// </summary>
        public virtual void addGrade(string treeId, string packId, int gradeIndex) {
            getGrade(treeId, packId, gradeIndex);
            storage._set(new Array(new object[]{"self", "clanPerksTrees", treeId, packId}), gradeIndex);
        }
        /// <summary>
        /// Takes a map of treeId to a map of packId to top grade. For each pack it adds grades 0 up
        /// to that value in order, so the final write leaves the top grade stored. Example: {t: {p:
        /// 2}} calls addGrade for grades 0, 1 and 2 and ends with 2 stored.
        /// </summary>
        public virtual void addInitialTree(object clanPerksTrees) {
            int treeIndex = 0;
            Array treeIds = _DynamicObject.DynamicObject_Impl_.orderedKeys(clanPerksTrees);
            while ((treeIndex < treeIds.length)) {
                string treeId = Runtime.toString(treeIds.__get(treeIndex));
                treeIndex = (treeIndex + 1);
                object packs = Reflect.field(clanPerksTrees, treeId);
                int packIndex = 0;
                Array packIds = _DynamicObject.DynamicObject_Impl_.orderedKeys(packs);
                while ((packIndex < packIds.length)) {
                    string packId = Runtime.toString(packIds.__get(packIndex));
                    packIndex = (packIndex + 1);
                    int grade = 0;
                    // Runtime.plus adds 1 to the dynamic top grade to turn it into a count of
                    // grades.
                    int gradeCount = Runtime.toInt(Runtime.plus(Reflect.field(packs, packId), 1));
                    while ((grade < gradeCount)) {
                        addGrade(treeId, packId, grade++);
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the whole clanPerksTrees branch and returns without writing when it is absent.
        /// </summary>
        public virtual void resetAllTrees() {
            object selfData = Runtime.getField(storage.data, "self", 1280347020, true);
            if (((selfData != null ? Runtime.getField(selfData, "clanPerksTrees", 1311026886, true) : null) == null)) {
                return;
            }
            object selfDataAgain = Runtime.getField(storage.data, "self", 1280347020, true);
            if (((selfDataAgain != null ? Runtime.getField(selfDataAgain, "clanPerksTrees", 1311026886, true) : null) != null)) {
            }
            else {
                throw HaxeException.wrap("Value is null! (at src/rambo/modules/ClanPerksModule.hx:72: characters 30-69)");
            }
            storage._delete(new Array(new object[]{"self", "clanPerksTrees"}));
        }
        /// <summary>
        /// Sets the field selected by the integer key; unknown keys go to the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1073374149: {
                        this.perks = ((PerksModule)(value));
                        return value;
                    }
                    
                    case 1114002190: {
                        this.defs = ((DefStorage)(value));
                        return value;
                    }
                    
                    case 1151917883: {
                        this.storage = ((DataStorage)(value));
                        return value;
                    }
                    
                    default: {
                        return base.__hx_setField(field, hash, value, handleProperties);
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// Returns fields by value and methods as bound Closure objects; unknown keys go to the
        /// base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1073374149: {
                        return this.perks;
                    }
                    
                    case 1114002190: {
                        return this.defs;
                    }
                    
                    case 1151917883: {
                        return this.storage;
                    }
                    
                    case 1067795811: {
                        return new Closure(this, "resetAllTrees", 1067795811);
                    }
                    
                    case 1056927585: {
                        return new Closure(this, "addInitialTree", 1056927585);
                    }
                    
                    case 323431158: {
                        return new Closure(this, "addGrade", 323431158);
                    }
                    
                    case 2042696801: {
                        return new Closure(this, "getGrade", 2042696801);
                    }
                    
                    case 322603366: {
                        return new Closure(this, "isPackAvailable", 322603366);
                    }
                    
                    default: {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// Calls a method by key, converting each dynamic argument; the void cases break and end at
        /// the null return.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 1067795811: {
                        this.resetAllTrees();
                        break;
                    }
                    
                    case 1056927585: {
                        this.addInitialTree(dynargs[0]);
                        break;
                    }
                    
                    case 323431158: {
                        this.addGrade(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]), Runtime.toInt(dynargs[2]));
                        break;
                    }
                    
                    case 2042696801: {
                        return this.getGrade(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]), Runtime.toInt(dynargs[2]));
                    }
                    
                    case 322603366: {
                        return this.isPackAvailable(Runtime.toString(dynargs[0]), Runtime.toString(dynargs[1]), dynargs[2]);
                    }
                    
                    default: {
                        return base.__hx_invokeField(field, hash, dynargs);
                    }
                    
                }
                
                return default(object);
            }
        }
        
        /// <summary>
        /// Adds this class's field names before the base class adds its own.
        /// </summary>
        public override void __hx_getFields(Array baseArr) {
            baseArr.push("perks");
            baseArr.push("defs");
            baseArr.push("storage");
            {
                base.__hx_getFields(baseArr);
            }
        }
    }
}
