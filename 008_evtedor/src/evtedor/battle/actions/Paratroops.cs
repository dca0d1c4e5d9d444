/*
 * Spawns a paratroop squad at the target point. doExecute builds the squad state and stats from
 * the action's unit key, count and level, and applies the State-wide paratroops damage and health
 * settings. It then appends the squad to State.instance.squads and calls drop on it with the
 * action's timing. If an event handler is set, it also starts the paratroops effect at the scaled
 * point.
 */
namespace evtedor.battle.actions {
    using global::haxe.lang;
    
    public class Paratroops : global::evtedor.battle.actions.Action {
        public Paratroops(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        public Paratroops(string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.actions.Paratroops.__hx_ctor_evtedor_battle_actions_Paratroops(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Paratroops(global::evtedor.battle.actions.Paratroops __hx_this, string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
            global::evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int a) {
            #line 8 "evtedor/battle/actions/Paratroops.hx"
            global::evtedor.battle.SquadState @state = new global::evtedor.battle.SquadState(-1);
            @state.def = this.def.unit;
            @state.count = this.stats.count;
            @state.level = this.stats.level;
            global::evtedor.battle.SquadStats @stats = new global::evtedor.battle.SquadStats();
            // The unit key from the action's definition selects the UnitDef from
            // State.instance.defs.units.
            @stats.unit = new global::evtedor.battle.UnitStats(@state.def, ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.units) )) ).@get(@state.def)) ));
            // Both paratroops modifiers are placed on the unit stats before initUnit is called
            // with the level; the health boost's second argument is passed as 0.
            @stats.unit.damageAttackSlow = global::evtedor.battle.State.instance.paratroopsDamageAttackSlow;
            @stats.unit.healthBoost.addPercentBoost(((int) (global::evtedor.battle.State.instance.paratroopsHealthBonusPercent) ), 0);
            @stats.unit.initUnit(((int) (@state.level) ));
            // The id is the length of squads taken before the push, so it equals the squad's index
            // in that array as long as entries are only appended.
            global::evtedor.battle.Squad @squad = new global::evtedor.battle.Squad(global::evtedor.battle.State.instance.squads.length, @state, @stats);
            global::evtedor.battle.State.instance.squads.push(@squad);
            #line 14 "evtedor/battle/actions/Paratroops.hx"
            // Spread, period and delay come from the action definition; the duration comes from
            // the ability stats.
            @squad.drop(posX, posY, this.def.spread, this.def.period, this.def.delay, this.stats.duration);
            #line 16 "evtedor/battle/actions/Paratroops.hx"
            // An effect id is taken from nextFxId only when a handler exists.
            if (( global::evtedor.battle.State.instance.eventHandler != null )) {
                #line 17 "evtedor/battle/actions/Paratroops.hx"
                global::evtedor.battle.Vec2f pos = new global::evtedor.battle.Vec2f(( ((double) (posX) ) / 8 ), ( ((double) (posY) ) / 8 ));
                global::evtedor.battle.IEventHandler _this = global::evtedor.battle.State.instance.eventHandler;
                #line 17 "evtedor/battle/actions/Paratroops.hx"
                string id = "paratroops";
                #line 17 "evtedor/battle/actions/Paratroops.hx"
                int _this1 = global::evtedor.battle.State.instance.nextFxId;
                #line 17 "evtedor/battle/actions/Paratroops.hx"
                global::evtedor.battle.State expr = global::evtedor.battle.State.instance;
                #line 17 "evtedor/battle/actions/Paratroops.hx"
                int expr1 = _this1;
                #line 17 "evtedor/battle/actions/Paratroops.hx"
                expr.nextFxId = ( expr1 + 1 );
                _this.StartFX(id, expr1, this.fxDataProvider, pos, null);
            }
        }
        
        
        /// <summary>
        /// Exposes doExecute as a closure; other hashes go to Action.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 1284157930:
                {
                    return new global::haxe.lang.Closure(this, "doExecute", 1284157930);
                }
                
                default:
                {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            #line default
        }
        
        
    }
}
