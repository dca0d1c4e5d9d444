/*
 * Base type for a battle action that charges energy, tracks cooldowns and cast counts per
 * argument, and reports each cast. It is built from a name, an ActionDef and an AbilStats, and
 * init folds a level bonus into the stats. execute checks cooldown and energy against the shared
 * State.instance and hands the effect to doExecute, which subclasses override. Only after that
 * does it spend energy and record the next allowed cast time and the cast count, both under the
 * same arg key. The __hx_ methods let the runtime read, write and call these members by name hash.
 */
namespace evtedor.battle.actions {
    public class Action : global::haxe.lang.HxObject {
        
        /// <summary>
        /// Empty-object constructor that skips field setup. Subclasses chain through it and then
        /// run the shared constructor body themselves.
        /// </summary>
        public Action(global::haxe.lang.EmptyObject empty) {
        }
        
        public Action(string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
            unchecked {
                global::evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(this, name, def, stats);
            }
        }
        
        
        /// <summary>
        /// Shared constructor body that subclasses can call from their own constructors.
        /// fxDataProvider is built here from this action, def and stats.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_actions_Action(global::evtedor.battle.actions.Action __hx_this, string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
            unchecked {
                __hx_this.name = name;
                __hx_this.def = def;
                __hx_this.stats = stats;
                __hx_this.fxDataProvider = new global::evtedor.battle.actions.ActionFxDataProvider(__hx_this, def, stats);
            }
        }
        
        
        public string name;
        
        public global::evtedor.battle.ActionDef def;
        
        public global::evtedor.battle.actions.ActionFxDataProvider fxDataProvider;
        
        public global::evtedor.battle.AbilStats stats;
        
