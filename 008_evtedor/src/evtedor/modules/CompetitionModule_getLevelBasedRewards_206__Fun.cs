/*
 * Compares two indices into levelRewardsDef by the minLevel of the entries they point at and
 * returns first minus second, so a sort using it puts the lower minLevel first. For example,
 * entries with minLevel 5 and 10 give -5.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162

namespace evtedor.modules {
    public class CompetitionModule_getLevelBasedRewards_206__Fun : haxe.lang.Function {
        public haxe.root.Array levelRewardsDef;
        
        public CompetitionModule_getLevelBasedRewards_206__Fun(haxe.root.Array levelRewardsDef) : base(2, 1) {
            unchecked {
                this.levelRewardsDef = levelRewardsDef;
            }
        }
        
        override public double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
            unchecked {
                // Each argument arrives boxed in the dynamic slot, or in the float slot when the
                // dynamic slot holds Runtime.undefined; a is the second argument and b is the
                // first.
                int a = (((__fn_dyn2 == global::haxe.lang.Runtime.undefined))?((int)(__fn_float2)):global::haxe.lang.Runtime.toInt(__fn_dyn2));
                int b = (((__fn_dyn1 == global::haxe.lang.Runtime.undefined))?((int)(__fn_float1)):global::haxe.lang.Runtime.toInt(__fn_dyn1));
                return ((int) (global::haxe.lang.Runtime.getField_f(this.levelRewardsDef.__get(b), "minLevel", 1771733650, true)) ) - ((int) (global::haxe.lang.Runtime.getField_f(this.levelRewardsDef.__get(a), "minLevel", 1771733650, true)) );
            }
        }
        
    }
}
