/*
 * Scores events for addHeroSkill conditions: an event whose case index is 28 yields Delta(1), and
 * any other yields None. It captures nothing, so ConditionProcessor keeps one shared instance in
 * __hx_current and reuses it.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
    public class ConditionProcessor_processCondition_370__Fun : haxe.lang.Function {
        public static global::evtedor.modules.ConditionProcessor_processCondition_370__Fun __hx_current;
        
        public ConditionProcessor_processCondition_370__Fun() : base(1, 0) {
        }
        
        override public object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            unchecked {
                global::evtedor.Event a = (((__fn_dyn1 == global::haxe.lang.Runtime.undefined))?((global::evtedor.Event)((object)(__fn_float1))):((global::evtedor.Event)(__fn_dyn1)));
                // Each matching event counts once, whatever its payload.
                if ((((global::evtedor.Event) (a) )._hx_index == 28)) {
                    return global::evtedor.modules.ConditionResult.Delta(1);
                }
                
                return global::evtedor.modules.ConditionResult.None;
            }
        }
        
    }
}
