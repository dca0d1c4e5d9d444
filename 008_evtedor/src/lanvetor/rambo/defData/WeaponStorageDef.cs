/*
 * A MapItemDef variant that also reads a required unitMutatorId string. It supplies its own level
 * parsing, which turns a Haxe Array of raw level objects into a MapItemLevelDef array built
 * through ChildClassFactory.
 */
using System;

namespace lanvetor.rambo.defData {
    public class WeaponStorageDef : lanvetor.rambo.defData.MapItemDef {
        protected String _unitMutatorId;
        
        public string unitMutatorId { get { return _get_unitMutatorId(); } }
        
        public WeaponStorageDef(object value) : base(value) {
            _unitMutatorId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unitMutatorId", 1768295481, true));
        }
        
        /// <summary>
        /// The value must be a Haxe Array: any other type fails the cast, and null fails at
        /// arr.length.
        /// </summary>
        protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
            global::haxe.root.Array arr = ((global::haxe.root.Array)(value));
            int len = arr.length;
            lanvetor.rambo.defData.MapItemLevelDef[] result = new lanvetor.rambo.defData.MapItemLevelDef[len];
            // Fills from the last index down, so positions match the source: a three-element array
            // is written at 2, then 1, then 0. An empty array yields a zero-length result.
            while ((len-- > 0)) {
                result[len] = ((lanvetor.rambo.defData.MapItemLevelDef)(lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", arr.__get(len))));
            }
            return result;
        }
        
        protected String _get_unitMutatorId() {
            return _unitMutatorId;
        }
    }
}
