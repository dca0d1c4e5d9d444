/*
 * makeAreaDamage applies one blast around a point in two passes. First it queries map objects
 * within range plus 8 and tests each against range squared. Then it queries defenders and
 * attackers within range plus 4 and tests them against that same radius squared. Example: with
 * range 20, objects are queried within 28² = 784 but buildings are hit only under 400, and units
 * are hit under 24² = 576.
 */
namespace evtedor.battle.actions {
    using global::haxe.lang;
    
    public class Utils : global::haxe.lang.HxObject {
        
        public Utils(global::haxe.lang.EmptyObject empty) {
        }
        
        public Utils() {
            global::evtedor.battle.actions.Utils.__hx_ctor_evtedor_battle_actions_Utils(this);
        }
        
        
        protected static void __hx_ctor_evtedor_battle_actions_Utils(global::evtedor.battle.actions.Utils __hx_this) {
        }
        
        
        /// <summary>
        /// Every radius is squared before use; damage and damageSource pass unchanged to every hit.
        /// </summary>
        public static void makeAreaDamage(int posX, int posY, int range, int damage, int damageSource) {
            #line 7 "evtedor/battle/actions/Utils.hx"
            int @queryMargin = ( range + 8 );
            int @queryRangeSq = ( @queryMargin * @queryMargin );
            int @damageRangeSq = ( range * range );
            global::evtedor.battle.State.instance.objects.query(posX, posY, @queryRangeSq, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Utils_makeAreaDamage_12__Fun(@queryRangeSq, posY, posX, damageSource, @damageRangeSq, damage)) ), null);
            #line 30 "evtedor/battle/actions/Utils.hx"
            int @queryMargin1 = ( range + 4 );
            int @damageRangeSq1 = ( @queryMargin1 * @queryMargin1 );
            global::evtedor.battle.State.instance.defenders.query(posX, posY, @damageRangeSq1, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Utils_makeAreaDamage_33__Fun(posY, posX, damageSource, @damageRangeSq1, damage)) ), null);
            global::evtedor.battle.State.instance.attackers.query(posX, posY, @damageRangeSq1, ((global::haxe.lang.Function) (new global::evtedor.battle.actions.Utils_makeAreaDamage_40__Fun(posY, posX, damageSource, @damageRangeSq1, damage)) ), null);
        }
        
        
    }
}
