/*
 * Applies a temporary effect of kind 1, lasting stats.duration, around a point after def.delay.
 * doExecute schedules the work and plays a "freeze" FX at once. The scheduled callback runs three
 * spatial queries, over objects, defenders and attackers, each with its own callback and radius,
 * and collects the targets into two lists. Objects must be effect receivers, defenders are
 * measured by distance minus half their cell footprint, and attackers by plain squared distance.
 * Effects are applied only after all three queries finish.
 */
using System;

namespace evtedor.battle.actions {
    public class Freeze : evtedor.battle.actions.Action {
        
        public Freeze(haxe.lang.EmptyObject empty) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
        }
        
        
        public Freeze(string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) : base(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) )) {
            evtedor.battle.actions.Freeze.__hx_ctor_evtedor_battle_actions_Freeze(this, name, def, stats);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Freeze(evtedor.battle.actions.Freeze __hx_this, string name, evtedor.battle.ActionDef def, evtedor.battle.AbilStats stats) {
            evtedor.battle.actions.Action.__hx_ctor_evtedor_battle_actions_Action(__hx_this, name, def, stats);
        }
        
        
        public override void doExecute(int posX, int posY, int squadId) {
            evtedor.battle.actions.Freeze __gthis = this;
            // __gthis is captured so that stats and def are read when the callback runs.
            evtedor.battle.State.instance.scheduler.addTimeout(( evtedor.battle.State.instance.time + this.def.delay ), new Freeze_doExecute_14__Fun(posY, posX, __gthis));
            if ((evtedor.battle.State.instance.eventHandler != default(evtedor.battle.IEventHandler))) {
                // The integer position is divided by 8 to give floating-point FX coordinates.
                double fposX = ( ((double) (posX) ) / 8 );
                double fposY = ( ((double) (posY) ) / 8 );
                evtedor.battle.State.instance.eventHandler.StartFX("freeze", evtedor.battle.State.instance.nextFxId++, this.fxDataProvider, new evtedor.battle.Vec2f(fposX, fposY), null);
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
    /// Object-query callback: only objects implementing EffectReceiver count, and they are kept
    /// when pointDistSq is strictly below the first constructor argument. The caller passes range
    /// squared there, and (range + 8) squared as the returned query value.
    /// </summary>
    public class Freeze_doExecute_22__Fun : haxe.lang.Function {
        
        public Freeze_doExecute_22__Fun(int shockRangeSq, int[] rangeSq, int queryRangeSq, int posY, int posX, global::haxe.root.Array buildings) : base(1, 1) {
            this.shockRangeSq = shockRangeSq;
            this.rangeSq = rangeSq;
            this.queryRangeSq = queryRangeSq;
            this.posY = posY;
            this.posX = posX;
            this.buildings = buildings;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            evtedor.battle.entities.MapObject obj1 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((evtedor.battle.entities.MapObject) (((object) (__fn_float1) ))) : ((evtedor.battle.entities.MapObject) (__fn_dyn1) ) );
            if ((((object) (obj1) ) is evtedor.battle.effects.EffectReceiver)) {
                // Writes into the one-element scratch cell shared with the other two callbacks of
                // the same pulse.
                this.rangeSq[0] = obj1.pointDistSq(this.posX, this.posY);
                if ((this.rangeSq[0] < this.shockRangeSq)) {
                    this.buildings.push(((evtedor.battle.effects.EffectReceiver) (((object) (obj1) )) ));
                }
                
            }
            
            return ( (double) (this.queryRangeSq) );
        }
        
        
        public int shockRangeSq;
        
        public int[] rangeSq;
        
        public int queryRangeSq;
        
        public int posY;
        
        public int posX;
        
        public global::haxe.root.Array buildings;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Defender callback with two tests. Squared distance must not exceed unitQueryRangeSq, and
    /// then the whole-number distance minus half of cellSize * 4 must not exceed stats.range.
    /// Example: range 40, cellSize 2 and distance 43 give 43 - 4 = 39, so the unit is kept even
    /// though its centre lies outside range.
    /// </summary>
    public class Freeze_doExecute_31__Fun : haxe.lang.Function {
        
        public Freeze_doExecute_31__Fun(global::haxe.root.Array units, int unitQueryRangeSq, int[] rangeSq, int posY, int posX, evtedor.battle.actions.Freeze _gthis) : base(1, 1) {
            this.units = units;
            this.unitQueryRangeSq = unitQueryRangeSq;
            this.rangeSq = rangeSq;
            this.posY = posY;
            this.posX = posX;
            this._gthis = _gthis;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            evtedor.battle.entities.Unit unit = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((evtedor.battle.entities.Unit) (__fn_dyn1) ) );
            int dx = unit.posX - this.posX;
            int dy = unit.posY - this.posY;
            this.rangeSq[0] = ( ( dx * dx ) + ( dy * dy ) );
            if ((this.rangeSq[0] > this.unitQueryRangeSq)) {
                return ( (double) (this.unitQueryRangeSq) );
            }
            
            // Sqrt is truncated to int before the floating-point subtraction, so a distance of
            // 43.9 counts as 43.
            if ((((int) (global::System.Math.Sqrt(((double) (this.rangeSq[0]) ))) ) - ( ( unit.def.cellSize * 4 ) / 2.0 ) > this._gthis.stats.range)) {
                return ( (double) (this.unitQueryRangeSq) );
            }
            
            this.units.push(unit);
            return ( (double) (this.unitQueryRangeSq) );
        }
        
        
        public global::haxe.root.Array units;
        
        public int unitQueryRangeSq;
        
        public int[] rangeSq;
        
        public int posY;
        
        public int posX;
        
        public evtedor.battle.actions.Freeze _gthis;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Attacker callback: keeps units strictly inside shockRangeSq, which the caller sets to range
    /// squared, in the same units list as the defenders.
    /// </summary>
    public class Freeze_doExecute_41__Fun : haxe.lang.Function {
        
        public Freeze_doExecute_41__Fun(global::haxe.root.Array units, int shockRangeSq, int[] rangeSq, int posY, int posX) : base(1, 1) {
            this.units = units;
            this.shockRangeSq = shockRangeSq;
            this.rangeSq = rangeSq;
            this.posY = posY;
            this.posX = posX;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            evtedor.battle.entities.Unit unit = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((evtedor.battle.entities.Unit) (__fn_dyn1) ) );
            int dx = unit.posX - this.posX;
            int dy = unit.posY - this.posY;
            this.rangeSq[0] = ( ( dx * dx ) + ( dy * dy ) );
            if ((this.rangeSq[0] < this.shockRangeSq)) {
                this.units.push(unit);
            }
            
            return ( (double) (this.shockRangeSq) );
        }
        
        
        public global::haxe.root.Array units;
        
        public int shockRangeSq;
        
        public int[] rangeSq;
        
        public int posY;
        
        public int posX;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Scheduled body: derives three radii from stats.range and runs the queries in the order
    /// objects, defenders, attackers.
    /// </summary>
    public class Freeze_doExecute_14__Fun : haxe.lang.Function {
        
        public Freeze_doExecute_14__Fun(int posY, int posX, evtedor.battle.actions.Freeze _gthis) : base(0, 0) {
            this.posY = posY;
            this.posX = posX;
            this._gthis = _gthis;
        }
        
        
        public override object __hx_invoke0_o() {
            // Example: range 40 gives shockRange 48 (2304 squared), debuffRange 60 (3600 squared)
            // and rangeSq 1600.
            int shockRange = ( this._gthis.stats.range + 8 );
            int shockRangeSq = ( shockRange * shockRange );
            int debuffRange = ( this._gthis.stats.range + 20 );
            int unitQueryRangeSq = ( debuffRange * debuffRange );
            int range = this._gthis.stats.range;
            int rangeSq = ( range * range );
            // Scratch cell written by all three callbacks; nothing in this method reads it back.
            int[] rangeSq1 = new int[1];
            global::haxe.root.Array buildings = new global::haxe.root.Array(new object[]{});
            global::haxe.root.Array units = new global::haxe.root.Array(new object[]{});
            // Arguments follow the callback's constructor order, so range squared is the building
            // cutoff, while shockRangeSq serves only as query radius and return value.
            evtedor.battle.State.instance.objects.query(this.posX, this.posY, shockRangeSq, new Freeze_doExecute_22__Fun(rangeSq, rangeSq1, shockRangeSq, this.posY, this.posX, buildings), default(haxe.lang.Function));
            evtedor.battle.State.instance.defenders.query(this.posX, this.posY, unitQueryRangeSq, new Freeze_doExecute_31__Fun(units, unitQueryRangeSq, rangeSq1, this.posY, this.posX, this._gthis), default(haxe.lang.Function));
            evtedor.battle.State.instance.attackers.query(this.posX, this.posY, rangeSq, new Freeze_doExecute_41__Fun(units, rangeSq, rangeSq1, this.posY, this.posX), default(haxe.lang.Function));
            // The outer check only skips the loops when nothing was found; the loops would do no
            // work on empty lists anyway.
            if ((buildings.length > 0 || units.length > 0)) {
                {
                    int _g = 0;
                    while ((_g < buildings.length)) {
                        evtedor.battle.effects.EffectReceiver building = ((evtedor.battle.effects.EffectReceiver) (buildings.__get(_g++)) );
                        // Buildings and units receive the same effect kind and duration.
                        building.applyEffect(evtedor.battle.effects.Effect.Temporary(1, this._gthis.stats.duration));
                    }
                    
                }
                
                {
                    int _g = 0;
                    while ((_g < units.length)) {
                        evtedor.battle.entities.Unit unit = ((evtedor.battle.entities.Unit) (units.__get(_g++)) );
                        unit.applyEffect(evtedor.battle.effects.Effect.Temporary(1, this._gthis.stats.duration));
                    }
                    
                }
                
            }
            
            return default(object);
        }
        
        
        public int posY;
        
        public int posX;
        
        public evtedor.battle.actions.Freeze _gthis;
        
    }
    
    
}
