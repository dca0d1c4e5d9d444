/*
 * Removes a single map item named by the incoming data, if it still exists in storage. useResult
 * reads data.mapItemToDelId and checks map.items for that id. When the item is found, it asks
 * context.mapStorage to delete it with context.validateStorageModification switched off during the
 * call. A finally block switches validation back on whether or not the delete throws. Reflection
 * overrides expose context and useResult.
 */
namespace evtedor.services.handlers {
    public class ClearHeroServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public ClearHeroServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        public ClearHeroServiceHandler(global::evtedor.Context ctx) {
            unchecked {
                global::evtedor.services.handlers.ClearHeroServiceHandler.__hx_ctor_rambo_services_ClearHeroServiceHandler(this, ctx);
            }
        }
        
        public static void __hx_ctor_rambo_services_ClearHeroServiceHandler(global::evtedor.services.handlers.ClearHeroServiceHandler __hx_this, global::evtedor.Context ctx) {
            unchecked {
                __hx_this.context = ctx;
            }
        }
        
        
        /// <summary>
        /// Context supplying storage for the existence check and mapStorage for the deletion.
        /// </summary>
        public global::evtedor.Context context;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                global::evtedor.services.handlers.ClearHeroServiceHandler _gthis = this;
                // The id arrives as a number but the storage path is keyed by its string form,
                // e.g. 42 is looked up as ["map", "items", "42"].
                if ((this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", ((string) (((string) ("items") )) ), global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(data, "mapItemToDelId", 2069636348, true)) ))})) != null)) {
                    // Reached only when the item exists, so an id that is already gone is a silent
                    // no-op rather than an error.
                    global::evtedor.Context d = this.context;
                    global::evtedor.Context e = d;
                    // Validation is turned off for this delete; the flag belongs to the shared
                    // context, so any storage write made during deleteItem is affected as well.
                    d.validateStorageModification = false;
                    try {
                        // The id is read from data a second time and passed as an int, not as the
                        // string key used in the check.
                        _gthis.context.mapStorage.deleteItem(((int) (global::haxe.lang.Runtime.getField_f(data, "mapItemToDelId", 2069636348, true)) ));
                    }
                    finally {
                        // Sets validation back to true even when deleteItem throws; it writes
                        // true, not whatever value the flag held before.
                        e.validateStorageModification = true;
                    }
                }
                
            }
        }
        
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    // Handles only context; other hashes go to the base class.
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
                // useResult is returned as a bound closure and context as its value.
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
                // Converts dynargs and calls useResult; the call yields null.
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
                // Reports context ahead of the base class fields.
                baseArr.push("context");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
