/*
 * Key converter used by the ActivitiesSchedulerData constructor. It converts its argument to a
 * string and returns it unchanged, and one shared instance is cached in __hx_current.
 */
using System;

namespace lanvetor.rambo.gameData {
    public class ActivitiesSchedulerData_new_711__Fun_0 : global::haxe.lang.Function {
        public static ActivitiesSchedulerData_new_711__Fun_0 __hx_current;
        
        public ActivitiesSchedulerData_new_711__Fun_0() : base(1, 0) {
        }
        
        public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            // A key passed in the double slot, marked by Runtime.undefined in the dynamic slot, is
            // boxed and converted to a string first.
            String k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object)(__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1));
            return Delegate(k);
        }
        
        public string Delegate(String k) {
            return k;
        }
    }
}
