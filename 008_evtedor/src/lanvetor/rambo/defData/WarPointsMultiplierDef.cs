/*
 * Holds a multiplier paired with an hp percentage threshold. Both are read once from a definition
 * object in the constructor and exposed as read-only properties.
 */
namespace lanvetor.rambo.defData {
    public class WarPointsMultiplierDef {
        protected int _fromHpPct;
        protected double _multiplier;
        
        public double multiplier { get { return _get_multiplier(); } }
        public int fromHpPct { get { return _get_fromHpPct(); } }
        
        public WarPointsMultiplierDef(object value) {
            // The number is read as a double and cast to int, which truncates toward zero: 49.9
            // becomes 49.
            _fromHpPct = ((int)(global::haxe.lang.Runtime.getField_f(value, "fromHpPct", 1618620207, true)));
            _multiplier = global::haxe.lang.Runtime.getField_f(value, "multiplier", 18409345, true);
        }
        
        protected int _get_fromHpPct() {
            return _fromHpPct;
        }
        
        protected double _get_multiplier() {
            return _multiplier;
        }
    }
}
