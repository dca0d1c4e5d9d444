/*
 * Holds one-argument function objects that turn a dynamic argument into an int and return it as a
 * double through the haxe.lang.Function invoke path. In each class, __hx_invoke1_f first picks the
 * argument out of its two slots and then hands it to that class's own Delegate method, which does
 * the conversion. Classes whose Delegate takes a string render the argument as text and parse it
 * with Std.parseInt. The others pass the argument straight to Runtime.toInt. Delegate reads no
 * instance fields, so a call depends only on its argument.
 */
namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Parses a key given as text into an int. For example, "42" goes through Std.parseInt to 42,
    /// and the caller receives 42.0.
    /// </summary>
    public class ChainEvent_Dispatch_711__Fun_7 : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_7 __hx_current;
        
        public ChainEvent_Dispatch_711__Fun_7() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            // The argument arrives in one of two slots. When __fn_dyn1 holds the Runtime.undefined
            // marker, the value came as the number __fn_float1, which is boxed and then
            // stringified. Otherwise the object itself is stringified. Either way, Delegate always
            // receives a string.
            string k1 = ((string) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1)) );
            // Delegate's int is widened to double to fit this float-returning invoke signature.
            return ((double) (this.Delegate(k1)) );
        }
        
        
        public int Delegate(string k1) {
            return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1));
        }
        
        
    }
}


namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Converts a value argument to int with Runtime.toInt, without going through text.
    /// </summary>
    public class ChainEvent_Dispatch_711__Fun_6 : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.ChainEvent_Dispatch_711__Fun_6 __hx_current;
        
        public ChainEvent_Dispatch_711__Fun_6() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            // Falls back to the boxed float only when the dynamic slot holds the undefined marker,
            // so a number passed unboxed still reaches Delegate.
            object v1 = ((object) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1) );
            return ((double) (this.Delegate(v1)) );
        }
        
        
        public int Delegate(object v1) {
            return global::haxe.lang.Runtime.toInt(v1);
        }
        
        
    }
}


namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Behaves the same as ChainEvent_Dispatch_711__Fun_7: it uses the same two-slot selection and
    /// then parses the text.
    /// </summary>
    public class ChainEvent_new_711__Fun_7 : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_7 __hx_current;
        
        public ChainEvent_new_711__Fun_7() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            string k1 = ((string) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1)) );
            return ((double) (this.Delegate(k1)) );
        }
        
        
        public int Delegate(string k1) {
            // The key is parsed rather than cast, so a key stored as the string "15" becomes 15.
            return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1));
        }
        
        
    }
}


namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Behaves the same as ChainEvent_Dispatch_711__Fun_6: it converts the value directly with
    /// Runtime.toInt.
    /// </summary>
    public class ChainEvent_new_711__Fun_6 : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.ChainEvent_new_711__Fun_6 __hx_current;
        
        public ChainEvent_new_711__Fun_6() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            // The order matters: the undefined check must come before use, or the marker itself
            // would be handed to Runtime.toInt.
            object v1 = ((object) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1) );
            return ((double) (this.Delegate(v1)) );
        }
        
        
        public int Delegate(object v1) {
            return global::haxe.lang.Runtime.toInt(v1);
        }
        
        
    }
}


namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Converts one value argument to int by passing it directly to Runtime.toInt.
    /// </summary>
    public class InvitesData_Dispatch_711__Fun : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.InvitesData_Dispatch_711__Fun __hx_current;
        
        public InvitesData_Dispatch_711__Fun() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1) );
            return ((double) (this.Delegate(v)) );
        }
        
        
        public int Delegate(object v) {
            return global::haxe.lang.Runtime.toInt(v);
        }
        
        
    }
}


namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Has the same conversion and slot selection as InvitesData_Dispatch_711__Fun.
    /// </summary>
    public class InvitesData_new_711__Fun : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.InvitesData_new_711__Fun __hx_current;
        
        public InvitesData_new_711__Fun() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1) );
            return ((double) (this.Delegate(v)) );
        }
        
        
        public int Delegate(object v) {
            return global::haxe.lang.Runtime.toInt(v);
        }
        
        
    }
}


namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Converts one value argument to int with Runtime.toInt, with no string parsing step.
    /// </summary>
    public class SrProductData_Dispatch_711__Fun : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.SrProductData_Dispatch_711__Fun __hx_current;
        
        public SrProductData_Dispatch_711__Fun() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1) );
            return ((double) (this.Delegate(v)) );
        }
        
        
        public int Delegate(object v) {
            return global::haxe.lang.Runtime.toInt(v);
        }
        
        
    }
}


namespace lanvetor.rambo.gameData {
    /// <summary>
    /// Has the same conversion and slot selection as SrProductData_Dispatch_711__Fun.
    /// </summary>
    public class SrProductData_new_711__Fun : global::haxe.lang.Function {
        
        public static global::lanvetor.rambo.gameData.SrProductData_new_711__Fun __hx_current;
        
        public SrProductData_new_711__Fun() : base(1, 1) {
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            object v = ((object) (__fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1) );
            // The int from Delegate is returned as a double to match the float invoke signature.
            return ((double) (this.Delegate(v)) );
        }
        
        
        public int Delegate(object v) {
            return global::haxe.lang.Runtime.toInt(v);
        }
        
        
    }
}
