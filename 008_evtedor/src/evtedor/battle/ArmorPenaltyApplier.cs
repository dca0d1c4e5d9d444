/*
 * Switches an armor penalty on and off for one Armor: apply calls addPenalty on the target and
 * remove calls removePenalty with the same value. There is no notify flag, so the target's handler
 * is told whenever the penalty total crosses zero in either direction. The dynamic-runtime
 * overrides expose value, target, apply and remove by hash.
 */
namespace evtedor.battle {
    using global::haxe.lang;
    
    public class ArmorPenaltyApplier : global::evtedor.battle.effects.EffectApplier {
        
        /// <summary>
        /// No initializer runs, which leaves value at 0 and target null.
        /// </summary>
        public ArmorPenaltyApplier(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        public ArmorPenaltyApplier(int value, global::evtedor.battle.Armor target) : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.ArmorPenaltyApplier.__hx_ctor_evtedor_battle_ArmorPenaltyApplier(this, value, target);
        }
        
        
        /// <summary>
        /// The EffectApplier initializer runs first; value and target are then stored without any
        /// check.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_ArmorPenaltyApplier(global::evtedor.battle.ArmorPenaltyApplier __hx_this, int value, global::evtedor.battle.Armor target) {
            global::evtedor.battle.effects.EffectApplier.__hx_ctor_evtedor_battle_effects_EffectApplier(__hx_this);
            #line 5 "evtedor/battle/effects/EffectApplier.hx"
            __hx_this.value = value;
            #line 6 "evtedor/battle/effects/EffectApplier.hx"
            __hx_this.target = target;
        }
        
        
        /// <summary>
        /// Must be the same at remove as at apply to restore the target's total. Example: from
        /// penalty 0, apply with 3 makes 3 and fires armorPenaltyGained, and remove returns it to 0
        /// and fires armorPenaltyLost.
        /// </summary>
        public int value;
        
        public global::evtedor.battle.Armor target;
        
        /// <summary>
        /// Each call stacks another value onto the target; a null target throws
        /// NullReferenceException.
        /// </summary>
        public override void apply() {
            #line 10 "evtedor/battle/effects/EffectApplier.hx"
            global::evtedor.battle.Armor _this = this.target;
            #line 10 "evtedor/battle/effects/EffectApplier.hx"
            _this.addPenalty(this.value);
        }
        
        
        /// <summary>
        /// Undoes one apply by subtracting the same value.
        /// </summary>
        public override void @remove() {
            #line 13 "evtedor/battle/effects/EffectApplier.hx"
            global::evtedor.battle.Armor _this = this.target;
            #line 13 "evtedor/battle/effects/EffectApplier.hx"
            _this.removePenalty(this.value);
        }
        #line default
        
        
        /// <summary>
        /// The cast truncates toward zero, and the returned double is the uncast input.
        /// </summary>
        public override double __hx_setField_f(string @field, int hash, double @value, bool handleProperties) {
            switch (hash) {
                case 834174833:
                {
                    this.value = ((int) (@value) );
                    return @value;
                }
                
                default:
                {
                    return base.__hx_setField_f(@field, hash, @value, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// target uses a direct cast, so values of the wrong type throw; value goes through
        /// Runtime.toInt.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            switch (hash) {
                case 116192081:
                {
                    this.target = ((global::evtedor.battle.Armor) (@value) );
                    return @value;
                }
                
                case 834174833:
                {
                    this.value = global::haxe.lang.Runtime.toInt(@value);
                    return @value;
                }
                
                default:
                {
                    return base.__hx_setField(@field, hash, @value, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Each lookup of apply or remove returns a new Closure bound to this applier.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 76061764:
                {
                    return new global::haxe.lang.Closure(this, "remove", 76061764);
                }
                
                case 607880558:
                {
                    return new global::haxe.lang.Closure(this, "apply", 607880558);
                }
                
                case 116192081:
                {
                    return this.target;
                }
                
                case 834174833:
                {
                    return this.value;
                }
                
                default:
                {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
        }
        
        
        public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
            switch (hash) {
                case 834174833:
                {
                    return ((double) (this.value) );
                }
                
                default:
                {
                    return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Adds this class's fields first, then the base list.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
            baseArr.push("target");
            baseArr.push("value");
            base.__hx_getFields(baseArr);
        }
    }
}
