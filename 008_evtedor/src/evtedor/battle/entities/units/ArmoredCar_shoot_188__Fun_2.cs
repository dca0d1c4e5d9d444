/*
 * Building collector for a damage shot from a car that is not a defender. Among the objects the
 * query reports, only Building instances with health above 0 near the hit point are kept.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
    using System;
	
    public class ArmoredCar_shoot_188__Fun_2 : global::haxe.lang.Function {
    	
    	public ArmoredCar_shoot_188__Fun_2(int hitPos_y1, int hitPos_x1, int damageRangeSq, global::haxe.root.Array affectedtargets) : base(1, 1) {
    		this.hitPos_y1 = hitPos_y1;
    		this.hitPos_x1 = hitPos_x1;
    		this.damageRangeSq = damageRangeSq;
    		this.affectedtargets = affectedtargets;
    	}
    	
    	
    	public int hitPos_y1;
    	
    	public int hitPos_x1;
    	
    	public int damageRangeSq;
    	
    	public global::haxe.root.Array affectedtargets;
    	
    	public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
    		global::evtedor.battle.entities.MapObject _g = ((global::evtedor.battle.entities.MapObject) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((global::evtedor.battle.entities.MapObject) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.MapObject) (__fn_dyn1) )))) );
    		// The as-cast turns any map object that is not a building into null, and the next
    		// check rejects it.
    		global::evtedor.battle.entities.Building t = ((object) (_g) ) as global::evtedor.battle.entities.Building;
    		if ((( t == null ) || ( t.health <= 0 ) )) {
    			return ((double) (this.damageRangeSq) );
    		}
    		
    		// Distance comes from the building's own pointDistSq and must be strictly below
    		// damageRangeSq, so a building whose distance squared equals the radius is not hit.
    		if ((t.pointDistSq(this.hitPos_x1, this.hitPos_y1) < this.damageRangeSq)) {
    			this.affectedtargets.push(t);
    		}
    		
    		return ((double) (this.damageRangeSq) );
    	}
    	
    	
    }
    
}
