/*
 * Heals attackers near a point over several ticks and, while State.medkitArmor is positive, gives
 * them an armor bonus for as long as each tick reaches them. doExecute splits stats.duration into
 * ticks of def.period, schedules the start after def.delay and plays a "medkit" FX at once. The
 * start callback divides stats.damage evenly across the ticks and runs the first tick immediately.
 * Each tick heals, reschedules itself while ticks remain, and removes the bonus from units it did
 * not reach. One-element arrays share the remaining count, next tick time, tick function and bonus
 * list between the callbacks.
 */
using System;

namespace evtedor.battle.actions {
    public class Medkit : evtedor.battle.actions.Action {
        
        public Medkit(haxe.lang.EmptyObject empty) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
        }
        
        
        public Medkit(string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
            evtedor.battle.actions.Medkit.__hx_ctor_evtedor_battle_actions_Medkit(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Medkit(evtedor.battle.actions.Medkit __hx_this, string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) {
            evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int squadId) {
            evtedor.battle.actions.Medkit __gthis = this;
            // Integer division: duration 5000 with period 1000 gives 5 ticks, and so does 5500. A
            // duration below the period gives 0, which the start callback later divides by.
            int ticksCount = ( this.stats.duration / this.def.period );
            evtedor.battle.State.instance.scheduler.addTimeout(( evtedor.battle.State.instance.time + this.def.delay ), new Medkit_doExecute_13__Fun(ticksCount, posY, posX, __gthis));
            if ((evtedor.battle.State.instance.eventHandler != default(evtedor.battle.IEventHandler))) {
                double fposX = ( ((double) (posX) ) / 8 );
                double fposY = ( ((double) (posY) ) / 8 );
                evtedor.battle.State.instance.eventHandler.StartFX("medkit", evtedor.battle.State.instance.nextFxId++, this.fxDataProvider, new evtedor.battle.Vec2f(fposX, fposY), null);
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
    /// Per-unit heal callback: units strictly inside healRangeSq gain healPerTick health.
    /// </summary>
    public class Medkit_doExecute_20__Fun : haxe.lang.Function {
        
        public Medkit_doExecute_20__Fun(int posY, int posX, int healRangeSq, int healPerTick, global::haxe.root.Array[] affectedUnits) : base(1, 1) {
            this.posY = posY;
            this.posX = posX;
            this.healRangeSq = healRangeSq;
            this.healPerTick = healPerTick;
            this.affectedUnits = affectedUnits;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            evtedor.battle.entities.Unit unit = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((evtedor.battle.entities.Unit) (__fn_dyn1) ) );
            int dx = unit.posX - this.posX;
            int dy = unit.posY - this.posY;
            if (((( dx * dx ) + ( dy * dy )) < this.healRangeSq)) {
                unit.changeHealth(this.healPerTick);
                // The bonus list exists only while armor is positive and is created with the first
                // healed unit; the indexOf check stops a unit from being listed twice and having
                // its bonus stacked.
                if ((evtedor.battle.State.instance.medkitArmor > 0)) {
                    if ((this.affectedUnits[0] == default(global::haxe.root.Array))) {
                        this.affectedUnits[0] = new global::haxe.root.Array(new object[]{unit});
                        unit.armor.addBonus(evtedor.battle.State.instance.medkitArmor, true);
                    }
                    else if ((this.affectedUnits[0].indexOf(unit, null) == -1)) {
                        this.affectedUnits[0].push(unit);
                        unit.armor.addBonus(evtedor.battle.State.instance.medkitArmor, true);
                    }
                    
                    // Refreshed on every heal, including repeat heals; the tick compares this
                    // value with the current time to find units that were not reached.
                    unit.medkitArmorUpdateTime = evtedor.battle.State.instance.time;
                }
                
            }
            
            return ( (double) (this.healRangeSq) );
        }
        
        
        public int posY;
        
        public int posX;
        
        public int healRangeSq;
        
        public int healPerTick;
        
        public global::haxe.root.Array[] affectedUnits;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// One tick: heal, then decrement ticksLeft. While ticks remain it schedules the next tick and
    /// expires bonuses of units not reached; on the last tick it removes every remaining bonus.
    /// </summary>
    public class Medkit_doExecute_18__Fun : haxe.lang.Function {
        
        public Medkit_doExecute_18__Fun(int[] ticksLeft, int[] tickAt, int posY, int posX, haxe.lang.Function[] nextTick, int healPerTick, global::haxe.root.Array[] affectedUnits, evtedor.battle.actions.Medkit _gthis) : base(0, 0) {
            this.ticksLeft = ticksLeft;
            this.tickAt = tickAt;
            this.posY = posY;
            this.posX = posX;
            this.nextTick = nextTick;
            this.healPerTick = healPerTick;
            this.affectedUnits = affectedUnits;
            this._gthis = _gthis;
        }
        
        
        public override object __hx_invoke0_o() {
            int range = this._gthis.stats.range;
            int healRangeSq = ( range * range );
            evtedor.battle.State.instance.attackers.query(this.posX, this.posY, healRangeSq, new Medkit_doExecute_20__Fun(this.posY, this.posX, healRangeSq, this.healPerTick, this.affectedUnits), default(haxe.lang.Function));
            // Pre-decrement: with ticksCount 5, heals happen on the ticks at T, T+period, ...,
            // T+4*period, and the fifth call takes the else branch.
            if ((( --this.ticksLeft[0] ) > 0)) {
                // Each next time is computed from the previous planned time in tickAt, not from
                // State's current time.
                int tat = ( this.tickAt[0] += this._gthis.def.period );
                evtedor.battle.State.instance.scheduler.addTimeout(tat, this.nextTick[0]);
                if ((this.affectedUnits[0] != default(global::haxe.root.Array))) {
                    bool needToCheck = false;
                    {
                        int _g = 0;
                        int _g1 = this.affectedUnits[0].length;
                        while ((_g < _g1)) {
                            int i = _g++;
                            evtedor.battle.entities.Unit unit = ((evtedor.battle.entities.Unit) (this.affectedUnits[0].__get(i)) );
                            // This runs after the heal query, so units healed this tick carry the
                            // current time and keep their bonus; only units this tick did not
                            // reach lose it.
                            if ((unit.medkitArmorUpdateTime < evtedor.battle.State.instance.time)) {
                                unit.armor.removeBonus(evtedor.battle.State.instance.medkitArmor, true);
                                // Entries are nulled rather than removed so the indices stay
                                // stable during this loop; the list is compacted below.
                                this.affectedUnits[0].__set(i, null);
                                needToCheck = true;
                            }
                            
                        }
                        
                    }
                    
                    if (needToCheck) {
                        global::haxe.root.Array newAffectedUnits = new global::haxe.root.Array(new object[]{});
                        {
                            int _g = 0;
                            while ((_g < this.affectedUnits[0].length)) {
                                evtedor.battle.entities.Unit unit = ((evtedor.battle.entities.Unit) (this.affectedUnits[0].__get(_g)) );
                                _g = ( _g + 1 );
                                if ((unit != default(evtedor.battle.entities.Unit))) {
                                    newAffectedUnits.push(unit);
                                }
                                
                            }
                            
                        }
                        
                        // Replaces the shared list; the heal callback reads affectedUnits[0]
                        // afresh on the next tick.
                        this.affectedUnits[0] = newAffectedUnits;
                    }
                    
                }
                
            }
            else if ((this.affectedUnits[0] != default(global::haxe.root.Array))) {
                {
                    // Final tick: every unit still listed loses its bonus, including units healed
                    // on this very tick.
                    int _g = 0;
                    while ((_g < this.affectedUnits[0].length)) {
                        int i = _g++;
                        ((evtedor.battle.entities.Unit) (this.affectedUnits[0].__get(i)) ).armor.removeBonus(evtedor.battle.State.instance.medkitArmor, true);
                    }
                    
                }
                
            }
            
            return default(object);
        }
        
        
        public int[] ticksLeft;
        
        public int[] tickAt;
        
        public int posY;
        
        public int posX;
        
        public haxe.lang.Function[] nextTick;
        
        public int healPerTick;
        
        public global::haxe.root.Array[] affectedUnits;
        
        public evtedor.battle.actions.Medkit _gthis;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Start callback. Example: damage 500 over 5 ticks gives healPerTick 100; any remainder from
    /// the integer division is never healed.
    /// </summary>
    public class Medkit_doExecute_13__Fun : haxe.lang.Function {
        
        public Medkit_doExecute_13__Fun(int ticksCount, int posY, int posX, evtedor.battle.actions.Medkit _gthis) : base(0, 0) {
            this.ticksCount = ticksCount;
            this.posY = posY;
            this.posX = posX;
            this._gthis = _gthis;
        }
        
        
        public override object __hx_invoke0_o() {
            int[] ticksLeft = new int[]{this.ticksCount};
            int[] tickAt = new int[]{evtedor.battle.State.instance.time};
            // ticksCount must be above zero, or this integer division throws.
            int healPerTick = ( this._gthis.stats.damage / this.ticksCount );
            global::haxe.root.Array[] affectedUnits = new global::haxe.root.Array[1];
            haxe.lang.Function[] nextTick = new haxe.lang.Function[1];
            // nextTick holds the tick function so the tick can reschedule itself.
            nextTick[0] = new Medkit_doExecute_18__Fun(ticksLeft, tickAt, this.posY, this.posX, nextTick, healPerTick, affectedUnits, this._gthis);
            nextTick[0].__hx_invoke0_o();
            return default(object);
        }
        
        
        public int ticksCount;
        
        public int posY;
        
        public int posX;
        
        public evtedor.battle.actions.Medkit _gthis;
        
    }
    
    
}
