/*
 * Holds the tuning for an artillery boost (a stackable miss-chance effect, a range and a
 * duration), plus two one-argument callbacks that apply an effect to targets near a point. Each
 * callback captures the centre, squared radii and the effect when it is constructed. It is then
 * invoked with one candidate at a time and decides by squared distance whether to apply the
 * effect. The stats object also exposes its three fields through the string-hash field accessors
 * used for dynamic access.
 */
using System;

namespace evtedor.battle.actions {
    /// <summary>
    /// Callback that narrows map objects to turrets. Non-turret objects are ignored, and a turret
    /// receives the captured effect only when its pointDistSq to (posX, posY) is within
    /// effectRangeSq, inclusive.
    /// </summary>
    public class Artillery_applyArtilleryBoostMissChance_51__Fun : haxe.lang.Function {
        
        /// <summary>
        /// base(1, 1) declares a one-argument function; the captured centre, radii and effect stay
        /// fixed for the callback's lifetime.
        /// </summary>
        public Artillery_applyArtilleryBoostMissChance_51__Fun(int queryRangeSq, int posY, int posX, int effectRangeSq, evtedor.battle.effects.Effect effect) : base(1, 1) {
            this.queryRangeSq = queryRangeSq;
            this.posY = posY;
            this.posX = posX;
            this.effectRangeSq = effectRangeSq;
            this.effect = effect;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            // The candidate arrives either as an object or, when the dynamic slot holds
            // Runtime.undefined, in the float slot, which is boxed and cast; both paths end as a
            // MapObject.
            evtedor.battle.entities.MapObject obj1 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((evtedor.battle.entities.MapObject) (((object) (__fn_float1) ))) : ((evtedor.battle.entities.MapObject) (__fn_dyn1) ) );
            {
                evtedor.battle.entities.objects.Turret turret;
                // The as-cast yields null for any non-Turret, so such objects fall through without
                // effect.
                if (((turret = ( ((object) (obj1) ) as evtedor.battle.entities.objects.Turret ) )) != default(evtedor.battle.entities.objects.Turret)) {
                    // The test uses effectRangeSq, not queryRangeSq, so the radius checked here
                    // can differ from the value the callback returns.
                    if (turret.pointDistSq(this.posX, this.posY) <= this.effectRangeSq) {
                        turret.applyEffect(this.effect);
                    }
                    
                }
                
            }
            
            // Every path returns queryRangeSq as a double, whether or not an effect was applied.
            return ( (double) (this.queryRangeSq) );
        }
        
        
        public int queryRangeSq;
        
        public int posY;
        
        public int posX;
        
        public int effectRangeSq;
        
        public evtedor.battle.effects.Effect effect;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// Unit counterpart of the turret callback: it computes squared Euclidean distance itself and
    /// compares it with queryRangeSq, inclusive. Example: unit at (13, 14) and centre (10, 10) give
    /// 9 + 16 = 25, which passes when queryRangeSq is 25.
    /// </summary>
    public class Artillery_applyArtilleryBoostMissChance_62__Fun : haxe.lang.Function {
        
        public Artillery_applyArtilleryBoostMissChance_62__Fun(int queryRangeSq, int posY, int posX, evtedor.battle.effects.Effect effect) : base(1, 1) {
            this.queryRangeSq = queryRangeSq;
            this.posY = posY;
            this.posX = posX;
            this.effect = effect;
        }
        
        
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            evtedor.battle.entities.Unit unit = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((evtedor.battle.entities.Unit) (((object) (__fn_float1) ))) : ((evtedor.battle.entities.Unit) (__fn_dyn1) ) );
            int dx = unit.posX - this.posX;
            int dy = unit.posY - this.posY;
            if (((dx * dx) + (dy * dy)) <= this.queryRangeSq) {
                unit.applyEffect(this.effect);
            }
            
            return ( (double) (this.queryRangeSq) );
        }
        
        
        public int queryRangeSq;
        
        public int posY;
        
        public int posX;
        
        public evtedor.battle.effects.Effect effect;
        
    }
    
    
}


namespace evtedor.battle.actions {
    /// <summary>
    /// The miss-chance effect is built once in the constructor, so the chance can only change later
    /// by replacing effect itself.
    /// </summary>
    public class ArtilleryBoostStats : haxe.lang.HxObject {
        
        /// <summary>
        /// Leaves every field at its default: effect null, range and duration zero.
        /// </summary>
        public ArtilleryBoostStats(haxe.lang.EmptyObject empty) {
        }
        
        
        public ArtilleryBoostStats(int chance, int duration, int range) {
            evtedor.battle.actions.ArtilleryBoostStats.__hx_ctor_evtedor_battle_actions_ArtilleryBoostStats(this, chance, duration, range);
        }
        
        
        /// <summary>
        /// Shared body of the public constructor; chance is not stored, only the StackableEffect
        /// built from it.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_actions_ArtilleryBoostStats(evtedor.battle.actions.ArtilleryBoostStats __hx_this, int chance, int duration, int range) {
            __hx_this.range = range;
            __hx_this.duration = duration;
            __hx_this.effect = evtedor.battle.effects.StackableEffect.MissChance(chance);
        }
        
        
        /// <summary>
        /// Numeric setter: each recognised hash truncates the double into an int field, and any
        /// other hash goes to the base class.
        /// </summary>
        public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
            switch (hash) {
                case 344854356:
                {
                    this.duration = ((int) (value) );
                    return value;
                }
                
                
                case 1679795645:
                {
                    this.range = ((int) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField_f(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Object setter: one case casts the value to StackableEffect and the two int cases convert
        /// with Runtime.toInt; unknown hashes go to the base class. The caller gets back the value
        /// passed in, not the converted one.
        /// </summary>
        public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 1621318289:
                    {
                        this.effect = ((evtedor.battle.effects.StackableEffect) (@value) );
                        return @value;
                    }
                    
                    
                    case 344854356:
                    {
                        this.duration = ((int) (global::haxe.lang.Runtime.toInt(@value)) );
                        return @value;
                    }
                    
                    
                    case 1679795645:
                    {
                        this.range = ((int) (global::haxe.lang.Runtime.toInt(@value)) );
                        return @value;
                    }
                    
                    
                    default:
                    {
                        return base.__hx_setField(field, hash, @value, handleProperties);
                    }
                    
                }
                
            }
        }
        
        
        /// <summary>
        /// Returns the field matching the hash, boxing the ints; other hashes go to the base class
        /// with throwErrors and isCheck unchanged.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 1621318289:
                {
                    return this.effect;
                }
                
                
                case 344854356:
                {
                    return this.duration;
                }
                
                
                case 1679795645:
                {
                    return this.range;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// The float getter covers only the two int fields; any other hash goes to the base class.
        /// </summary>
        public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
            switch (hash) {
                case 344854356:
                {
                    return ((double) (this.duration) );
                }
                
                
                case 1679795645:
                {
                    return ((double) (this.range) );
                }
                
                
                default:
                {
                    return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Appends this class's field names before the base class adds its own, so the list runs
        /// from the derived class to the base.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            baseArr.push("effect");
            baseArr.push("duration");
            baseArr.push("range");
            base.__hx_getFields(baseArr);
        }
        
        
        public evtedor.battle.effects.StackableEffect effect;
        
        public int range;
        
        public int duration;
        
    }
}
