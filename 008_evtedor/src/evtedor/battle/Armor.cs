/*
 * Tracks an armor value as three integer counters (base, bonus and penalty) and tells an attached
 * ArmorEffectHandler when the bonus or the penalty moves between inactive (zero or below) and
 * active (above zero). The add and remove methods change the counters and raise the handler
 * callbacks only on those threshold crossings, not on every change. The remaining overrides let
 * the haxe.lang dynamic runtime read, write and invoke these members by hash. Any hash not listed
 * here goes to HxObject. handler and damageSourceModifiers start null and must be assigned from
 * outside.
 */
namespace evtedor.battle {
    using global::haxe.lang;
    
    public class Armor : global::haxe.lang.HxObject {
        
        /// <summary>
        /// Leaves every field at its C# default and skips the shared initializer; subclasses pass
        /// EmptyObject.EMPTY here and then run __hx_ctor_evtedor_battle_Armor themselves.
        /// </summary>
        public Armor(global::haxe.lang.EmptyObject empty) {
        }
        
        public Armor() {
            global::evtedor.battle.Armor.__hx_ctor_evtedor_battle_Armor(this);
        }
        
        
        /// <summary>
        /// Shared initializer: zeroes the three counters and clears both references, so a fresh
        /// Armor raises no callbacks until a handler is assigned.
        /// </summary>
        protected static void __hx_ctor_evtedor_battle_Armor(global::evtedor.battle.Armor __hx_this) {
            #line 7 "evtedor/battle/Armor.hx"
            __hx_this.armorPenalty = 0;
            #line 6 "evtedor/battle/Armor.hx"
            __hx_this.armorBonus = 0;
            #line 5 "evtedor/battle/Armor.hx"
            __hx_this.baseArmor = 0;
            #line 11 "evtedor/battle/Armor.hx"
            __hx_this.damageSourceModifiers = null;
            #line 10 "evtedor/battle/Armor.hx"
            __hx_this.handler = null;
        }
        
        
        /// <summary>
        /// Receives the threshold callbacks; while it is null the counters still change but nothing
        /// is notified.
        /// </summary>
        public global::evtedor.battle.ArmorEffectHandler handler;
        
        /// <summary>
        /// Stored and exposed through the dynamic accessors; nothing in this class reads it.
        /// </summary>
        public global::haxe.IMap damageSourceModifiers;
        
        public int baseArmor;
        
        /// <summary>
        /// Running total of applied bonuses; a value above zero counts as an active bonus.
        /// </summary>
        public int armorBonus;
        
        /// <summary>
        /// Running total of applied penalties, active while above zero.
        /// </summary>
        public int armorPenalty;
        
