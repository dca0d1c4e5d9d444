/*
 * Runs a smoke cloud. doExecute starts the smoke effect at once and, after def.delay, a setup
 * callback begins a tick loop that lasts stats.duration. Each tick queries defenders and attackers
 * around the point and smokes every unit within stats.range. It also schedules an unsmoke pass for
 * those units 100 after the next tick time. The callbacks share state through one-element arrays
 * (next tick time, the tick function and a distance cell), so each scheduled call sees the updates
 * made by the previous one.
 */
namespace evtedor.battle.actions {
    using global::haxe.lang;
    
    public class Smoke : global::evtedor.battle.actions.Action {
        public Smoke(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        public Smoke(string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.actions.Smoke.__hx_ctor_evtedor_battle_actions_Smoke(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Smoke(global::evtedor.battle.actions.Smoke __hx_this, string name, global::evtedor.battle.ActionDef def, global::evtedor.battle.AbilStats stats) {
            global::evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        /// <summary>
        /// Only the timeout and the effect happen now; no unit is touched until def.delay has
        /// passed.
        /// </summary>
        public override void doExecute(int posX, int posY, int a) {
            global::evtedor.battle.actions.Smoke _gthis = this;
            // The setup time is absolute: State.instance.time plus def.delay.
            global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + this.def.delay ), ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Smoke_doExecute_9__Fun(posY, posX, _gthis)) ));
            #line 38 "evtedor/battle/actions/Smoke.hx"
            if (( global::evtedor.battle.State.instance.eventHandler != null )) {
                #line 39 "evtedor/battle/actions/Smoke.hx"
                global::evtedor.battle.IEventHandler _this = global::evtedor.battle.State.instance.eventHandler;
                #line 39 "evtedor/battle/actions/Smoke.hx"
                string id = "smoke";
                #line 39 "evtedor/battle/actions/Smoke.hx"
                int _this1 = global::evtedor.battle.State.instance.nextFxId;
                #line 39 "evtedor/battle/actions/Smoke.hx"
                global::evtedor.battle.State expr = global::evtedor.battle.State.instance;
                #line 39 "evtedor/battle/actions/Smoke.hx"
                int expr1 = _this1;
                #line 39 "evtedor/battle/actions/Smoke.hx"
                expr.nextFxId = ( expr1 + 1 );
                #line 39 "evtedor/battle/actions/Smoke.hx"
                _this.StartFX(id, expr1, this.fxDataProvider, new global::evtedor.battle.Vec2f(( ((double) (posX) ) / 8 ), ( ((double) (posY) ) / 8 )), null);
            }
        }
        
        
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
    
    /// <summary>
    /// Range filter for defenders. It keeps a unit whose squared distance from the smoke point is
    /// strictly below effectRangeSq, so a unit exactly on the edge is left out. Example: range 10
    /// gives 100, and a unit 6 across and 8 down has 36 + 64 = 100, so it is excluded.
    /// </summary>
    public class Smoke_doExecute_21__Fun : global::haxe.lang.Function {
        public Smoke_doExecute_21__Fun(global::haxe.root.Array<object> units, int[] rangeSq, int posY, int posX, int effectRangeSq) : base(1, 1) {
            this.units = units;
            this.rangeSq = rangeSq;
            this.posY = posY;
            this.posX = posX;
            this.effectRangeSq = effectRangeSq;
        }
        
        
        public global::haxe.root.Array<object> units;
        
        /// <summary>
        /// Shared one-cell value that holds only the last squared distance computed.
        /// </summary>
        public int[] rangeSq;
        
        public int posY;
        
        public int posX;
        
        public int effectRangeSq;
        
        #line 48 "evtedor/battle/actions/Smoke.hx"
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            // Takes the unit from the dynamic argument unless that argument is the runtime's
            // undefined marker.
            global::evtedor.battle.entities.Unit u = ( (( __fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) ) )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
            int _this = u.posX;
            int _this1 = this.posX;
            int @dx = ( _this - _this1 );
            int _this2 = this.posY;
            int _this3 = u.posY;
            int @dy = ( _this2 - _this3 );
            // dy is the point minus the unit, the reverse of dx; the sign is lost once squared.
            this.rangeSq[0] = (( (@dx * @dx) ) + ( (@dy * @dy) ));
            if (( this.rangeSq[0] < this.effectRangeSq )) {
                #line 52 "evtedor/battle/actions/Smoke.hx"
                this.units.push(u);
            }
            // Returns effectRangeSq to the query on every call, whether or not the unit was kept.
            return ((double)(this.effectRangeSq));
        }
        #line default
    }
    
