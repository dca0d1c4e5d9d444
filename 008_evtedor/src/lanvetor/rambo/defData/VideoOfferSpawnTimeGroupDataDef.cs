/*
 * Parses one spawn-time group. The group has required min and max doubles and an optional limits
 * table, whose object field names are parsed as integer keys and whose field values become integer
 * values. All parsing happens in the constructor, and the properties only return the stored
 * results.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
    public class VideoOfferSpawnTimeGroupDataDef {
        /// <summary>
        /// Stays null when the source has no limits field, so callers must handle null rather than
        /// expect an empty map.
        /// </summary>
        protected Dictionary<int, int> _limits;
        protected double _max;
        protected double _min;
        
        public double min { get { return _get_min(); } }
        public double max { get { return _get_max(); } }
        public Dictionary<int, int> limits { get { return _get_limits(); } }
        
        public VideoOfferSpawnTimeGroupDataDef(object value) {
            if (global::haxe.root.Reflect.hasField(value, "limits")) {
                object limitsObj = global::haxe.lang.Runtime.getField(value, "limits", 1811559640, true);
                Dictionary<int, int> kvMap = new Dictionary<int, int>();
                 {
                    int index = 0;
                    global::haxe.root.Array fieldNames = global::haxe.root.Reflect.fields(limitsObj);
                    while ((index < fieldNames.length)) {
                        String key = global::haxe.lang.Runtime.toString(fieldNames.__get(index));
                        index = (index + 1);
                        // Each field name goes through Std.parseInt, so "3" becomes key 3.
                        // Dictionary.Add throws if two names parse to the same integer, for
                        // example "3" and "03".
                        kvMap.Add(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(limitsObj, key)));
                    }
                }
                _limits = kvMap;
            }
            _max = global::haxe.lang.Runtime.getField_f(value, "max", 5442212, true);
            _min = global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true);
        }
        
        protected Dictionary<int, int> _get_limits() {
            return _limits;
        }
        
        protected double _get_max() {
            return _max;
        }
        
        protected double _get_min() {
            return _min;
        }
    }
}
