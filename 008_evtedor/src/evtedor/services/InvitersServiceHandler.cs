/*
 * Replaces the stored inviters value with whatever the incoming data carries. useResult copies
 * data.users straight into self.invites.inviters in context.storage, with no checks and no
 * merging, so each call overwrites the previous value. The reflection overrides expose context and
 * useResult by hash.
 */
namespace evtedor.services {
    public class InvitersServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public InvitersServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        public InvitersServiceHandler(global::evtedor.Context ctx) {
            unchecked {
                global::evtedor.services.InvitersServiceHandler.__hx_ctor_rambo_services_InvitersServiceHandler(this, ctx);
            }
        }
        
        public static void __hx_ctor_rambo_services_InvitersServiceHandler(global::evtedor.services.InvitersServiceHandler __hx_this, global::evtedor.Context ctx) {
            unchecked {
                __hx_this.context = ctx;
            }
        }
        
        
        /// <summary>
        /// Context that provides the storage useResult writes to.
        /// </summary>
        public global::evtedor.Context context;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                // Stores the users value as given and replaces any earlier inviters value instead
                // of merging into it; no type or content check is made here.
                this.context.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("invites") )) ), ((string) (((string) ("inviters") )) )}), ((object) (global::haxe.lang.Runtime.getField(data, "users", 707948488, true)) ));
            }
        }
        
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                // The single handled case assigns context; everything else is delegated to the
                // base setter.
                switch (hash) {
                    case 427267567:
                    {
                        this.context = ((global::evtedor.Context) (@value) );
                        return @value;
                    }
                    
                    default:
                    {
                        return base.__hx_setField(@field, hash, @value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                // useResult is returned as a bound closure and context as its value; other hashes
                // fall back to base.
                switch (hash) {
                    case 1057945732:
                    {
                        return new global::haxe.lang.Closure(this, "useResult", 1057945732);
                    }
                    
                    case 427267567:
                    {
                        return this.context;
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
                // Dynamic invocation converts dynargs[0] to a double time and passes dynargs[1]
                // unchanged as data.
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
        
        
        public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
            unchecked {
                // Lists context first, then the base class fields.
                baseArr.push("context");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