        #line 13 "evtedor/battle/Armor.hx"
        /// <summary>
        /// Adds amount and calls armorBonusGained only when notifyHandler is true and the total
        /// goes from zero or below to above zero. Example: 0 + 5 fires; a following +3 (5 to 8)
        /// does not. A negative amount lowers the total and never fires here.
        /// </summary>
        public virtual void addBonus(int amount, bool notifyHandler) {
            #line 14 "evtedor/battle/Armor.hx"
            // Captured before the change so the crossing can be detected after it.
            bool @wasActive = ( this.armorBonus > 0 );
            #line 15 "evtedor/battle/Armor.hx"
            this.armorBonus += amount;
            if (( ( notifyHandler && ( ! (@wasActive) ) ) && ( this.armorBonus > 0 ) )) {
                #line 16 "evtedor/battle/Armor.hx"
                if (( this.handler != null )) {
                    #line 17 "evtedor/battle/Armor.hx"
                    global::evtedor.battle.ArmorEffectHandler _this = this.handler;
                    #line 17 "evtedor/battle/Armor.hx"
                    _this.armorBonusGained();
                }
            }
        }
        
        
        #line 20 "evtedor/battle/Armor.hx"
        /// <summary>
        /// Mirror of addBonus: subtracts amount and calls armorBonusLost only on a drop from above
        /// zero to zero or below, with notifyHandler set. Example: 8 - 5 leaves 3 and stays silent;
        /// 3 - 3 reaches 0 and fires. An add and a remove with the same amount restore the previous
        /// total.
        /// </summary>
        public virtual void removeBonus(int amount, bool notifyHandler) {
            #line 21 "evtedor/battle/Armor.hx"
            bool @wasActive = ( this.armorBonus > 0 );
            #line 22 "evtedor/battle/Armor.hx"
            this.armorBonus -= amount;
            #line 23 "evtedor/battle/Armor.hx"
            if (( ( notifyHandler && @wasActive ) && ( this.armorBonus <= 0 ) )) {
                #line 24 "evtedor/battle/Armor.hx"
                if (( this.handler != null )) {
                    #line 25 "evtedor/battle/Armor.hx"
                    global::evtedor.battle.ArmorEffectHandler _this = this.handler;
                    #line 25 "evtedor/battle/Armor.hx"
                    _this.armorBonusLost();
                }
            }
        }
        
        
        #line 28 "evtedor/battle/Armor.hx"
        /// <summary>
        /// Same threshold rule as addBonus but with no flag: armorPenaltyGained fires whenever the
        /// penalty rises from zero or below to above zero and a handler is set.
        /// </summary>
        public virtual void addPenalty(int amount) {
            #line 29 "evtedor/battle/Armor.hx"
            bool @wasActive = ( this.armorPenalty > 0 );
            #line 30 "evtedor/battle/Armor.hx"
            this.armorPenalty += amount;
            if (( ( ! (@wasActive) ) && ( this.armorPenalty > 0 ) )) {
                #line 31 "evtedor/battle/Armor.hx"
                if (( this.handler != null )) {
                    #line 32 "evtedor/battle/Armor.hx"
                    global::evtedor.battle.ArmorEffectHandler _this = this.handler;
                    #line 32 "evtedor/battle/Armor.hx"
                    _this.armorPenaltyGained();
                }
            }
        }
        
        
        #line 35 "evtedor/battle/Armor.hx"
        /// <summary>
        /// Calls armorPenaltyLost when the penalty falls from above zero to zero or below. Example:
        /// from 2, removePenalty(2) fires but removePenalty(1) does not.
        /// </summary>
        public virtual void removePenalty(int amount) {
            #line 36 "evtedor/battle/Armor.hx"
            bool @wasActive = ( this.armorPenalty > 0 );
            #line 37 "evtedor/battle/Armor.hx"
            this.armorPenalty -= amount;
            #line 38 "evtedor/battle/Armor.hx"
            if (( @wasActive && ( this.armorPenalty <= 0 ) )) {
                #line 39 "evtedor/battle/Armor.hx"
                if (( this.handler != null )) {
                    #line 40 "evtedor/battle/Armor.hx"
                    global::evtedor.battle.ArmorEffectHandler _this = this.handler;
                    #line 40 "evtedor/battle/Armor.hx"
                    _this.armorPenaltyLost();
                }
            }
        }
        #line default
        
        
        /// <summary>
        /// Numeric write path: the int cast truncates toward zero (2.9 becomes 2, -2.9 becomes -2),
        /// but the method returns the untruncated double.
        /// </summary>
        public override double __hx_setField_f(string @field, int hash, double @value, bool handleProperties) {
            switch (hash) {
                case 313595850:
                {
                    this.armorPenalty = ((int) (@value) );
                    return @value;
                }
                
                case 215301024:
                {
                    this.armorBonus = ((int) (@value) );
                    return @value;
                }
                
                case 896555182:
                {
                    this.baseArmor = ((int) (@value) );
                    return @value;
                }
                
                default:
                {
                    return base.__hx_setField_f(@field, hash, @value, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Object write path: the counters go through Runtime.toInt, while damageSourceModifiers
        /// and handler use direct casts, so a value of another type throws InvalidCastException.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object @value, bool handleProperties) {
            switch (hash) {
                case 313595850:
                {
                    this.armorPenalty = global::haxe.lang.Runtime.toInt(@value);
                    return @value;
                }
                
                case 215301024:
                {
                    this.armorBonus = global::haxe.lang.Runtime.toInt(@value);
                    return @value;
                }
                
                case 896555182:
                {
                    this.baseArmor = global::haxe.lang.Runtime.toInt(@value);
                    return @value;
                }
                
                case 602085682:
                {
                    this.damageSourceModifiers = ((global::haxe.IMap) (@value) );
                    return @value;
                }
                
                case 1171632074:
                {
                    this.handler = ((global::evtedor.battle.ArmorEffectHandler) (@value) );
                    return @value;
                }
                
                default:
                {
                    return base.__hx_setField(@field, hash, @value, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Read path: each method hash returns a new Closure bound to this instance on every
        /// lookup, and each field hash returns the field, boxed for the ints.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 44932261:
                {
                    return new global::haxe.lang.Closure(this, "removePenalty", 44932261);
                }
                
                case 293432424:
                {
                    return new global::haxe.lang.Closure(this, "addPenalty", 293432424);
                }
                
                case 892027835:
                {
                    return new global::haxe.lang.Closure(this, "removeBonus", 892027835);
                }
                
                case 810847422:
                {
                    return new global::haxe.lang.Closure(this, "addBonus", 810847422);
                }
                
                case 313595850:
                {
                    return this.armorPenalty;
                }
                
                case 215301024:
                {
                    return this.armorBonus;
                }
                
                case 896555182:
                {
                    return this.baseArmor;
                }
                
                case 602085682:
                {
                    return this.damageSourceModifiers;
                }
                
                case 1171632074:
                {
                    return this.handler;
                }
                
                default:
                {
                    return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// Numeric read path covering only the three int counters; the reference fields fall
        /// through to the base.
        /// </summary>
        public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
            switch (hash) {
                case 313595850:
                {
                    return ((double) (this.armorPenalty) );
                }
                
                case 215301024:
                {
                    return ((double) (this.armorBonus) );
                }
                
                case 896555182:
                {
                    return ((double) (this.baseArmor) );
                }
                
                default:
                {
                    return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
                }
                
            }
        }
        
        
        /// <summary>
        /// dynargs must hold one element for the penalty methods and two for the bonus methods, or
        /// indexing throws. Every matched call returns null because all four methods are void.
        /// </summary>
        public override object __hx_invokeField(string @field, int hash, object[] dynargs) {
            switch (hash) {
                case 44932261:
                {
                    this.removePenalty(global::haxe.lang.Runtime.toInt(dynargs[0]));
                    break;
                }
                
                case 293432424:
                {
                    this.addPenalty(global::haxe.lang.Runtime.toInt(dynargs[0]));
                    break;
                }
                
                case 892027835:
                {
                    this.removeBonus(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toBool(dynargs[1]));
                    break;
                }
                
                case 810847422:
                {
                    this.addBonus(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toBool(dynargs[1]));
                    break;
                }
                
                default:
                {
                    return base.__hx_invokeField(@field, hash, dynargs);
                }
                
            }
            
            return null;
        }
        
        
        /// <summary>
        /// Pushes this class's names before the base adds its own; a subclass that pushes its
        /// fields first ends up listing them from most to least derived.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
            baseArr.push("armorPenalty");
            baseArr.push("armorBonus");
            baseArr.push("baseArmor");
            baseArr.push("damageSourceModifiers");
            baseArr.push("handler");
            base.__hx_getFields(baseArr);
        }
    }
}
