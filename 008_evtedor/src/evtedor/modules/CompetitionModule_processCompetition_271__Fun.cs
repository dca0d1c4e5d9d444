/*
 * Adds the scaled Delta values of condition results into a shared one-element score box. Each call
 * reads the result's case: None and Absolute change nothing, while Delta adds v times def1's
 * scoreFactor, truncated toward zero, to newScore[0]. It always returns true, so a
 * ConditionProcessor.iterEvents walk using it visits every event.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
    public class CompetitionModule_processCompetition_271__Fun : haxe.lang.Function {
        public int[] newScore;
        public object def1;
        
        public CompetitionModule_processCompetition_271__Fun(int[] newScore, object def1) : base(1, 0) {
            unchecked {
                this.newScore = newScore;
                this.def1 = def1;
            }
        }
        
        override public object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            unchecked {
                global::evtedor.modules.ConditionResult a = (((__fn_dyn1 == global::haxe.lang.Runtime.undefined))?((global::evtedor.modules.ConditionResult)((object)(__fn_float1))):((global::evtedor.modules.ConditionResult)(__fn_dyn1)));
                switch (a._hx_index) {
                    case 1:
                    {
                        break;
                    }
                    
                    
                    case 0:
                    {
                        break;
                    }
                    
                    
                    case 2:
                    {
                        // Example: Delta(3) with scoreFactor 2.5 gives 7.5, which is cast to 7; a
                        // negative v lowers the score.
                        this.newScore[0] += unchecked((int) (((global::evtedor.modules.ConditionResult_Delta)a).v * global::haxe.lang.Runtime.getField_f(this.def1, "scoreFactor", 812894657, true)));
                        break;
                    }
                    
                    
                }
                
                return true;
            }
        }
        
    }
}
