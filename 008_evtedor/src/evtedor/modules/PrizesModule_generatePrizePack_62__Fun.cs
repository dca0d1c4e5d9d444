/*
 * Wraps, as a one-argument callable, a lookup of an object's randomWeight field, returning it
 * truncated to an integer but typed as double.
 */
using haxe.lang;

namespace evtedor.modules {
    public class PrizesModule_generatePrizePack_62__Fun : haxe.lang.Function {
        public static global::evtedor.modules.PrizesModule_generatePrizePack_62__Fun __hx_current;

        public PrizesModule_generatePrizePack_62__Fun() : base(1, 1){
        }
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            unchecked {
                // An undefined dynamic slot means the argument came in the float slot.
                object tabConfig = ((object) (__fn_dyn1 == Runtime.undefined ? (__fn_float1) : __fn_dyn1) );
                return ((double) (((int) (Runtime.getField_f(((object) (tabConfig) ), "randomWeight", 1502604251, true)) )) );
            }
        }
        
    }
}
