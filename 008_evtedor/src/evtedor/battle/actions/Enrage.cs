/*
 * Runs an area enrage over time. doExecute plays an "enrage" FX at once and schedules the start
 * after def.delay. The start callback fixes the end time and squared radius, then runs a
 * self-rescheduling tick that advances by def.period until the end time. Each tick collects
 * attackers strictly inside the radius, enrages them (and applies State's enrageBoost when one is
 * set), then schedules a release 100 time units after the next tick time. One-element arrays carry
 * the mutable tick time, the tick function and a distance scratch value between the callbacks.
 */
using System;

namespace evtedor.battle.actions {
    public class Enrage : evtedor.battle.actions.Action {
        
        public Enrage(haxe.lang.EmptyObject empty) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
        }
        
        
        public Enrage(string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
            evtedor.battle.actions.Enrage.__hx_ctor_evtedor_battle_actions_Enrage(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Enrage(evtedor.battle.actions.Enrage __hx_this, string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) {
            evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int squadId) {
            evtedor.battle.actions.Enrage __gthis = this;
            // The effect starts later but the FX below fires now; __gthis lets the scheduled
            // callbacks read def and stats when they run, not when they were scheduled.
            evtedor.battle.State.instance.scheduler.addTimeout(( evtedor.battle.State.instance.time + this.def.delay ), new Enrage_doExecute_15__Fun(posY, posX, __gthis));
            if ((evtedor.battle.State.instance.eventHandler != default(evtedor.battle.IEventHandler))) {
                // The FX takes floating-point coordinates, so the integer position is divided by
                // 8.
                double fposX = ( ((double) (posX) ) / 8 );
                double fposY = ( ((double) (posY) ) / 8 );
                // nextFxId is post-incremented, so each started FX gets a distinct id.
                evtedor.battle.State.instance.eventHandler.StartFX("enrage", evtedor.battle.State.instance.nextFxId++, this.fxDataProvider, new evtedor.battle.Vec2f(fposX, fposY), null);
            }
            
        }
        
        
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
    /// Query callback that gathers attackers whose squared distance to the centre is strictly below
    /// effectRangeSq into the shared units list.
    /// </summary>
    public class Enrage_doExecute_27__Fun : haxe.lang.Function {
        
        public Enrage_doExecute_27__Fun(global::haxe.root.Array units, int[] rangeSq, int posY, int posX, int effectRangeSq) : base(1, 1) {
            this.units = units;
            this.rangeSq = rangeSq;
            this.posY = posY;
            this.posX = posX;
            this.effectRangeSq = effectRangeSq;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            evtedor.battle.entities.Unit unit = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((evtedor.battle.entities.Unit) (__fn_dyn1) ) );
            int dx = unit.posX - this.posX;
            int dy = unit.posY - this.posY;
            // rangeSq is a one-element scratch cell shared with the caller; it ends up holding the
            // last tested squared distance.
            this.rangeSq[0] = ( ( dx * dx ) + ( dy * dy ) );
            if ((this.rangeSq[0] < this.effectRangeSq)) {
                this.units.push(unit);
            }
            
            return ( (double) (this.effectRangeSq) );
        }
        
        
        public global::haxe.root.Array units;
        
        public int[] rangeSq;
        
        public int posY;
        
        public int posX;
        
        public int effectRangeSq;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Release callback for one tick's batch: it calls enrage(false) on each collected unit whose
    /// health is above zero, so units that died in the meantime are skipped.
    /// </summary>
    public class Enrage_doExecute_39__Fun : haxe.lang.Function {
        
        public Enrage_doExecute_39__Fun(global::haxe.root.Array units) : base(0, 0) {
            this.units = units;
        }
        
        
        public override object __hx_invoke0_o() {
            {
                int _g = 0;
                global::haxe.root.Array _g1 = this.units;
                while ((_g < _g1.length)) {
                    evtedor.battle.entities.Unit unit = ((evtedor.battle.entities.Unit) (_g1.__get(_g)) );
                    _g = ( _g + 1 );
                    if ((unit.health > 0)) {
                        unit.enrage(false);
                    }
                    
                }
                
            }
            
            return default(object);
        }
        
        
        public global::haxe.root.Array units;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// The repeating tick; it reaches itself through tick[0] so it can put itself back on the
    /// scheduler.
    /// </summary>
    public class Enrage_doExecute_20__Fun : haxe.lang.Function {
        
        public Enrage_doExecute_20__Fun(haxe.lang.Function[] tick, int posY, int posX, int[] nextTick, int endTime, int effectRangeSq, evtedor.battle.actions.Enrage _gthis) : base(0, 0) {
            this.tick = tick;
            this.posY = posY;
            this.posX = posX;
            this.nextTick = nextTick;
            this.endTime = endTime;
            this.effectRangeSq = effectRangeSq;
            this._gthis = _gthis;
        }
        
        
        public override object __hx_invoke0_o() {
            // nextTick is advanced before use, so both the reschedule and the release timeout
            // refer to the following tick. Example: start 1000, duration 3000 and period 1000 give
            // endTime 4000. Ticks run at 1000, 2000 and 3000; at 3000 the new value 4000 is not
            // below endTime, so no further tick is scheduled.
            this.nextTick[0] += this._gthis.def.period;
            if ((this.nextTick[0] < this.endTime)) {
                evtedor.battle.State.instance.scheduler.addTimeout(this.nextTick[0], this.tick[0]);
            }
            
            int[] rangeSq = new int[1];
            // A fresh list per tick means each release callback only touches units enraged by its
            // own tick.
            global::haxe.root.Array units = new global::haxe.root.Array(new object[]{});
            evtedor.battle.State.instance.attackers.query(this.posX, this.posY, this.effectRangeSq, new Enrage_doExecute_27__Fun(units, rangeSq, this.posY, this.posX, this.effectRangeSq), default(haxe.lang.Function));
            if ((units.length > 0)) {
                // Both branches enrage every collected unit; the second also passes each unit to
                // the shared EnrageBoost.
                if ((evtedor.battle.State.instance.enrageBoost == default(evtedor.battle.actions.EnrageBoost))) {
                    {
                        int _g = 0;
                        while ((_g < units.length)) {
                            evtedor.battle.entities.Unit unit = ((evtedor.battle.entities.Unit) (units.__get(_g++)) );
                            unit.enrage(null);
                        }
                        
                    }
                    
                }
                else {
                    {
                        int _g = 0;
                        global::haxe.root.Array _g1 = units;
                        while ((_g < _g1.length)) {
                            evtedor.battle.entities.Unit unit = ((evtedor.battle.entities.Unit) (_g1.__get(_g)) );
                            _g = ( _g + 1 );
                            unit.enrage(null);
                            evtedor.battle.State.instance.enrageBoost.apply(unit);
                        }
                        
                    }
                    
                }
                
                // Example: a tick at 1000 has already moved nextTick to 2000, so its units are
                // released at 2100, 100 after the next tick time.
                evtedor.battle.State.instance.scheduler.addTimeout(( this.nextTick[0] + 100 ), new Enrage_doExecute_39__Fun(units));
            }
            
            return default(object);
        }
        
        
        public haxe.lang.Function[] tick;
        
        public int posY;
        
        public int posX;
        
        public int[] nextTick;
        
        public int endTime;
        
        public int effectRangeSq;
        
        public evtedor.battle.actions.Enrage _gthis;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Start callback run after def.delay: it reads stats.duration and stats.range at that moment,
    /// builds the tick closure and runs the first tick immediately.
    /// </summary>
    public class Enrage_doExecute_15__Fun : haxe.lang.Function {
        
        public Enrage_doExecute_15__Fun(int posY, int posX, evtedor.battle.actions.Enrage _gthis) : base(0, 0) {
            this.posY = posY;
            this.posX = posX;
            this._gthis = _gthis;
        }
        
        
        public override object __hx_invoke0_o() {
            haxe.lang.Function[] tick = new haxe.lang.Function[1];
            int endTime = ( evtedor.battle.State.instance.time + this._gthis.stats.duration );
            // Starts at the current time; the tick adds one period before it schedules anything.
            int[] nextTick = new int[]{evtedor.battle.State.instance.time};
            int range = this._gthis.stats.range;
            int effectRangeSq = ( range * range );
            tick[0] = new Enrage_doExecute_20__Fun(tick, this.posY, this.posX, nextTick, endTime, effectRangeSq, this._gthis);
            tick[0].__hx_invoke0_o();
            return default(object);
        }
        
        
        public int posY;
        
        public int posX;
        
        public evtedor.battle.actions.Enrage _gthis;
        
    }
    
    
}
