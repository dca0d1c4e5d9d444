/*
 * Defines an action that, when executed, schedules a flare at a grid position for a squad on the
 * shared battle scheduler. doExecute captures the position, squad id and the action itself in a
 * Flare_doExecute_9__Fun; when that fires, it checks whether the battle is ending, maps the squad
 * id through State.instance.squadIds and calls battle.Flare.flare with the action's spread.
 */
using System;

namespace evtedor.battle.actions {
    /// <summary>
    /// Fires a flare for one squad after def.delay.
    /// </summary>
    public class Flare : evtedor.battle.actions.Action {
        
        public Flare(haxe.lang.EmptyObject empty) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
        }
        
        
        public Flare(string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
            evtedor.battle.actions.Flare.__hx_ctor_evtedor_battle_actions_Flare(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Flare(evtedor.battle.actions.Flare __hx_this, string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) {
            evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int squadId) {
            // The action is captured so the delayed call can read def.spread when it fires; the
            // delay, by contrast, is read now, so a delay of 0 schedules for the current time.
            evtedor.battle.actions.Flare __gthis = this;
            // The squad id is checked only when the timeout fires, not when the action is
            // executed.
            evtedor.battle.State.instance.scheduler.addTimeout(( evtedor.battle.State.instance.time + this.def.delay ), new Flare_doExecute_9__Fun(squadId, posY, posX, __gthis));
        }
        
        
        /// <summary>
        /// Exposes doExecute as a closure; other hashes, including getCost, are resolved by Action.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 1284157930:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, "doExecute", hash)) );
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
    }
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Delayed flare. It is skipped if the battle is ending by the time it runs.
    /// </summary>
    public class Flare_doExecute_9__Fun : haxe.lang.Function {
        
        /// <summary>
        /// Position and squad id are copied as ints at execute time; only the action is held by
        /// reference.
        /// </summary>
        public Flare_doExecute_9__Fun(int squadId, int posY, int posX, evtedor.battle.actions.Flare _gthis) : base(0, 0) {
            this.squadId = squadId;
            this.posY = posY;
            this.posX = posX;
            this._gthis = _gthis;
        }
        
        
        public override object __hx_invoke0_o() {
            if ((!(evtedor.battle.State.instance.atEndBattle()))) {
                // An unknown squad id throws at fire time, and the flare receives the mapped
                // index.
                object obj1 = evtedor.battle.State.instance.squadIds.@get(this.squadId);
                // The message carries the raw squad id, not the mapped index.
                if (( obj1 == default(object) )) {
                    throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat("invalid squad id: ", global::haxe.lang.Runtime.toString(this.squadId)));
                }
                
                evtedor.battle.Flare.flare(this.posX, this.posY, global::haxe.lang.Runtime.toInt(obj1), this._gthis.def.spread, this._gthis);
            }
            
            // A no-argument Haxe function must return an object; null stands for no result.
            return default(object);
        }
        
        
        public int squadId;
        
        public int posY;
        
        public int posX;
        
        public evtedor.battle.actions.Flare _gthis;
        
    }
    
    
}
