/*
 * Applies a server result saying the player has left or been removed from a clan. useResult
 * compares the clanId in the data with self.clanId in storage. Only on a match does it clear
 * membership, notify the tutorial module, update the per-clan rejoin cooldown, reset clan perk
 * trees, move heroes over the heroPlace limit to storage, push a ClanRemoved client event and drop
 * clan war state. Whatever the membership outcome, a pending join request for the same clan is
 * cleared afterward. Cooldown bookkeeping uses data.rejoinExpireTime, data.warKicked and the
 * clan.kicksForCooldown definition.
 */
namespace evtedor.services {
    public class LeaveClanServiceHandler : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::evtedor.services.IServiceHandler {
        public LeaveClanServiceHandler(global::haxe.lang.EmptyObject empty)
        {
        }
        
        public LeaveClanServiceHandler(global::evtedor.Context ctx) {
            unchecked {
                global::evtedor.services.LeaveClanServiceHandler.__hx_ctor_rambo_services_LeaveClanServiceHandler(this, ctx);
            }
        }
        
        public static void __hx_ctor_rambo_services_LeaveClanServiceHandler(global::evtedor.services.LeaveClanServiceHandler __hx_this, global::evtedor.Context ctx) {
            unchecked {
                __hx_this.context = ctx;
            }
        }
        
        
        /// <summary>
        /// Context giving access to storage, defs, mapStorage and the modules this handler drives.
        /// </summary>
        public global::evtedor.Context context;
        
        public virtual void useResult(double time, object data) {
            unchecked {
                global::evtedor.services.LeaveClanServiceHandler _gthis = this;
                string clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "clanId", 84724049, true));
                // Null when the player is in no clan; a null or different id skips the whole leave
                // block below.
                string selfClanId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanId") )) )})));
                if ((!(string.Equals(((string) (selfClanId) ), ((string) (default(string)) ))))) {
                    if ((string.Equals(((string) (selfClanId) ), ((string) (clanId) )))) {
                        // Membership keys are removed before any module is called, so later calls
                        // see the player as clanless.
                        _gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanId") )) )}));
                        _gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanRole") )) )}));
                        _gthis.context.modules.tutorial.leaveClan();
                        bool isOnCooldown = ((bool) (false) );
                        // Cooldown bookkeeping runs only when the server sends rejoinExpireTime;
                        // without it isOnCooldown stays false and this clan's cooldown entry is
                        // left as is.
                        if (global::haxe.root.Reflect.hasField(data, "rejoinExpireTime")) {
                            double rejoinExpireTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(data, "rejoinExpireTime", 1772236553, true));
                            isOnCooldown = ((bool) (true) );
                            // Starts at 1, so a first kick with no stored history counts as one.
                            int nextKickCount = 1;
                            bool wasKickedFromWarSquad = ((bool) (false) );
                            // warKicked is optional and is treated as false when absent.
                            if (global::haxe.root.Reflect.hasField(data, "warKicked")) {
                                if (global::haxe.root.Reflect.hasField(data, "warKicked")) {
                                    wasKickedFromWarSquad = ((bool) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(data, "warKicked", 1920766189, true))) );
                                }
                                else {
                                    throw global::haxe.lang.HaxeException.wrap("Field \"warKicked\" is missing");
                                }
                                
                            }
                            else {
                                wasKickedFromWarSquad = ((bool) (false) );
                            }
                            
                            // A war-squad kick jumps straight to the threshold, so the comparison
                            // below always takes the cooldown branch.
                            if (wasKickedFromWarSquad) {
                                nextKickCount = ((int) (global::haxe.lang.Runtime.toInt(_gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("clan") )) ), ((string) (((string) ("kicksForCooldown") )) )})))) );
                            }
                            else {
                                // Otherwise the count continues from this clan's stored kickCount,
                                // if an entry exists.
                                object join = _gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanJoinCooldowns") )) ), ((string) (clanId) )}));
                                if ((join != default(object))) {
                                    nextKickCount = ((int) ((((int) (1) ) + ((int) (global::haxe.lang.Runtime.getField_f(join, "kickCount", 1529147177, true)) ))) );
                                }
                                
                            }
                            
                            // Example with kicksForCooldown 3: a stored kickCount of 1 gives 2,
                            // which is below 3, so only kickCount becomes 2. A stored kickCount of
                            // 2 gives 3, so the entry is replaced and the cooldown starts.
                            if ((nextKickCount < global::haxe.lang.Runtime.toInt(_gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("clan") )) ), ((string) (((string) ("kicksForCooldown") )) )}))))) {
                                _gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanJoinCooldowns") )) ), ((string) (clanId) ), ((string) (((string) ("kickCount") )) )}), ((object) (((int) (nextKickCount) )) ));
                            }
                            else {
                                // The replacement object stores rejoinExpireTime under the same
                                // hash used for the time field and 0 under the kickCount hash, so
                                // the kick count restarts once a cooldown is set.
                                _gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanJoinCooldowns") )) ), ((string) (clanId) )}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{1291635725, 1529147177}, new double[]{((double) (rejoinExpireTime) ), ((double) (0) )})) ));
                            }
                            
                        }
                        
                        // Perk trees are reset on every matched clan leave, whether or not a
                        // cooldown was recorded.
                        _gthis.context.modules.clanPerks.resetAllTrees();
                        global::haxe.root.Array<object> heroInstanceIdsToMoveToStorage = new global::haxe.root.Array<object>(new object[]{});
                        // Overflow is placed heroPlace items minus the map limit. For example, 7
                        // placed with a limit of 5 gives 2 heroes to move; 0 or less moves none
                        // and leaves the id list empty.
                        int overflowHeroCount = ((int) (((int) (_gthis.context.mapStorage.countItemsByType(((string) ("heroPlace") ))) - ((int) (_gthis.context.mapStorage.getMapItemLimit(((string) ("heroPlace") ))) )) ));
                        if ((overflowHeroCount > 0)) {
                            // Passes data.time and the overflow count; the returned instance ids
                            // are placed in the client event.
                            heroInstanceIdsToMoveToStorage = _gthis.context.modules.heroes.moveRedundantHeroesToStorage(global::haxe.lang.Runtime.getField_f(data, "time", 1291635725, true), ((int) (overflowHeroCount) ));
                        }
                        
                        // The client event reports whether a rejoin cooldown was set and which
                        // heroes were moved.
                        _gthis.context.storage.changes.push(global::evtedor.core.Change.ClientEvent(((global::evtedor.client.ClientEvent) (global::evtedor.client.ClientEvent.ClanRemoved(((bool) (isOnCooldown) ), ((global::haxe.root.Array) (heroInstanceIdsToMoveToStorage) ))) )));
                        // War squad and first-period state are deleted after the event is queued.
                        _gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanWarSquads") )) )}));
                        _gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanWarFirstPeriod") )) )}));
                    }
                    
                }
                
                // Runs even when the player was not a member, so a pending request to this clan is
                // withdrawn either way; a request to a different clan is kept.
                string joinReqId = global::haxe.lang.Runtime.toString(_gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanRequestId") )) )})));
                if (((!(string.Equals(((string) (joinReqId) ), ((string) (default(string)) )))) && (string.Equals(((string) (joinReqId) ), ((string) (clanId) ))))) {
                    _gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{((string) (((string) ("self") )) ), ((string) (((string) ("clanRequestId") )) )}));
                }
                
            }
        }
        
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            unchecked {
                // Only context is settable here; other hashes reach the base class.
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
                // Exposes useResult as a bound closure and context as a value.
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
                // Calls useResult with dynargs[0] as a double and dynargs[1] as data, then returns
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
