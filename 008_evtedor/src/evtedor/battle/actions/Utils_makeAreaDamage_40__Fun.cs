/*
 * Attacker counterpart of the defender callback. It uses the same strict test against the square
 * of range plus 4 and the same takeDamage call, for units from State.instance.attackers.
 */
namespace evtedor.battle.actions {
    using global::System;
    
    public class Utils_makeAreaDamage_40__Fun : global::haxe.lang.Function {
        public Utils_makeAreaDamage_40__Fun(int posY, int posX, int damageSource, int damageRangeSq1, int damage) : base(1, 1) {
            this.posY = posY;
            this.posX = posX;
            this.damageSource = damageSource;
            this.damageRangeSq1 = damageRangeSq1;
            this.damage = damage;
        }
        
        
        public int posY;
        
        public int posX;
        
        public int damageSource;
        
        public int damageRangeSq1;
        
        public int damage;
        
        #line 40 "evtedor/battle/actions/Utils.hx"
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            // Takes the unit from the dynamic argument unless it is the runtime's undefined
            // marker.
            global::evtedor.battle.entities.Unit u = ( (( __fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) ) )) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )) );
            int _this = u.posX;
            int _this1 = this.posX;
            int @dx = ( _this - _this1 );
            int _this2 = u.posY;
            int _this3 = this.posY;
            int @dy = ( _this2 - _this3 );
            #line 42 "evtedor/battle/actions/Utils.hx"
            // Example: range 10 gives a limit of 14² = 196. A unit at dx 10, dy 10 has 200 and is
            // missed; one at dx 9, dy 10 has 181 and is hit.
            if (( (( (@dx * @dx) ) + ( (@dy * @dy) ) ) < this.damageRangeSq1 )) {
                global::evtedor.battle.entities.Unit _this4 = u;
                _this4.takeDamage(this.damage, this.damageSource, null);
            }
            // The same squared radius is returned whether or not the unit was hit.
            return ((double)(this.damageRangeSq1));
        }
        #line default
    }
}