    /// <summary>
    /// Same filter for attackers, writing into the same units list and distance cell, so one tick
    /// collects both sides in one list.
    /// </summary>
    public class Smoke_doExecute_27__Fun : global::haxe.lang.Function {
        public Smoke_doExecute_27__Fun(global::haxe.root.Array<object> units, int[] rangeSq, int posY, int posX, int effectRangeSq) : base(1, 1) {
            this.units = units;
            this.rangeSq = rangeSq;
            this.posY = posY;
            this.posX = posX;
            this.effectRangeSq = effectRangeSq;
        }
        
        
        public global::haxe.root.Array<object> units;
        
        public int[] rangeSq;
        
        public int posY;
        
        public int posX;
        
        public int effectRangeSq;
        
        #line 56 "evtedor/battle/actions/Smoke.hx"
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            global::evtedor.battle.entities.Unit u = ( (( __fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) ) )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
            int _this = u.posX;
            int _this1 = this.posX;
            int @dx = ( _this - _this1 );
            int _this2 = this.posY;
            int _this3 = u.posY;
            int @dy = ( _this2 - _this3 );
            this.rangeSq[0] = (( (@dx * @dx) ) + ( (@dy * @dy) ));
            if (( this.rangeSq[0] < this.effectRangeSq )) {
                #line 60 "evtedor/battle/actions/Smoke.hx"
                this.units.push(u);
            }
            return ((double)(this.effectRangeSq));
        }
        #line default
    }
    
    /// <summary>
    /// Unsmoke pass for one tick's list: calls smoke(false) only on units whose health is still
    /// above zero.
    /// </summary>
    public class Smoke_doExecute_36__Fun : global::haxe.lang.Function {
        public Smoke_doExecute_36__Fun(global::haxe.root.Array<object> units) : base(0, 0) {
            this.units = units;
        }
        
        
        public global::haxe.root.Array<object> units;
        
        public override object __hx_invoke0_o() {
            {
                int _g = 0;
                global::haxe.root.Array<object> _g1 = this.units;
                while (( _g < _g1.length )) {
                    global::evtedor.battle.entities.Unit u = ((global::evtedor.battle.entities.Unit) (_g1[_g]) );
                    _g++;
                    #line 66 "evtedor/battle/actions/Smoke.hx"
                    if (( u.health > 0 )) {
                        global::evtedor.battle.entities.Unit _this = u;
                        _this.smoke(false);
                    }
                }
            }
            return null;
        }
        
        
    }
    
    /// <summary>
    /// One smoke tick. It advances nextTick by def.period and reschedules itself through tick[0]
    /// while the new time is still before endTime, and only then does this tick's work.
    /// </summary>
    public class Smoke_doExecute_14__Fun : global::haxe.lang.Function {
        public Smoke_doExecute_14__Fun(global::haxe.lang.Function[] tick, int posY, int posX, int[] nextTick, int endTime, int effectRangeSq, global::evtedor.battle.actions.Smoke _gthis) : base(0, 0) {
            this.tick = tick;
            this.posY = posY;
            this.posX = posX;
            this.nextTick = nextTick;
            this.endTime = endTime;
            this.effectRangeSq = effectRangeSq;
            this._gthis = _gthis;
        }
        
        
        public global::haxe.lang.Function[] tick;
        
        public int posY;
        
        public int posX;
        
        public int[] nextTick;
        
        public int endTime;
        
        public int effectRangeSq;
        
        public global::evtedor.battle.actions.Smoke _gthis;
        
        public override object __hx_invoke0_o() {
            #line 45 "evtedor/battle/actions/Smoke.hx"
            int[] _g = this.nextTick;
            // Example: start 0, duration 1000, period 300. Ticks run at 0, 300, 600 and 900. The
            // tick at 900 raises nextTick to 1200, which is not below 1000, so the loop stops.
            // def.period must be positive for the loop to end.
            _g[0] += this._gthis.def.period;
            if (( this.nextTick[0] < this.endTime )) {
                global::evtedor.battle.State.instance.scheduler.addTimeout(this.nextTick[0], this.tick[0]);
            }
            #line 47 "evtedor/battle/actions/Smoke.hx"
            // A new list and distance cell on each tick, so a unit is smoked on a tick only if it
            // is in range at that tick.
            int[] rangeSq = new int[]{default(int)};
            #line 48 "evtedor/battle/actions/Smoke.hx"
            global::haxe.root.Array<object> units = new global::haxe.root.Array<object>(new object[]{});
            global::evtedor.battle.UnitCollection _this = global::evtedor.battle.State.instance.defenders;
            int posX = this.posX;
            int posY = this.posY;
            int effectRangeSq = this.effectRangeSq;
            // Passes the squared range, the same form makeAreaDamage passes to its queries.
            _this.query(posX, posY, effectRangeSq, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Smoke_doExecute_21__Fun(units, rangeSq, posY, posX, effectRangeSq)) ), null);
            #line 55 "evtedor/battle/actions/Smoke.hx"
            global::evtedor.battle.UnitCollection _this1 = global::evtedor.battle.State.instance.attackers;
            int posX1 = this.posX;
            int posY1 = this.posY;
            int effectRangeSq1 = this.effectRangeSq;
            _this1.query(posX1, posY1, effectRangeSq1, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Smoke_doExecute_27__Fun(units, rangeSq, posY1, posX1, effectRangeSq1)) ), null);
            #line 63 "evtedor/battle/actions/Smoke.hx"
            // With nobody in range, no unsmoke pass is scheduled.
            if (( units.length > 0 )) {
                #line 64 "evtedor/battle/actions/Smoke.hx"
                {
                    int _g1 = 0;
                    #line 64 "evtedor/battle/actions/Smoke.hx"
                    while (( _g1 < units.length )) {
                        global::evtedor.battle.entities.Unit u = ((global::evtedor.battle.entities.Unit) (units[_g1]) );
                        _g1++;
                        global::evtedor.battle.entities.Unit _this2 = u;
                        // smoke gets null here and false in the unsmoke pass.
                        _this2.smoke(null);
                    }
                }
                #line 67 "evtedor/battle/actions/Smoke.hx"
                // nextTick has already been advanced, so the unsmoke lands at this tick's time
                // plus period plus 100. With period 300, a unit smoked at tick 0 is released at
                // 400, and tick 300 calls smoke(null) on it again first if it is still in range.
                global::evtedor.battle.State.instance.scheduler.addTimeout(( this.nextTick[0] + 100 ), ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Smoke_doExecute_36__Fun(units)) ));
            }
            return null;
        }
        
        
    }
    
    /// <summary>
    /// Setup callback, run def.delay after doExecute.
    /// </summary>
    public class Smoke_doExecute_9__Fun : global::haxe.lang.Function {
        public Smoke_doExecute_9__Fun(int posY, int posX, global::evtedor.battle.actions.Smoke _gthis) : base(0, 0) {
            this.posY = posY;
            this.posX = posX;
            this._gthis = _gthis;
        }
        
        
        public int posY;
        
        public int posX;
        
        public global::evtedor.battle.actions.Smoke _gthis;
        
        public override object __hx_invoke0_o() {
            global::haxe.lang.Function[] @smokeTicks = new global::haxe.lang.Function[]{default(global::haxe.lang.Function)};
            #line 41 "evtedor/battle/actions/Smoke.hx"
            // End of the loop: current time plus stats.duration.
            int @yEnd = ( global::evtedor.battle.State.instance.time + this._gthis.stats.duration );
            #line 42 "evtedor/battle/actions/Smoke.hx"
            // nextTick starts at the current time. The first tick adds one period before checking,
            // and it smokes units right away.
            int[] @nextTick = new int[]{global::evtedor.battle.State.instance.time};
            int @range = this._gthis.stats.range;
            #line 43 "evtedor/battle/actions/Smoke.hx"
            // Squared once and shared by both queries and both filters; range 10 gives 100.
            int @effectRangeSq = ( @range * @range );
            #line 44 "evtedor/battle/actions/Smoke.hx"
            global::haxe.lang.Function @void = new global::evtedor.battle.actions.Smoke_doExecute_14__Fun(@smokeTicks, posY, posX, @nextTick, @yEnd, @effectRangeSq, this._gthis);
            #line 45 "evtedor/battle/actions/Smoke.hx"
            // The tick needs a reference to itself to reschedule, so it is stored in smokeTicks
            // before its first call.
            @smokeTicks[0] = @void;
            #line 46 "evtedor/battle/actions/Smoke.hx"
            // The first tick runs inside this callback instead of through the scheduler.
            @void.__hx_invoke0_o();
            return null;
        }
        
        
    }
}
