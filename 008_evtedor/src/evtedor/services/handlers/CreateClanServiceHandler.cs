/*
 * Handles the server's answer to a clan creation request, which is either an error or a result.
 * useResult picks the branch from the name of the first field in data. An error becomes a
 * ClanCreateError client event. A result charges the clan.creationCost definition, stores the new
 * clan id and the leader role under self, and hands the clan info to the clan module. If the
 * player already belongs to a different clan, the result branch instead queues a removeOwnClan
 * server command for the new clan and returns before charging anything. Any other first field
 * throws.
 */
namespace evtedor.services.handlers {
    public class CreateClanServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public CreateClanServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        public CreateClanServiceHandler(global::evtedor.Context ctx) {
            unchecked {
                global::evtedor.services.handlers.CreateClanServiceHandler.__hx_ctor_rambo_services_CreateClanServiceHandler(this, ctx);
            }
        }
        
        public static void __hx_ctor_rambo_services_CreateClanServiceHandler(global::evtedor.services.handlers.CreateClanServiceHandler __hx_this, global::evtedor.Context ctx) {
            unchecked {
                __hx_this.context = ctx;
            }
        }
        
        
        /// <summary>
        /// Context providing storage, defs, serverCommands and the player and clan modules.
        /// </summary>
        public global::evtedor.Context context;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                // Dispatches on the first key returned by Reflect.fields, so data is expected to
                // carry error or result as its leading field.
                switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(data)[0])) {
                    case "error":
                    {
                        string error = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "error", 1932118984, true));
                        // The error text is forwarded to the client unchanged, and storage is not
                        // modified.
                        this.context.storage.changes.push(global::evtedor.core.Change.ClientEvent(((global::evtedor.client.ClientEvent) (global::evtedor.client.ClientEvent.ClanCreateError(((string) (error) ))) )));
                        break;
                    }
                    
                    case "result":
                    {
                        object result = global::haxe.lang.Runtime.getField(data, "result", 142895325, true);
                        // result.clan holds the clan info; its id becomes the new self.clanId.
                        object clanInfo = global::haxe.lang.Runtime.getField(result, "clan", 1103259606, true);
                        string clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanInfo, "id", 23515, true));
                        string selfClanId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanId") )) )})));
                        // These two lines only copy selfClanId, keeping null when the player has
                        // no clan.
                        string _g1 = (!(string.Equals(((string) (selfClanId) ), ((string) (default(string)) ))) ? (((string) (selfClanId) )) : (default(string)) );
                        string _g01 = ((string) (_g1) );
                        // Conflict case: if self.clanId is A and the server created clan B,
                        // removeOwnClan with argument B is queued on serverCommands, and nothing
                        // is spent or stored. A null self.clanId, or one equal to B, continues
                        // below.
                        if (((!(string.Equals(((string) (_g01) ), ((string) (default(string)) )))) && (!(string.Equals(((string) (_g01) ), ((string) (clanId) )))))) {
                            this.context.serverCommands.changes.push(global::evtedor.core.Change.ExecuteServerCommand("removeOwnClan", new global::haxe.root.Array<object>(new object[]{((string) (clanId) )})));
                            return ;
                        }
                        
                        object _g11 = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("clan") )) ), ((string) (((string) ("creationCost") )) )}));
                        // Spending happens before the membership writes; result.spendReal is
                        // passed as the third argument and null as the last.
                        this.context.modules.player.spendResources(_g11, global::evtedor.ResourceChangeReason.ClanCreate, ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(result, "spendReal", 1984962012, true))) ), default(string));
                        this.context.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanId") )) )}), ((object) (((string) (clanId) )) ));
                        // The creator is recorded with the role leader.
                        this.context.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanRole") )) )}), ((object) (((string) ("leader") )) ));
                        // applyClanJoin runs last, after self.clanId and self.clanRole are set;
                        // the false flag is passed as given.
                        this.context.modules.clan.applyClanJoin(clanInfo, ((bool) (false) ));
                        break;
                    }
                    
                    default:
                    {
                        // Any leading key other than error or result is rejected.
                        throw global::haxe.lang.HaxeException.wrap("invalid choice");
                    }
                    
                }
                
            }
        }
        
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    // Only context is handled; other hashes go to the base setter.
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
                // Exposes useResult as a bound closure and context as its value.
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
                // Converts dynargs[0] to a double and passes dynargs[1] as data; the call yields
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
        
        
        public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
            unchecked {
                // Adds context before the base class fields.
                baseArr.push("context");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
