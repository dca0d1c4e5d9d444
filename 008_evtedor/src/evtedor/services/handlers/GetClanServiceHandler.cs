/*
 * Applies fetched clan data as a join when the reply's purpose is the one
 * JoinClanSuccessServiceHandler puts in its getClan body. useResult checks that purpose and skips
 * data marked removed. Otherwise it passes the data to the clan module's applyClanJoin with the
 * join flag set and queues an updatePlayerClanRating command on that module's context. The
 * remaining methods expose storage, clan and useResult to the Haxe runtime, which finds members by
 * field-name hash.
 */
namespace evtedor.services.handlers {
    /// <summary>
    /// Applies fetched clan data. The only accepted purpose is joinClanSuccess.
    /// </summary>
    public class GetClanServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        /// <summary>
        /// Runs no initialisation, so storage and clan stay null until something assigns them.
        /// Calling useResult before clan is set fails when it reaches the clan module.
        /// </summary>
        public GetClanServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        /// <summary>
        /// Delegates to the static helper, which only stores both references and does nothing else.
        /// </summary>
        public GetClanServiceHandler(global::evtedor.core.DataStorage storage, global::evtedor.modules.ClanModule clan) {
            unchecked {
                global::evtedor.services.handlers.GetClanServiceHandler.__hx_ctor_rambo_services_GetClanServiceHandler(this, storage, clan);
            }
        }
        
        public static void __hx_ctor_rambo_services_GetClanServiceHandler(global::evtedor.services.handlers.GetClanServiceHandler __hx_this, global::evtedor.core.DataStorage storage, global::evtedor.modules.ClanModule clan) {
            unchecked {
                __hx_this.storage = storage;
                __hx_this.clan = clan;
            }
        }
        
        
        public global::evtedor.core.DataStorage storage;
        
        /// <summary>
        /// Supplies applyClanJoin and, through its context, the serverCommands queue that useResult
        /// writes the rating command to.
        /// </summary>
        public global::evtedor.modules.ClanModule clan;
        
        public virtual void useResult(double time, object result) {
            unchecked {
                // Only the first field of "purpose" is inspected, matching the body that
                // JoinClanSuccessServiceHandler builds.
                if (string.Equals(((string) (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(result, "purpose", 1731187102, true))[0])) ), ((string) ("joinClanSuccess") ))) {
                    // When the data is marked removed, the join is skipped and no rating update is
                    // requested. The removed flag is read only if that field exists, so missing
                    // means not removed.
                    if ((((global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(result, "data", 1113806378, true), ((string) ("removed") )))) && (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(result, "data", 1113806378, true), "removed", 1929387936, true))))) {
                        // Nothing is queued or written on this path, so a removed clan leaves
                        // state and the command queue as they were.
                        return ;
                    }
                    
                    // The true flag separates this path from clan creation, which passes false.
                    this.clan.applyClanJoin(global::haxe.lang.Runtime.getField(result, "data", 1113806378, true), ((bool) (true) ));
                    // The rating update is queued only after the join has been applied to state.
                    this.clan.context.serverCommands.changes.push(global::evtedor.core.Change.ExecuteServerCommand("updatePlayerClanRating", new global::haxe.root.Array<object>(new object[]{})));
                }
                else {
                    // Any other purpose is rejected so unknown replies are never applied silently.
                    throw global::haxe.lang.HaxeException.wrap("invalid choice");
                }
                
            }
        }
        
        /// <summary>
        /// Reflective setter. The value is cast to the field's type, so a non-null value of the
        /// wrong type throws InvalidCastException instead of being stored.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    // These two hashes are the same ones __hx_getField uses for storage and clan,
                    // so a value set here is read back there.
                    case 1151917883:
                    {
                        this.storage = ((global::evtedor.core.DataStorage) (@value) );
                        return @value;
                    }
                    
                    
                    case 1103259606:
                    {
                        this.clan = ((global::evtedor.modules.ClanModule) (@value) );
                        return @value;
                    }
                    
                    
                    // Any other hash is passed to the base class, including the one for useResult.
                    default:
                    {
                        return base.__hx_setField(@field, hash, @value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Reflective getter. useResult comes back as a Closure bound to this instance, and the two
        /// fields come back as their current references.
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
                    
                    
                    case 1103259606:
                    {
                        return this.clan;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic entry for useResult. dynargs needs at least two elements: the first is converted
        /// to double as the time and the second is passed on as the reply.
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
                
                // useResult returns nothing, so a dynamic call to it always yields null.
                return null;
            }
        }
        
        
        /// <summary>
        /// Adds this class's field names to baseArr before the base class adds its own, with clan
        /// listed ahead of storage.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array<string> baseArr) {
            unchecked {
                baseArr.push("clan");
                baseArr.push("storage");
                base.__hx_getFields(baseArr);
            }
        }
        
    }
}
