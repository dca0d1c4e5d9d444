/*
 * Stores incoming inbox messages in the player's state and looks them up by id. useResult treats
 * the whole service payload as a message and passes it to addMessage, which writes it under
 * self.inboxMessages keyed by the message's id field. getMessageById reads that map back. Both use
 * the storage owned by the InboxModule given at construction, not a Context. Reflection overrides
 * expose inbox and all three methods by hash.
 */
namespace evtedor.services.handlers {
    public class InboxHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public InboxHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        public InboxHandler(global::evtedor.modules.InboxModule inbox) {
            unchecked {
                global::evtedor.services.handlers.InboxHandler.__hx_ctor_rambo_services_InboxHandler(this, inbox);
            }
        }
        
        public static void __hx_ctor_rambo_services_InboxHandler(global::evtedor.services.handlers.InboxHandler __hx_this, global::evtedor.modules.InboxModule inbox) {
            unchecked {
                __hx_this.inbox = inbox;
            }
        }
        
        
        /// <summary>
        /// Module whose storage holds self.inboxMessages; it is set in the constructor or through
        /// __hx_setField.
        /// </summary>
        public global::evtedor.modules.InboxModule inbox;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                // The payload is stored as is; no field other than id is read from it.
                this.addMessage(data);
            }
        }
        
        public virtual object getMessageById(string id) {
            unchecked {
                // The map must exist; a missing inboxMessages object throws instead of returning
                // null.
                object _this2 = this.inbox.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("inboxMessages") )) )}));
                if ((_this2 == default(object))) {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/InboxHandler.hx:27: characters 17-63)");
                }
                
                // An id with no stored message yields Reflect.field's null rather than an error.
                return global::haxe.root.Reflect.field(_this2, ((string) (id) ));
            }
        }
        
        public virtual void addMessage(object message) {
            unchecked {
                // Keyed by message.id converted to a string; a message whose id is already present
                // replaces the stored one.
                this.inbox.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("inboxMessages") )) ), ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(message, "id", 23515, true))) )}), ((object) (message) ));
            }
        }
        
        /// <summary>
        /// Reflective setter; only inbox is handled here.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1041440582:
                    {
                        // The value is cast to InboxModule, so an object of an unrelated type
                        // fails the cast.
                        this.inbox = ((global::evtedor.modules.InboxModule) (@value) );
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
                // Returns closures bound to this for addMessage, getMessageById and useResult, and
                // the inbox module for its hash; other hashes go to the base class.
                switch (hash) {
                    case 26960294:
                    {
                        return new global::haxe.lang.Closure(this, "addMessage", 26960294);
                    }
                    
                    case 2074582531:
                    {
                        return new global::haxe.lang.Closure(this, "getMessageById", 2074582531);
                    }
                    
                    case 1057945732:
                    {
                        return new global::haxe.lang.Closure(this, "useResult", 1057945732);
                    }
                    
                    case 1041440582:
                    {
                        return this.inbox;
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
                // getMessageById is the one branch that returns its result; the void methods break
                // out, and the call yields null.
                switch (hash) {
                    case 26960294:
                    {
                        this.addMessage(((object) (dynargs[0]) ));
                        break;
                    }
                    
                    case 2074582531:
                    {
                        return this.getMessageById(global::haxe.lang.Runtime.toString(dynargs[0]));
                    }
                    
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
                // Lists inbox, not context, as this handler's own field.
                baseArr.push("inbox");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
