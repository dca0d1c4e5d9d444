/*
 * Turns an event into a ConditionResult for boostHero conditions: only events whose case index is
 * 1 count, as a Delta of their numLevels; everything else gives None.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
    public class ConditionProcessor_processCondition_125__Fun : haxe.lang.Function {
        /// <summary>
        /// One shared instance, created lazily and reused by ConditionProcessor.processCondition.
        /// </summary>
        public static global::evtedor.modules.ConditionProcessor_processCondition_125__Fun __hx_current;
        
        public ConditionProcessor_processCondition_125__Fun() : base(1, 0) {
        }
        
        override public object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            unchecked {
                global::evtedor.Event a = (((__fn_dyn1 == global::haxe.lang.Runtime.undefined))?((global::evtedor.Event)((object)(__fn_float1))):((global::evtedor.Event)(__fn_dyn1)));
                if ((((global::evtedor.Event) (a) )._hx_index == 1)) {
                    int value = ((global::evtedor.Event_BoostHero) (a) ).numLevels;
                    // A zero level count reports None rather than Delta(0), while a negative count
                    // passes through as a negative Delta. Example: numLevels 3 gives Delta(3).
                    if ((value == 0)) {
                        return global::evtedor.modules.ConditionResult.None;
                    }
                    
                    return global::evtedor.modules.ConditionResult.Delta(value);
                }
                
                return global::evtedor.modules.ConditionResult.None;
            }
        }
        
    }
}
