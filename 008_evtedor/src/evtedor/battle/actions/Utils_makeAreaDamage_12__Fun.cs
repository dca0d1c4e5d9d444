/*
 * Per-object callback for the object pass of makeAreaDamage. A building with health above zero
 * that lies closer than the damage radius takes damage from the action, and an untriggered mine
 * closer than that radius is asked to trigger. Other objects are ignored.
 */
namespace evtedor.battle.actions {
    using global::System;
    
    public class Utils_makeAreaDamage_12__Fun : global::haxe.lang.Function {
        public Utils_makeAreaDamage_12__Fun(int queryRangeSq, int posY, int posX, int damageSource, int damageRangeSq, int damage) : base(1, 1) {
            this.queryRangeSq = queryRangeSq;
            this.posY = posY;
            this.posX = posX;
            this.damageSource = damageSource;
            this.damageRangeSq = damageRangeSq;
            this.damage = damage;
        }
        
        
        /// <summary>
        /// Returned to the query on every call; no distance test here uses it.
        /// </summary>
        public int queryRangeSq;
        
        public int posY;
        
        public int posX;
        
        public int damageSource;
        
        public int damageRangeSq;
        
        public int damage;
        
        #line 15 "evtedor/battle/actions/Utils.hx"
        public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            global::evtedor.battle.entities.MapObject o = ( (( __fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) ) )) ? (((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.MapObject) (__fn_dyn1) )) );
            global::evtedor.battle.entities.Building b = ( ((object) (o) ) as global::evtedor.battle.entities.Building );
            #line 17 "evtedor/battle/actions/Utils.hx"
            // The as-cast gives null for non-buildings, so the is test also rejects null. A
            // building with health of zero or below fails and falls into the else branch.
            if (( ( b is global::evtedor.battle.entities.Building ) && ( b.health > 0 ) )) {
                #line 18 "evtedor/battle/actions/Utils.hx"
                // The object's own pointDistSq, compared strictly below range squared, decides the
                // hit; the wider query radius only gathers candidates.
                int _this = b.pointDistSq(this.posX, this.posY);
                #line 18 "evtedor/battle/actions/Utils.hx"
                if (( _this < this.damageRangeSq )) {
                    #line 19 "evtedor/battle/actions/Utils.hx"
                    b.takeDamageFromAction(this.damage, this.damageSource);
                }
            }
            else {
                #line 22 "evtedor/battle/actions/Utils.hx"
                global::evtedor.battle.entities.objects.Mine m = ( ((object) (o) ) as global::evtedor.battle.entities.objects.Mine );
                #line 24 "evtedor/battle/actions/Utils.hx"
                // Mines that are already triggered are skipped.
                if (( ( m is global::evtedor.battle.entities.objects.Mine ) && ( ! (m.triggered) ) )) {
                    #line 25 "evtedor/battle/actions/Utils.hx"
                    int _this1 = m.pointDistSq(this.posX, this.posY);
                    #line 25 "evtedor/battle/actions/Utils.hx"
                    if (( _this1 < this.damageRangeSq )) {
                        #line 26 "evtedor/battle/actions/Utils.hx"
                        // Mines are triggered rather than damaged, so damage and damageSource are
                        // not passed.
                        m.tryTrigger();
                    }
                }
            }
            return ((double)(this.queryRangeSq));
        }
        #line default
    }
}
