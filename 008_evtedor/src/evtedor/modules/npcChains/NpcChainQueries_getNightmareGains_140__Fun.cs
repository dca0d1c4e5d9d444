/*
 * Accumulates stage gains. Each call adds one stage's gains.health and gains.damage onto the
 * result object captured at construction, then returns the running damage total.
 */
using haxe.lang;

namespace evtedor.modules.npcChains
{
    public class NpcChainQueries_getNightmareGains_140__Fun : haxe.lang.Function
    {
        public NpcChainQueries_getNightmareGains_140__Fun(object result) : 
                base(1, 1)
        {
            this.result = result;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
        {
            object stage = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)));
            object f = this.result;
            // result is changed in place, so repeated calls accumulate. For example, result
            // {health 10, damage 2} plus gains {health 5, damage 1} becomes {health 15, damage 3},
            // and the call returns 3.
            global::haxe.lang.Runtime.setField_f(f, "health", 2097555612, (global::haxe.lang.Runtime.getField_f(f, "health", 2097555612, true) + global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(stage, "gains", 246644500, true), "health", 2097555612, true)));
            global::haxe.lang.Runtime.setField_f(f, "damage", 501518447, (global::haxe.lang.Runtime.getField_f(f, "damage", 501518447, true) + global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(stage, "gains", 246644500, true), "damage", 501518447, true)));
            
            return global::haxe.lang.Runtime.getField_f(f, "damage", 501518447, true);
        }
        
        
        public object result;
    }
}
