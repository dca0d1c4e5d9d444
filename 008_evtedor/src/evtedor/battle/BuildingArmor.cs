/*
 * An Armor with one extra integer counter, actionArmor, that starts at zero. In this class only
 * the dynamic-runtime accessors read or write it; they handle its hash and pass every other hash
 * on to Armor.
 */
namespace evtedor.battle {
    using global::haxe.lang;
    
    public class BuildingArmor : global::evtedor.battle.Armor {
        
        /// <summary>
        /// No initializer runs, so actionArmor and the inherited counters stay at zero and handler
        /// stays null.
        /// </summary>
        public BuildingArmor(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
        }
        
        /// <summary>
        /// Passes EmptyObject.EMPTY so the Armor constructor does no work; this class's initializer
        /// runs the Armor initializer instead, so it runs only once.
        /// </summary>
        public BuildingArmor() : base(global::haxe.lang.EmptyObject.EMPTY) {
            global::evtedor.battle.BuildingArmor.__hx_ctor_evtedor_battle_BuildingArmor(this);
        }
        
        
        /// <summary>
        /// Sets actionArmor and then runs the Armor initializer, which assigns only its own five
        /// fields, so actionArmor keeps its zero.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_BuildingArmor(global::evtedor.battle.BuildingArmor __hx_this) {
            #line 4 "evtedor/battle/BuildingArmor.hx"
            __hx_this.actionArmor = 0;
            global::evtedor.battle.Armor.__hx_ctor_evtedor_battle_Armor(__hx_this);
        }
        #line default
        
        
        public int actionArmor;
        
        /// <summary>
        /// Truncating int cast for actionArmor; the other numeric hashes fall through to Armor's
        /// handling of its three counters.
        /// </summary>
        public override double __hx_setField_f(string @field, int hash, double @value, bool handleProperties) {
            switch (hash) {
                case 2012262121:
                {
                    this.actionArmor = ((int) (@value) );
                    return @value;
                }
                
                default:
                {
                    return base.__hx_setField_f(@field, hash, @value, handleProperties);
                }
                
            }
        }
        
        
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            switch (hash) {
                case 2012262121:
                {
                    this.actionArmor = global::haxe.lang.Runtime.toInt(@value);
                    return @value;
                }
                
                default:
                {
                    return base.__hx_setField(@field, hash, @value, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Armor's read path still supplies the inherited fields and the bonus and penalty
        /// closures.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 2012262121:
                {
                    return this.actionArmor;
                }
                
                default:
                {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
        }
        
        
        public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
            switch (hash) {
                case 2012262121:
                {
                    return ((double) (this.actionArmor) );
                }
                
                default:
                {
                    return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Pushes actionArmor ahead of Armor's five field names.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
            baseArr.push("actionArmor");
            base.__hx_getFields(baseArr);
        }
    }
}
