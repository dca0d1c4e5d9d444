/*
 * Wraps one bonus amount for one Armor so that an effect can be switched on and off. apply adds
 * value to the target's armorBonus and remove subtracts the same value. Both pass the stored
 * notifyHandler flag, so threshold callbacks fire only when that flag is true. The remaining
 * overrides expose the fields, plus apply and remove as closures, to the haxe.lang dynamic runtime
 * by hash.
 */
namespace evtedor.battle {
    using global::haxe.lang;
    
    public class ArmorBoostApplier : global::evtedor.battle.effects.EffectApplier {
        
        /// <summary>
        /// No initializer runs, so value is 0, target is null and notifyHandler is false.
        /// </summary>
        public ArmorBoostApplier(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        /// <summary>
        /// The third argument is kept in notifyHandler and decides whether the target's handler
        /// hears about bonus threshold crossings.
        /// </summary>
        public ArmorBoostApplier(int value, global::evtedor.battle.Armor target, bool notifyHablder) : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.ArmorBoostApplier.__hx_ctor_evtedor_battle_ArmorBoostApplier(this, value, target, notifyHablder);
        }
        
        
        /// <summary>
        /// The EffectApplier initializer runs before this class's fields are assigned. target is
        /// not checked, so a null target fails only later, in apply or remove.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_ArmorBoostApplier(global::evtedor.battle.ArmorBoostApplier __hx_this, int value, global::evtedor.battle.Armor target, bool notifyHablder) {
            global::evtedor.battle.effects.EffectApplier.__hx_ctor_evtedor_battle_effects_EffectApplier(__hx_this);
            #line 5 "evtedor/battle/effects/EffectApplier.hx"
            __hx_this.value = value;
            #line 6 "evtedor/battle/effects/EffectApplier.hx"
            __hx_this.target = target;
            #line 5 "evtedor/battle/effects/ArmorBoostApplier.hx"
            __hx_this.notifyHandler = notifyHablder;
        }
        
        
        /// <summary>
        /// Added by apply and subtracted by remove; if it changes between the two calls, the
        /// target's armorBonus stays off by the difference.
        /// </summary>
        public int value;
        
        public global::evtedor.battle.Armor target;
        
        public bool notifyHandler;
        
        /// <summary>
        /// Requires a non-null target. Calling apply twice without a remove stacks the bonus twice.
        /// </summary>
        public override void apply() {
            #line 9 "evtedor/battle/effects/ArmorBoostApplier.hx"
            global::evtedor.battle.Armor _this = this.target;
            #line 9 "evtedor/battle/effects/ArmorBoostApplier.hx"
            _this.addBonus(this.value, this.notifyHandler);
        }
        
        
        /// <summary>
        /// Undoes one apply. With the same value and flag the target's total returns to its earlier
        /// level, and armorBonusLost fires if that level is zero or below.
        /// </summary>
        public override void @remove() {
            #line 12 "evtedor/battle/effects/ArmorBoostApplier.hx"
            global::evtedor.battle.Armor _this = this.target;
            #line 12 "evtedor/battle/effects/ArmorBoostApplier.hx"
            _this.removeBonus(this.value, this.notifyHandler);
        }
        #line default
        
        
        /// <summary>
        /// Only value is numeric here; the cast truncates toward zero while the uncast double is
        /// returned.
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
        /// target uses a direct cast, so a non-Armor value throws; notifyHandler goes through
        /// Runtime.toBool.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            switch (hash) {
                case 1715001345:
                {
                    this.notifyHandler = global::haxe.lang.Runtime.toBool(@value);
                    return @value;
                }
                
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
        /// apply and remove are returned as new closures bound to this applier.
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
                
                case 1715001345:
                {
                    return this.notifyHandler;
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
        /// Lists this class's fields, then lets EffectApplier add its own.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
            baseArr.push("notifyHandler");
            baseArr.push("target");
            baseArr.push("value");
            base.__hx_getFields(baseArr);
        }
    }
}
