/*
 * Handles the server's confirmation that the player joined a clan. useResult compares the
 * confirmed clan id with the one already stored. If the player is in a different clan, a
 * leaveFromClan server command is queued. Otherwise the pending clanRequestId is deleted, clanId
 * is written and a getClan service is queued for the user, with a body whose purpose
 * GetClanServiceHandler checks before it applies the join. All three collaborators are supplied at
 * construction, and the other methods map them and useResult to the Haxe runtime's hash-based
 * reflection.
 */
namespace evtedor.services.handlers {
    /// <summary>
    /// Handles the server's confirmation that a join request succeeded. It records the clan id and
    /// then requests the full clan data.
    /// </summary>
    public class JoinClanSuccessServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        /// <summary>
        /// Runs no initialisation, so all three fields are null until assigned, and useResult fails
        /// on its first storage read.
        /// </summary>
        public JoinClanSuccessServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        /// <summary>
        /// The two TransactionManager arguments take different changes: serverCommands gets
        /// leaveFromClan and services gets the getClan request.
        /// </summary>
        public JoinClanSuccessServiceHandler(global::evtedor.core.DataStorage storage, global::evtedor.core.TransactionManager serverCommands, global::evtedor.core.TransactionManager services) {
            unchecked {
                global::evtedor.services.handlers.JoinClanSuccessServiceHandler.__hx_ctor_rambo_services_JoinClanSuccessServiceHandler(this, storage, serverCommands, services);
            }
        }
        
        public static void __hx_ctor_rambo_services_JoinClanSuccessServiceHandler(global::evtedor.services.handlers.JoinClanSuccessServiceHandler __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.core.TransactionManager serverCommands, global::evtedor.core.TransactionManager services) {
            unchecked {
                __hx_this.storage = storage;
                __hx_this.serverCommands = serverCommands;
                __hx_this.services = services;
            }
        }
        
        
        /// <summary>
        /// Holds the player's state under "self". useResult reads clanId and userId from it,
        /// deletes clanRequestId and writes clanId.
        /// </summary>
        public global::evtedor.core.DataStorage storage;
        
        /// <summary>
        /// useResult pushes only the leaveFromClan command here.
        /// </summary>
        public global::evtedor.core.TransactionManager serverCommands;
        
        /// <summary>
        /// useResult pushes only the getClan CreateService change here, and only on the success
        /// path.
        /// </summary>
        public global::evtedor.core.TransactionManager services;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                // The confirmed clan id from the reply. It is compared as a string with the stored
                // id and becomes both the stored value and the getClan body's clan id.
                string clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "clanId", 84724049, true));
                string selfClanId = global::haxe.lang.Runtime.toString(this.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanId") )) )})));
                // Keeps the stored value as it is, null included. Example: stored "c1" with reply
                // "c2" leaves the clan, stored "c2" with reply "c2" continues, and no stored id
                // continues.
                string selfClanId1 = ((string) (((((!(string.Equals(((string) (selfClanId) ), ((string) (default(string)) )))) ? (((string) (selfClanId) )) : (default(string)) ))) ));
                // If the player is already in another clan, the server is told to leave the newly
                // joined one. The pending request and the current clan are left untouched.
                if (((!(string.Equals(((string) (selfClanId1) ), ((string) (default(string)) )))) && (!(string.Equals(((string) (selfClanId1) ), ((string) (clanId) )))))) {
                    // The argument is the reply's clan id, not the stored one, so the clan already
                    // recorded for the player is kept.
                    this.serverCommands.changes.push(global::evtedor.core.Change.ExecuteServerCommand("leaveFromClan", new global::haxe.root.Array<object>(new object[]{((string) (clanId) )})));
                    // Exits before any storage write and before anything is pushed to services, so
                    // no getClan request follows.
                    return ;
                }
                
                // The pending request is cleared before the user id check, so it is gone even if
                // that check throws.
                this.storage._delete(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanRequestId") )) )}));
                // Read after the delete, so a missing user id ends in the throw below with the
                // request already removed and clanId still not written.
                string userId = global::haxe.lang.Runtime.toString(this.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("userId") )) )})));
                // The user id is needed as the owner of the follow-up getClan service.
                if (string.Equals(((string) (userId) ), ((string) (default(string)) ))) {
                    // Nothing here catches this exception, so it reaches the caller of useResult
                    // and neither the clanId write nor the service request happens.
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/services/JoinClanSuccessServiceHandler.hx:20: characters 21-60)");
                }
                
                // Only the clan id is stored here. The clan contents arrive later through
                // GetClanServiceHandler.
                this.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanId") )) )}), ((object) (((string) (clanId) )) ));
                // The body carries purpose joinClanSuccess, which GetClanServiceHandler requires
                // before it applies the join.
                object body = ((object) (new global::haxe.lang.DynamicObject(new int[]{84724049, 1731187102}, new object[]{((string) (clanId) ), new global::haxe.lang.DynamicObject(new int[]{1441899715}, new object[]{((bool) (true) )}, new int[]{}, new double[]{})}, new int[]{}, new double[]{})) );
                // Queued on storage changes, so the request is created as part of this state
                // change.
                this.services.changes.push(global::evtedor.core.Change.CreateService("getClan", "user", userId, body));
            }
        }
        
        /// <summary>
        /// Reflective setter for the three collaborators. Each value is cast to the field's type,
        /// so a non-null value of another type throws InvalidCastException.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1151917883:
                    {
                        this.storage = ((global::evtedor.core.DataStorage) (@value) );
                        return @value;
                    }
                    
                    
                    case 192656043:
                    {
                        this.serverCommands = ((global::evtedor.core.TransactionManager) (@value) );
                        return @value;
                    }
                    
                    
                    case 1699451550:
                    {
                        this.services = ((global::evtedor.core.TransactionManager) (@value) );
                        return @value;
                    }
                    
                    
                    // Any other hash, including the one for useResult, is passed to the base
                    // class.
                    default:
                    {
                        return base.__hx_setField(@field, hash, @value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Reflective getter. useResult is returned as a Closure bound to this instance, and the
        /// fields are returned as their current references, using the same hashes as __hx_setField.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1057945732:
                    {
                        return new global::haxe.lang.Closure(this, "useResult", 1057945732);
                    }
                    
                    case 1151917883:
                    {
                        return this.storage;
                    }
                    
                    
                    case 192656043:
                    {
                        return this.serverCommands;
                    }
                    
                    
                    case 1699451550:
                    {
                        return this.services;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic entry for useResult. dynargs must hold at least two elements: the time, which is
        /// converted to double, and the reply object.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
            unchecked {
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
                
                // useResult is void, so a dynamic call to it always yields null.
                return null;
            }
        }
        
        
        /// <summary>
        /// Adds this class's three field names to baseArr before the base class adds its own.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
            unchecked {
                baseArr.push("services");
                baseArr.push("serverCommands");
                baseArr.push("storage");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
