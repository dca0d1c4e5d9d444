/*
 * Accepts a service result and does nothing with it: useResult has an empty body, the handler
 * holds no context or other state, and its reflection overrides only make useResult reachable by
 * hash.
 */
namespace evtedor.services {
    public class LockMapServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public LockMapServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        /// <summary>
        /// Unlike the other handlers in this document, no context is passed in or stored.
        /// </summary>
        public LockMapServiceHandler() {
            unchecked {
                global::evtedor.services.LockMapServiceHandler.__hx_ctor_rambo_services_LockMapServiceHandler(this);
            }
        }
        
        public static void __hx_ctor_rambo_services_LockMapServiceHandler(global::evtedor.services.LockMapServiceHandler __hx_this) {
        }
        
        
        /// <summary>
        /// Any data passed in is ignored, and no storage is touched.
        /// </summary>
        public virtual void useResult(double time, object data) {
        }
        
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                // useResult is the only member resolved here; all other hashes go to the base
                // class.
                switch (hash) {
                    case 1057945732:
                    {
                        return new global::haxe.lang.Closure(this, "useResult", 1057945732);
                    }
                    
                    default:
                    {
                        return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
            unchecked {
                // Dynamic calls convert arguments the same way as the other handlers and return
                // null.
                switch (hash) {
                    case 1057945732:
                    {
                        this.useResult(global::haxe.lang.Runtime.toDouble(dynargs[0]), dynargs[1]);
                        break;
                    }
                    
                    default:
                    {
                        return base.__hx_invokeField(@field, hash, dynargs);
                    }
                    
                }
                
                return null;
            }
        }
        
    }
}
