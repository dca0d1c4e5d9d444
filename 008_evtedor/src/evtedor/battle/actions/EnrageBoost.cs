/*
 * Adds extra effects on top of a unit's enrage: apply gives a unit two temporary effects, of kinds
 * 4 and 5, each lasting duration. The only state is duration, which the constructor sets and the
 * hash-based accessors read and write. A dynamic call through the apply hash is routed to apply,
 * with the first argument cast to Unit.
 */
using System;

namespace evtedor.battle.actions {
    public class EnrageBoost : haxe.lang.HxObject {
        
        /// <summary>
        /// Leaves duration at zero.
        /// </summary>
        public EnrageBoost(haxe.lang.EmptyObject empty) {
        }
        
        
        public EnrageBoost(int duration) {
            evtedor.battle.actions.EnrageBoost.__hx_ctor_evtedor_battle_actions_EnrageBoost(this, duration);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_EnrageBoost(evtedor.battle.actions.EnrageBoost __hx_this, int duration) {
            __hx_this.duration = duration;
        }
        
        
        /// <summary>
        /// Both effects share the same duration, and nothing here checks for existing ones, so
        /// calling apply twice on one unit sends it four effects.
        /// </summary>
        public virtual void apply(evtedor.battle.entities.Unit unit) {
            unit.applyEffect(evtedor.battle.effects.Effect.Temporary(4, this.duration));
            unit.applyEffect(evtedor.battle.effects.Effect.Temporary(5, this.duration));
        }
        
        
        /// <summary>
        /// Numeric writes truncate the double into duration; other hashes go to the base class.
        /// </summary>
        public override double __hx_setField_f(string field, int hash, double @value, bool handleProperties) {
            switch (hash) {
                case 344854356:
                {
                    this.duration = ((int) (value) );
                    return value;
                }
                
                
                default:
                {
                    return base.__hx_setField_f(field, hash, value, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Object writes convert through Runtime.toInt before storing and return the unconverted
        /// value.
        /// </summary>
        public override object __hx_setField(string field, int hash, object @value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    case 344854356:
                    {
                        this.duration = ((int) (global::haxe.lang.Runtime.toInt(@value)) );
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
        /// Reading the apply name yields a closure bound to this instance; reading duration returns
        /// the boxed int.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 607880558:
                {
                    return ((haxe.lang.Function) (new haxe.lang.Closure(this, "apply", hash)) );
                }
                
                
                case 344854356:
                {
                    return this.duration;
                }
                
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            
        }
        
        
        public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
            switch (hash) {
                case 344854356:
                {
                    return ((double) (this.duration) );
                }
                
                
                default:
                {
                    return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                }
                
            }
            
        }
        
        
        /// <summary>
        /// A dynamic call to apply uses only dynargs[0] and returns null; for other hashes the base
        /// class result is returned.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, object[] dynargs) {
            switch (hash) {
                case 607880558:
                {
                    this.apply(((evtedor.battle.entities.Unit) (dynargs[0]) ));
                    break;
                }
                
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            
            return default(object);
        }
        
        
        /// <summary>
        /// Adds duration before the base class adds its own names.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            baseArr.push("duration");
            base.__hx_getFields(baseArr);
        }
        
        
        /// <summary>
        /// Passed unchanged to Effect.Temporary for both effects.
        /// </summary>
        public int duration;
        
    }
}
