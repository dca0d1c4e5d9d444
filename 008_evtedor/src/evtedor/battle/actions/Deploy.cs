/*
 * Deploys squads at a map position and prices that deployment. doExecute does nothing once the
 * battle is in retreat or at its end. Otherwise a negative squadId deploys every squad in
 * State.instance.squads, and any other value is first translated through squadIds into a list
 * index. getCost adds the chosen squad's per-unit deploy cost to the base action cost. Both
 * methods throw for an id missing from squadIds.
 */
using System;

namespace evtedor.battle.actions {
    public class Deploy : evtedor.battle.actions.Action {
        
        public Deploy(haxe.lang.EmptyObject empty) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
        }
        
        
        public Deploy(string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
            evtedor.battle.actions.Deploy.__hx_ctor_evtedor_battle_actions_Deploy(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Deploy(evtedor.battle.actions.Deploy __hx_this, string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) {
            evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int squadId) {
            // Checked first, so no squad is sent after a retreat or once the battle has ended.
            if (( evtedor.battle.State.instance.retreat || evtedor.battle.State.instance.atEndBattle() )) {
                return;
            }
            
            // A negative id selects every squad; each one gets the same position and the action's
            // spread and delay.
            if ((squadId < 0)) {
                {
                    int _g = 0;
                    int _g1 = evtedor.battle.State.instance.squads.length;
                    while ((_g < _g1)) {
                        int id = _g++;
                        ((evtedor.battle.Squad) (evtedor.battle.State.instance.squads.__get(id)) ).deploy(posX, posY, this.def.spread, this.def.delay);
                    }
                    
                }
                
            }
            else {
                // squadIds maps an external squad id to an index into squads; a missing entry
                // comes back null and is rejected before any deploy.
                object obj1 = evtedor.battle.State.instance.squadIds.@get(squadId);
                if (( obj1 == default(object) )) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("invalid squad id: ", global::haxe.lang.Runtime.toString(squadId)));
                }
                
                squadId = global::haxe.lang.Runtime.toInt(obj1);
                ((evtedor.battle.Squad) (evtedor.battle.State.instance.squads.__get(squadId)) ).deploy(posX, posY, this.def.spread, this.def.delay);
            }
            
        }
        
        
        /// <summary>
        /// Example: base cost 50, deployCost 10 and six units give 50 + 10 * 6 = 110. Unlike
        /// doExecute, a negative arg is not special-cased here; it goes through the squadIds lookup
        /// like any other id.
        /// </summary>
        public override int getCost(int arg) {
            int cost = base.getCost(arg);
            object obj1 = evtedor.battle.State.instance.squadIds.@get(arg);
            if (( obj1 == default(object) )) {
                throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("invalid squad id: ", global::haxe.lang.Runtime.toString(arg)));
            }
            
            evtedor.battle.Squad squad = ((evtedor.battle.Squad) (evtedor.battle.State.instance.squads.__get(global::haxe.lang.Runtime.toInt(obj1))) );
            cost = ( cost + ( squad.unitsDef.deployCost * squad.unitsCount ) );
            return cost;
        }
        
        
        /// <summary>
        /// A dynamic lookup of doExecute or getCost returns a closure bound to this instance; other
        /// hashes go to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 1284157930:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, "doExecute", hash)) );
                }
                
                
                case 340225539:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, "getCost", hash)) );
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
    }
    
}
