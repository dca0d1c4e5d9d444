/*
 * A MapItemDef variant that adds no fields of its own. It only supplies level parsing, turning a
 * Haxe Array of raw level objects into MapItemLevelDef instances built through ChildClassFactory.
 */
using System;

namespace lanvetor.rambo.defData {
    public class WorkshopDef : lanvetor.rambo.defData.MapItemDef {
        public WorkshopDef(object value) : base(value) {
        }
        
        protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value) {
            global::haxe.root.Array arr = ((global::haxe.root.Array)(value));
            int len = arr.length;
            lanvetor.rambo.defData.MapItemLevelDef[] result = new lanvetor.rambo.defData.MapItemLevelDef[len];
            // Walks indices from last to first so each result slot keeps its source index. An
            // empty array yields an empty result.
            while ((len-- > 0)) {
                result[len] = ((lanvetor.rambo.defData.MapItemLevelDef)(lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", arr.__get(len))));
            }
            return result;
        }
    }
}
