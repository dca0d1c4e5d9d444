using System;

namespace lanvetor.rambo.gameData {
    public class ActivitiesSchedulerData_Dispatch_711__Fun : global::haxe.lang.Function {
        public static ActivitiesSchedulerData_Dispatch_711__Fun __hx_current;
        
        public ActivitiesSchedulerData_Dispatch_711__Fun() : base(1, 1) {
        }
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            // When the dynamic argument is Runtime.undefined, the value came through the double
            // slot and is boxed before conversion.
            object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object)(__fn_float1)) : __fn_dyn1);
            return Delegate(v);
        }
        
        public double Delegate(object v) {
            return global::haxe.lang.Runtime.toDouble(v);
        }
    }
}
