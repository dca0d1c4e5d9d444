/*
 * Registers a newly invited player by creating that player's entry under self.invites.users with
 * status 0. useResult extracts userId from the incoming data and passes it to
 * onInvitedPlayerRegistered. That method requires the users map to exist and the id to be absent
 * before it writes. The 0 written here is the precondition InviteLevelRewardServiceHandler checks
 * before it sets the entry to 1. The remaining members expose context and both methods to the Haxe
 * runtime's hash-based field access.
 */
namespace evtedor.services {
    public class InviteRegisterRewardServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public InviteRegisterRewardServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        public InviteRegisterRewardServiceHandler(global::evtedor.Context ctx) {
            unchecked {
                global::evtedor.services.InviteRegisterRewardServiceHandler.__hx_ctor_rambo_services_InviteRegisterRewardServiceHandler(this, ctx);
            }
        }
        
        public static void __hx_ctor_rambo_services_InviteRegisterRewardServiceHandler(global::evtedor.services.InviteRegisterRewardServiceHandler __hx_this, global::evtedor.Context ctx) {
            unchecked {
                __hx_this.context = ctx;
            }
        }
        
        
        /// <summary>
        /// Context whose storage holds the invites state; it is assigned in the constructor or
        /// through __hx_setField.
        /// </summary>
        public global::evtedor.Context context;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                // userId is converted with Runtime.toString, so a numeric id becomes its string
                // key.
                this.onInvitedPlayerRegistered(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "userId", 1106197254, true)));
            }
        }
        
        public virtual void onInvitedPlayerRegistered(string userId) {
            unchecked {
                // Loads the invited-players map; a missing map throws instead of being created.
                object _this2 = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("invites") )) ), ((string) (((string) ("users") )) )}));
                if ((_this2 == default(object))) {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/InviteRegisterRewardServiceHandler.hx:19: characters 27-73)");
                }
                
                // Duplicate registration is an error: an id that already has an entry, whatever
                // its status, throws and leaves the stored value unchanged.
                if (global::haxe.root.Reflect.hasField(_this2, ((string) (userId) ))) {
                    throw global::haxe.lang.HaxeException.wrap("Приглашенный игрок уже есть в стейте");
                }
                
                // Writes through the full path, so only this player's key is added and other
                // entries are kept.
                this.context.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("invites") )) ), ((string) (((string) ("users") )) ), ((string) (userId) )}), ((object) (0) ));
            }
        }
        
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                // Only the context branch is handled here; other hashes go to the base class.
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
                // Returns bound closures for the two methods and the context value for its hash.
                switch (hash) {
                    case 2131434367:
                    {
                        return new global::haxe.lang.Closure(this, "onInvitedPlayerRegistered", 2131434367);
                    }
                    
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
                // Converts dynargs before the call: dynargs[0] becomes the time and dynargs[1] is
                // passed as the raw data object.
                switch (hash) {
                    case 2131434367:
                    {
                        this.onInvitedPlayerRegistered(global::haxe.lang.Runtime.toString(dynargs[0]));
                        break;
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
                // Reports context as this object's own field, ahead of the base class fields.
                baseArr.push("context");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
