/*
 * Starts a retreat. doExecute sets State.instance.retreat, cancels deployment for every squad in
 * State.instance.squads, and calls orderRetreat on each of the first count entries of the
 * attackers collection. If an event handler is set, it then starts the retreat effect at the given
 * point. The position arguments only place the effect; the retreat acts on squads and attackers
 * wherever it was triggered.
 */
namespace evtedor.battle.actions {
    using global::haxe.lang;
    
    public class Retreat : global::evtedor.battle.actions.Action {
        public Retreat(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        public Retreat(string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.actions.Retreat.__hx_ctor_evtedor_battle_actions_Retreat(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Retreat(global::evtedor.battle.actions.Retreat __hx_this, string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
            global::evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int a) {
            #line 7 "evtedor/battle/actions/Retreat.hx"
            // Set first, so it is already true during every cancelDeploy and orderRetreat call
            // below.
            global::evtedor.battle.State.instance.retreat = true;
            #line 8 "evtedor/battle/actions/Retreat.hx"
            {
                #line 8 "evtedor/battle/actions/Retreat.hx"
                int _g = 0;
                #line 8 "evtedor/battle/actions/Retreat.hx"
                // Every squad is cancelled, including squads added by earlier actions. The loop
                // re-reads length on each pass, so squads appended during the loop would also be
                // visited.
                global::haxe.root.Array _g1 = global::evtedor.battle.State.instance.squads;
                #line 8 "evtedor/battle/actions/Retreat.hx"
                while (( _g < _g1.length )) {
                    global::evtedor.battle.Squad squad = ((global::evtedor.battle.Squad) (_g1[_g]) );
                    #line 8 "evtedor/battle/actions/Retreat.hx"
                    _g++;
                    #line 8 "evtedor/battle/actions/Retreat.hx"
                    squad.cancelDeploy();
                }
            }
            #line 9 "evtedor/battle/actions/Retreat.hx"
            {
                #line 9 "evtedor/battle/actions/Retreat.hx"
                // Only the first count entries of units are visited, even if the array is longer.
                // size is read once, so units added to the collection while the loop runs are not
                // ordered to retreat.
                global::evtedor.battle.UnitCollection _obj = global::evtedor.battle.State.instance.attackers;
                #line 9 "evtedor/battle/actions/Retreat.hx"
                int size = _obj.count;
                #line 9 "evtedor/battle/actions/Retreat.hx"
                global::evtedor.battle.entities.Unit[] items = _obj.units;
                #line 9 "evtedor/battle/actions/Retreat.hx"
                {
                    #line 9 "evtedor/battle/actions/Retreat.hx"
                    int _g = 0;
                    #line 9 "evtedor/battle/actions/Retreat.hx"
                    while (( _g < size )) {
                        global::evtedor.battle.entities.Unit unit = items[_g];
                        #line 9 "evtedor/battle/actions/Retreat.hx"
                        _g++;
                        #line 9 "evtedor/battle/actions/Retreat.hx"
                        unit.orderRetreat();
                    }
                }
            }
            #line 12 "evtedor/battle/actions/Retreat.hx"
            if (( global::evtedor.battle.State.instance.eventHandler != null )) {
                #line 13 "evtedor/battle/actions/Retreat.hx"
                // The effect position divides the integer coordinates by 8.
                global::evtedor.battle.Vec2f pos = new global::evtedor.battle.Vec2f(( ((double) (posX) ) / 8 ), ( ((double) (posY) ) / 8 ));
                global::evtedor.battle.IEventHandler _this = global::evtedor.battle.State.instance.eventHandler;
                #line 13 "evtedor/battle/actions/Retreat.hx"
                string id = "startRetreat";
                #line 13 "evtedor/battle/actions/Retreat.hx"
                // nextFxId is advanced only when a handler exists to start the effect.
                int _this1 = global::evtedor.battle.State.instance.nextFxId;
                #line 13 "evtedor/battle/actions/Retreat.hx"
                global::evtedor.battle.State expr = global::evtedor.battle.State.instance;
                #line 13 "evtedor/battle/actions/Retreat.hx"
                int expr1 = _this1;
                #line 13 "evtedor/battle/actions/Retreat.hx"
                expr.nextFxId = ( expr1 + 1 );
                _this.StartFX(id, expr1, this.fxDataProvider, pos, null);
            }
        }
        
        
        /// <summary>
        /// Exposes doExecute as a closure; other hashes fall through to Action.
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
