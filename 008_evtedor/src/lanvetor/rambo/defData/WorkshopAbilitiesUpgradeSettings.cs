/*
 * Parses, in a single constructor pass, the settings for upgrading and transforming workshop
 * abilities. Two parts are optional and guarded by hasField: a string-to-string map of card
 * substitutions and a tab unlock restriction built through ChildClassFactory. The rest are read
 * unconditionally: a chest id, two slot counts truncated to int, and an upgradeEntries array. Each
 * element of that array becomes a WorkshopAbilitiesLevelEntry, which in turn parses its own cost
 * maps and restriction.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
    public class WorkshopAbilitiesUpgradeSettings {
        /// <summary>
        /// Null, not empty, when the source has no abilitiesCardsSubstitutions field;
        /// _tabUnlockRestriction likewise stays null when its field is missing.
        /// </summary>
        protected Dictionary<string, string> _abilitiesCardsSubstitutions;
        protected lanvetor.rambo.defData.RestrictionsDef _tabUnlockRestriction;
        protected String _transformMaterialChestId;
        protected int _transformSlotsRequired;
        protected lanvetor.rambo.defData.WorkshopAbilitiesLevelEntry[] _upgradeEntries;
        protected int _upgradeSlotsRequired;
        
        public int upgradeSlotsRequired { get { return _get_upgradeSlotsRequired(); } }
        public lanvetor.rambo.defData.WorkshopAbilitiesLevelEntry[] upgradeEntries { get { return _get_upgradeEntries(); } }
        public int transformSlotsRequired { get { return _get_transformSlotsRequired(); } }
        public string transformMaterialChestId { get { return _get_transformMaterialChestId(); } }
        public lanvetor.rambo.defData.RestrictionsDef tabUnlockRestriction { get { return _get_tabUnlockRestriction(); } }
        public Dictionary<string, string> abilitiesCardsSubstitutions { get { return _get_abilitiesCardsSubstitutions(); } }
        
        public WorkshopAbilitiesUpgradeSettings(object value) {
            if (global::haxe.root.Reflect.hasField(value, "abilitiesCardsSubstitutions")) {
                object substitutionsObj = global::haxe.lang.Runtime.getField(value, "abilitiesCardsSubstitutions", 1691435227, true);
                Dictionary<string, string> kvMap = new Dictionary<string, string>();
                 {
                    int index = 0;
                    global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(substitutionsObj);
                    while ((index < fieldNames.length)) {
                        String key = global::haxe.lang.Runtime.toString(fieldNames.__get(index));
                        index = (index + 1);
                        kvMap.Add(key, global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(substitutionsObj, key)));
                    }
                }
                _abilitiesCardsSubstitutions = kvMap;
            }
            if (global::haxe.root.Reflect.hasField(value, "tabUnlockRestriction")) {
                _tabUnlockRestriction = ((lanvetor.rambo.defData.RestrictionsDef)(lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", global::haxe.lang.Runtime.getField(value, "tabUnlockRestriction", 1121356179, true))));
            }
            _transformMaterialChestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "transformMaterialChestId", 1373334281, true));
            // Slot counts arrive as doubles and are cast to int, so 2.7 becomes 2.
            _transformSlotsRequired = ((int)(global::haxe.lang.Runtime.getField_f(value, "transformSlotsRequired", 1043601960, true)));
            // Required: a non-array value fails this cast, and null fails at entriesArr.length
            // before _upgradeEntries is set.
            global::haxe.root.Array entriesArr = ((global::haxe.root.Array)(global::haxe.lang.Runtime.getField(value, "upgradeEntries", 1855630356, true)));
            int len = entriesArr.length;
            lanvetor.rambo.defData.WorkshopAbilitiesLevelEntry[] entries = new lanvetor.rambo.defData.WorkshopAbilitiesLevelEntry[len];
            // Filled from the end backwards, so entries[i] always comes from source element i. An
            // empty source gives an empty array, not null.
            while ((len-- > 0)) {
                entries[len] = new lanvetor.rambo.defData.WorkshopAbilitiesLevelEntry(entriesArr.__get(len));
            }
            _upgradeEntries = entries;
            _upgradeSlotsRequired = ((int)(global::haxe.lang.Runtime.getField_f(value, "upgradeSlotsRequired", 1565316344, true)));
        }
        
        protected Dictionary<string, string> _get_abilitiesCardsSubstitutions() {
            return _abilitiesCardsSubstitutions;
        }
        
        protected lanvetor.rambo.defData.RestrictionsDef _get_tabUnlockRestriction() {
            return _tabUnlockRestriction;
        }
        
        protected String _get_transformMaterialChestId() {
            return _transformMaterialChestId;
        }
        
        protected int _get_transformSlotsRequired() {
            return _transformSlotsRequired;
        }
        
        /// <summary>
        /// Returns the array itself, so element changes made by one caller are seen by every other
        /// reader.
        /// </summary>
        protected lanvetor.rambo.defData.WorkshopAbilitiesLevelEntry[] _get_upgradeEntries() {
            return _upgradeEntries;
        }
        
        protected int _get_upgradeSlotsRequired() {
            return _upgradeSlotsRequired;
        }
    }
}
