/*
 * Two deferred steps of one napalm explosion, chained through the State scheduler. The first step
 * is scheduled per point. It schedules the second step and, if an event handler is set, starts the
 * explosion effect. The second step applies the area damage at the same point.
 */
namespace evtedor.battle.actions {
    using global::System;
    
    /// <summary>
    /// Reads range, damage and damageSource from the action when it runs rather than when it is
    /// scheduled, so any changes made in between are used.
    /// </summary>
    public class Napalm_doExecute_33__Fun : global::haxe.lang.Function {
        public Napalm_doExecute_33__Fun(int tgtY, int tgtX, global::evtedor.battle.actions.Napalm _gthis) : base(0, 0) {
            this.tgtY = tgtY;
            this.tgtX = tgtX;
            this._gthis = _gthis;
        }
        
        
        public int tgtY;
        
        public int tgtX;
        
        public global::evtedor.battle.actions.Napalm _gthis;
        
        public override object __hx_invoke0_o() {
            #line 30 "evtedor/battle/actions/Napalm.hx"
            global::evtedor.battle.actions.Utils.makeAreaDamage(this.tgtX, this.tgtY, this._gthis.stats.range, this._gthis.stats.damage, this._gthis.def.damageSource);
            return null;
        }
        
        
    }
    
    /// <summary>
    /// shotAt receives the absolute shot time from doExecute, so the damage timeout lands def.delay
    /// after this callback's own scheduled time.
    /// </summary>
    public class Napalm_doExecute_31__Fun : global::haxe.lang.Function {
        public Napalm_doExecute_31__Fun(int tgtY, int tgtX, global::evtedor.battle.Vec2f t, int shotAt, global::evtedor.battle.actions.Napalm _gthis) : base(0, 0) {
            this.tgtY = tgtY;
            this.tgtX = tgtX;
            this.t = t;
            this.shotAt = shotAt;
            this._gthis = _gthis;
        }
        
        
        public int tgtY;
        
        public int tgtX;
        
        public global::evtedor.battle.Vec2f t;
        
        public int shotAt;
        
        public global::evtedor.battle.actions.Napalm _gthis;
        
        public override object __hx_invoke0_o() {
            #line 26 "evtedor/battle/actions/Napalm.hx"
            // The damage is scheduled before the effect starts, and it is scheduled even when no
            // event handler is set.
            global::evtedor.battle.State.instance.scheduler.addTimeout(( this.shotAt + this._gthis.def.delay ), ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Napalm_doExecute_33__Fun(this.tgtY, this.tgtX, this._gthis)) ));
            #line 31 "evtedor/battle/actions/Napalm.hx"
            if (( global::evtedor.battle.State.instance.eventHandler != null )) {
                global::evtedor.battle.IEventHandler _this = global::evtedor.battle.State.instance.eventHandler;
                #line 31 "evtedor/battle/actions/Napalm.hx"
                string id = "napalmExplosion";
                #line 31 "evtedor/battle/actions/Napalm.hx"
                int _this1 = global::evtedor.battle.State.instance.nextFxId;
                #line 31 "evtedor/battle/actions/Napalm.hx"
                global::evtedor.battle.State expr = global::evtedor.battle.State.instance;
                #line 31 "evtedor/battle/actions/Napalm.hx"
                int expr1 = _this1;
                #line 31 "evtedor/battle/actions/Napalm.hx"
                expr.nextFxId = ( expr1 + 1 );
                // Uses the scaled position t captured when scheduling; tgtX and tgtY stay as
                // integer coordinates for the damage call.
                _this.StartFX(id, expr1, this._gthis.fxDataProvider, this.t, null);
            }
            #line 31 "evtedor/battle/actions/Napalm.hx"
            return null;
        }
        
        
    }
}
