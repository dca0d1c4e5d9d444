/*
 * Parses one level of the workshop abilities upgrade table. It holds two required cost maps,
 * transformCost and upgradeCost, each built by copying an object's field names as string keys and
 * its field values converted to int. It also holds an optional upgradeRestriction created through
 * ChildClassFactory. WorkshopAbilitiesUpgradeSettings builds one of these per element of its
 * upgradeEntries array, and everything is parsed in the constructor and exposed read-only.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
    public class WorkshopAbilitiesLevelEntry {
        /// <summary>
        /// The getters hand out these live dictionary instances, so a caller that modifies one
        /// changes this entry for every other reader.
        /// </summary>
        protected Dictionary<string, int> _transformCost;
        protected Dictionary<string, int> _upgradeCost;
        protected lanvetor.rambo.defData.RestrictionsDef _upgradeRestriction;
        
        public lanvetor.rambo.defData.RestrictionsDef upgradeRestriction { get { return _get_upgradeRestriction(); } }
        public Dictionary<string, int> upgradeCost { get { return _get_upgradeCost(); } }
        public Dictionary<string, int> transformCost { get { return _get_transformCost(); } }
        
        public WorkshopAbilitiesLevelEntry(object value) {
            // Read without a hasField check, unlike upgradeRestriction, so both cost objects are
            // expected to be present.
            object transformCostObj = global::haxe.lang.Runtime.getField(value, "transformCost", 1863466457, true);
            Dictionary<string, int> kvMap = new Dictionary<string, int>();
             {
                int index = 0;
                global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(transformCostObj);
                while ((index < fieldNames.length)) {
                    String key = global::haxe.lang.Runtime.toString(fieldNames.__get(index));
                    index = (index + 1);
                    // Values go through Runtime.toInt, so an object {"gold": 100} yields the
                    // single entry gold mapped to 100.
                    kvMap.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(transformCostObj, key)));
                }
            }
            _transformCost = kvMap;
            object upgradeCostObj = global::haxe.lang.Runtime.getField(value, "upgradeCost", 1866210569, true);
            Dictionary<string, int> kvMap1 = new Dictionary<string, int>();
             {
                int index2 = 0;
                global::haxe.root.Array fieldNames2 = global::haxe.root.Reflect.fields(upgradeCostObj);
                while ((index2 < fieldNames2.length)) {
                    String key2 = global::haxe.lang.Runtime.toString(fieldNames2.__get(index2));
                    index2 = (index2 + 1);
                    kvMap1.Add(key2, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(upgradeCostObj, key2)));
                }
            }
            _upgradeCost = kvMap1;
            // Optional: when the field is absent, _upgradeRestriction stays null.
            if (global::haxe.root.Reflect.hasField(value, "upgradeRestriction")) {
                _upgradeRestriction = ((lanvetor.rambo.defData.RestrictionsDef)(lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.RestrictionsDef", global::haxe.lang.Runtime.getField(value, "upgradeRestriction", 1103569104, true))));
            }
        }
        
        protected Dictionary<string, int> _get_transformCost() {
            return _transformCost;
        }
        
        protected Dictionary<string, int> _get_upgradeCost() {
            return _upgradeCost;
        }
        
        protected lanvetor.rambo.defData.RestrictionsDef _get_upgradeRestriction() {
            return _upgradeRestriction;
        }
    }
}