        /// <summary>
        /// When def has no level table the call does nothing; otherwise the entry stored for level
        /// is passed to stats.applyBonus.
        /// </summary>
        public virtual void init(int level) {
            unchecked {
                if (( this.def.levels == null )) {
                    return;
                }
                
                global::evtedor.battle.ActionLevelDef lvlDef = ((global::evtedor.battle.ActionLevelDef) (((global::haxe.ds.IntMap) (((object) (this.def.levels) )) ).@get(level)) );
                this.stats.applyBonus(lvlDef);
            }
        }
        
        
        /// <summary>
        /// Cooldown and cast count are kept per arg, so different arg values of the same action do
        /// not share them.
        /// </summary>
        public virtual void execute(int posX, int posY, int arg) {
            unchecked {
                // getCooldown returns the stored earliest next cast time, or 0 if arg was never
                // cast. The cast is refused while that time is later than the current State time;
                // an equal time passes.
                if (( this.getCooldown(arg) > global::evtedor.battle.State.instance.time )) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("action in cooldown: ", this.name), ", arg: "), global::haxe.lang.Runtime.toString(arg)));
                }
                
                int castCount = 0;
                if (((global::haxe.ds.IntMap) (((object) (this.stats.castCount) )) ).exists(arg)) {
                    castCount = global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) (((object) (this.stats.castCount) )) ).@get(arg));
                }
                
                // Cost grows linearly with earlier casts for this arg. Cost 10, costInc 5 and two
                // earlier casts give 10 + 5 * 2 = 20.
                int cost = ( this.def.cost + ( this.def.costInc * castCount ) );
                if (! (global::evtedor.battle.State.instance.isEnoughEnergy(cost)) ) {
                    throw global::haxe.lang.HaxeException.wrap("not enough energy for action!");
                }
                
                // The effect runs before any bookkeeping. If doExecute throws, no energy is spent
                // and neither the cooldown nor the cast count changes.
                this.doExecute(posX, posY, arg);
                // Only after the effect succeeds is energy deducted. Then the next cast time for
                // arg becomes the current time plus stats.cooldown, and its cast count rises by
                // one.
                global::evtedor.battle.State.instance.changeEnergy(-cost);
                ((global::haxe.ds.IntMap) (((object) (this.stats.nextCasts) )) ).@set(arg, ((object) (( global::evtedor.battle.State.instance.time + this.stats.cooldown )) ));
                ((global::haxe.ds.IntMap) (((object) (this.stats.castCount) )) ).@set(arg, ((object) (( castCount + 1 )) ));
                // The handler is optional. When present it receives the name, the position divided
                // by 8, the arg and the next cast time just stored.
                if (( global::evtedor.battle.State.instance.eventHandler != null )) {
                    global::evtedor.battle.State.instance.eventHandler.DoAction(this.name, new global::evtedor.battle.Vec2f(((object) (( ((double) (posX) ) / 8 )) ), ((object) (( ((double) (posY) ) / 8 )) )), arg, global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) (((object) (this.stats.nextCasts) )) ).@get(arg)));
                }
                
            }
        }
        
        
        /// <summary>
        /// Uses the same formula as execute but changes nothing, so callers can read the price of
        /// the next cast without casting.
        /// </summary>
        public virtual int getCost(int arg) {
            unchecked {
                int castCount = 0;
                if (((global::haxe.ds.IntMap) (((object) (this.stats.castCount) )) ).exists(arg)) {
                    castCount = global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) (((object) (this.stats.castCount) )) ).@get(arg));
                }
                
                return ( this.def.cost + ( this.def.costInc * castCount ) );
            }
        }
        
        
        /// <summary>
        /// Returns an absolute time, not a remaining duration. This is the value stored by the last
        /// successful execute for arg, or 0 if arg has never been cast.
        /// </summary>
        public virtual int getCooldown(int arg) {
            unchecked {
                if (((global::haxe.ds.IntMap) (((object) (this.stats.nextCasts) )) ).exists(arg)) {
                    return global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) (((object) (this.stats.nextCasts) )) ).@get(arg));
                }
                
                return 0;
            }
        }
        
        
        /// <summary>
        /// Subclasses supply the actual effect. This base version throws, and execute then leaves
        /// energy, cooldown and count untouched.
        /// </summary>
        public virtual void doExecute(int posX, int posY, int arg) {
            unchecked {
                throw global::haxe.lang.HaxeException.wrap("Not implemented");
            }
        }
        
        
        /// <summary>
        /// Writes the field chosen by its precomputed name hash; hashes not handled here go to the
        /// base implementation.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 67859999:
                    {
                        this.stats = ((global::evtedor.battle.AbilStats) (value) );
                        return value;
                    }
                    
                    
                    case 445421037:
                    {
                        this.fxDataProvider = ((global::evtedor.battle.actions.ActionFxDataProvider) (value) );
                        return value;
                    }
                    
                    
                    case 4995525:
                    {
                        this.def = ((global::evtedor.battle.ActionDef) (value) );
                        return value;
                    }
                    
                    
                    case 1224700491:
                    {
                        this.name = global::haxe.lang.Runtime.toString(value);
                        return value;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_setField(@field, hash, value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Method hashes return a Closure bound to this instance, so the result can be called
        /// later; field hashes return the current value.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1284157930:
                    {
                        return new global::haxe.lang.Closure(this, "doExecute", 1284157930);
                    }
                    
                    
                    case 529927777:
                    {
                        return new global::haxe.lang.Closure(this, "getCooldown", 529927777);
                    }
                    
                    
                    case 340225539:
                    {
                        return new global::haxe.lang.Closure(this, "getCost", 340225539);
                    }
                    
                    
                    case 1275922997:
                    {
                        return new global::haxe.lang.Closure(this, "execute", 1275922997);
                    }
                    
                    
                    case 1169898256:
                    {
                        return new global::haxe.lang.Closure(this, "init", 1169898256);
                    }
                    
                    
                    case 67859999:
                    {
                        return this.stats;
                    }
                    
                    
                    case 445421037:
                    {
                        return this.fxDataProvider;
                    }
                    
                    
                    case 4995525:
                    {
                        return this.def;
                    }
                    
                    
                    case 1224700491:
                    {
                        return this.name;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Dynamic call path. Each argument is converted with Runtime.toInt before the typed call,
        /// and void methods leave the switch and return null.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
            unchecked {
                switch (hash) {
                    case 1284157930:
                    {
                        this.doExecute(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
                        break;
                    }
                    
                    
                    case 529927777:
                    {
                        return this.getCooldown(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
                    }
                    
                    
                    case 340225539:
                    {
                        return this.getCost(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
                    }
                    
                    
                    case 1275922997:
                    {
                        this.execute(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
                        break;
                    }
                    
                    
                    case 1169898256:
                    {
                        this.init(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ));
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
        
        
        /// <summary>
        /// Adds this class's field names to baseArr before the base class appends its own.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("castCount");
                baseArr.push("stats");
                baseArr.push("fxDataProvider");
                baseArr.push("def");
                baseArr.push("name");
                {
                    base.__hx_getFields(baseArr);
                }
            }
        }
        
    }
}
