/*
 * Reads a definition object holding two required groups, poor and rich, and wraps each in a
 * VideoOfferSpawnTimeGroupDataDef once, at construction. The read-only properties then return
 * those stored instances through protected accessors.
 */
namespace lanvetor.rambo.defData {
    public class VideoOfferSpawnTimeDef {
        protected VideoOfferSpawnTimeGroupDataDef _poor;
        protected VideoOfferSpawnTimeGroupDataDef _rich;
        
        public VideoOfferSpawnTimeGroupDataDef rich { get { return _get_rich(); } }
        public VideoOfferSpawnTimeGroupDataDef poor { get { return _get_poor(); } }
        
        public VideoOfferSpawnTimeDef(object value) {
            // Both groups are read unconditionally, with no hasField guard, so each group's own
            // constructor runs on whatever getField returns.
            _poor = new lanvetor.rambo.defData.VideoOfferSpawnTimeGroupDataDef(global::haxe.lang.Runtime.getField(value, "poor", 1247576290, true));
            _rich = new lanvetor.rambo.defData.VideoOfferSpawnTimeGroupDataDef(global::haxe.lang.Runtime.getField(value, "rich", 1269454364, true));
        }
        
        protected VideoOfferSpawnTimeGroupDataDef _get_poor() {
            return _poor;
        }
        
        protected VideoOfferSpawnTimeGroupDataDef _get_rich() {
            return _rich;
        }
    }
}
