/*
 * Records that an invited player reached the rewarded level by changing that player's entry under
 * self.invites.users from 0 to 1, unless enough invited players are already marked. useResult
 * takes userId from the incoming data and passes it to onInvitedPlayerReachedLevel. That method
 * reads the users map from context.storage and rejects a missing map, a missing player, or a
 * player whose value is not 0. It then counts entries holding 1 or 2 and compares the count with
 * the invites.maxCount definition. The 0 it requires is the value
 * InviteRegisterRewardServiceHandler in this document writes. The remaining members let the Haxe
 * runtime read, set and call fields by hash.
 */
namespace evtedor.services {
    public class InviteLevelRewardServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public InviteLevelRewardServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        public InviteLevelRewardServiceHandler(global::evtedor.Context ctx) {
            unchecked {
                global::evtedor.services.InviteLevelRewardServiceHandler.__hx_ctor_rambo_services_InviteLevelRewardServiceHandler(this, ctx);
            }
        }
        
        public static void __hx_ctor_rambo_services_InviteLevelRewardServiceHandler(global::evtedor.services.InviteLevelRewardServiceHandler __hx_this, global::evtedor.Context ctx) {
            unchecked {
                __hx_this.context = ctx;
            }
        }
        
        
        /// <summary>
        /// Shared context that supplies storage and defs; it is assigned by the constructor or
        /// reflectively through __hx_setField.
        /// </summary>
        public global::evtedor.Context context;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                // Only userId is taken from data; Runtime.toString turns it into the string used
                // as the storage key.
                this.onInvitedPlayerReachedLevel(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "userId", 1106197254, true)));
            }
        }
        
        public virtual void onInvitedPlayerReachedLevel(string userId) {
            unchecked {
                // Fetches the whole map of invited players, keyed by user id, with a numeric
                // status as each value.
                object _this2 = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("invites") )) ), ((string) (((string) ("users") )) )}));
                if ((_this2 == default(object))) {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/InviteLevelRewardServiceHandler.hx:18: characters 20-66)");
                }
                
                // An unknown id throws with a message naming the player, so this method never
                // creates an entry.
                if ((!(global::haxe.root.Reflect.hasField(_this2, ((string) (userId) ))))) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(((string) ("Игрок ") ), ((string) (userId) )), ((string) (" отсутствует в стейте") )));
                }
                
                // Only status 0 can be rewarded; any other value throws, so a second call for the
                // same player fails instead of granting the reward twice.
                if ((global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_this2, ((string) (userId) ))) != 0)) {
                    throw global::haxe.lang.HaxeException.wrap("Невозможно выдать награду за получение игроком уровня. Она ужа выдана или забрана.");
                }
                
                // Counts players already marked 1 or 2; the target player holds 0 at this point
                // and is not counted.
                int friendsWithMaxLevel = 0;
                {
                    int _g = 0;
                    global::haxe.root.Array<string> _g1 = global::haxe.root.Reflect.fields(_this2);
                    while ((_g < _g1.length)) {
                        string friendId = global::haxe.lang.Runtime.toString(_g1[_g]);
                        _g = (_g + 1);
                        // Logs each entry's status through haxe.Log.trace; the log has no effect
                        // on the count.
                        global::haxe.Log.trace.__hx_invoke2_o(((double) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_this2, ((string) (friendId) )))) ), global::haxe.lang.Runtime.undefined, default(double), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"onInvitedPlayerReachedLevel", "rambo.services.InviteLevelRewardServiceHandler", "InviteLevelRewardServiceHandler.hx"}, new int[]{1981972957}, new double[]{27d}));
                        if ((((global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_this2, ((string) (friendId) ))) == 1)) || ((global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(_this2, ((string) (friendId) ))) == 2)))) {
                            friendsWithMaxLevel++;
                        }
                        
                    }
                    
                }
                
                // Cap check against defs invites.maxCount. Example: with maxCount 3 and statuses
                // {a:1, b:2, c:1, d:0}, a call for d counts 3, so the method returns silently and
                // d stays 0. With only a and b marked, the count is 2 and d becomes 1.
                if ((friendsWithMaxLevel >= global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("invites") )) ), ((string) (((string) ("maxCount") )) )}))))) {
                    return ;
                }
                
                // Marks the player as rewarded; a later call for this id hits the non-zero check
                // above and throws.
                this.context.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("invites") )) ), ((string) (((string) ("users") )) ), ((string) (userId) )}), ((object) (1) ));
            }
        }
        
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                // Reflective setter: the one handled case assigns context, and any other hash goes
                // to the base class.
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
                // Reflective getter: the two method hashes return closures bound to this instance,
                // the context hash returns the field, and other hashes fall back to base.
                switch (hash) {
                    case 214741199:
                    {
                        return new global::haxe.lang.Closure(this, "onInvitedPlayerReachedLevel", 214741199);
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
                // Dynamic call dispatch converts arguments from the untyped dynargs array; both
                // methods return nothing, so the call yields null.
                switch (hash) {
                    case 214741199:
                    {
                        this.onInvitedPlayerReachedLevel(global::haxe.lang.Runtime.toString(dynargs[0]));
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
                // Adds context to the reflected field list before the base class appends its own
                // fields.
                baseArr.push("context");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
