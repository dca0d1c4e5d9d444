/*
 * Scores events for collectContractReward conditions: an event whose case index is 19 yields
 * Delta(1), and any other yields None. It holds no captured data, so ConditionProcessor keeps it
 * as a single shared instance in __hx_current.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
    public class ConditionProcessor_processCondition_98__Fun : haxe.lang.Function {
        public static global::evtedor.modules.ConditionProcessor_processCondition_98__Fun __hx_current;
        
        public ConditionProcessor_processCondition_98__Fun() : base(1, 0) {
        }
        
        override public object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            unchecked {
                global::evtedor.Event a = (((__fn_dyn1 == global::haxe.lang.Runtime.undefined))?((global::evtedor.Event)((object)(__fn_float1))):((global::evtedor.Event)(__fn_dyn1)));
                // The event's payload is not read; only its case index matters.
                if ((((global::evtedor.Event) (a) )._hx_index == 19)) {
                    return global::evtedor.modules.ConditionResult.Delta(1);
                }
                
                return global::evtedor.modules.ConditionResult.None;
            }
        }
        
    }
}
