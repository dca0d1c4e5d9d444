/*
 * Scores events for buildMapItem conditions against the list of def ids taken from the condition.
 * An event with case index 9 whose defId appears in value yields Delta(1), and anything else
 * yields None.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
    public class ConditionProcessor_processCondition_323__Fun : haxe.lang.Function {
        public haxe.root.Array value;
        
        public ConditionProcessor_processCondition_323__Fun(haxe.root.Array value) : base(1, 0) {
            unchecked {
                this.value = value;
            }
        }
        
        override public object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            unchecked {
                global::evtedor.Event a = (((__fn_dyn1 == global::haxe.lang.Runtime.undefined))?((global::evtedor.Event)((object)(__fn_float1))):((global::evtedor.Event)(__fn_dyn1)));
                if ((((global::evtedor.Event) (a) )._hx_index == 9)) {
                    // indexOf searches the whole list from the start; with an empty list, every
                    // event gives None.
                    if ((this.value.indexOf(((global::evtedor.Event_BuildMapItem) (a) ).defId, null) == -1)) {
                        return global::evtedor.modules.ConditionResult.None;
                    }
                    
                    return global::evtedor.modules.ConditionResult.Delta(1);
                }
                
                return global::evtedor.modules.ConditionResult.None;
            }
        }
        
    }
}
