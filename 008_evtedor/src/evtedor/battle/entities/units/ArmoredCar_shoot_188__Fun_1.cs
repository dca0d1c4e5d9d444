/*
 * Main unit collector for a damage shot. From the opposing collection chosen by the impact step,
 * it appends each unit that has health above 0, is not INACTIVE and lies within damageRangeSq of
 * the hit point.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
    using System;
    
    public class ArmoredCar_shoot_188__Fun_1 : global::haxe.lang.Function {
    	
    	public ArmoredCar_shoot_188__Fun_1(global::haxe.root.Array targets, int hitPos_y1, int hitPos_x1, int damageRangeSq1) : base(1, 1) {
    		this.targets = targets;
    		this.hitPos_y1 = hitPos_y1;
    		this.hitPos_x1 = hitPos_x1;
    		this.damageRangeSq1 = damageRangeSq1;
    	}
    	
    	
    	public global::haxe.root.Array targets;
    	
    	public int hitPos_y1;
    	
    	public int hitPos_x1;
    	
    	public int damageRangeSq1;
    	
    	public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
    		global::evtedor.battle.entities.Unit a = ((global::evtedor.battle.entities.Unit) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )))) );
    		// A unit exactly on the radius is included because the test is <=, whereas the
    		// building test in ArmoredCar_shoot_188__Fun_2 uses strict <.
    		if ((( a.health > 0 ) && ( a.state != global::evtedor.battle.entities.UnitState.INACTIVE ) )) {
    			int dx = ( a.posX - this.hitPos_x1 );
    			int dy = ( a.posY - this.hitPos_y1 );
    			if ((( ( ( dx * dx ) + ( dy * dy ) ) ) <= this.damageRangeSq1)) {
    				this.targets.push(a);
    			}
    			
    		}
    		
    		// Units at 0 health or below are skipped, so this collector never hands a dead unit to
    		// damageMultipleTargets.
    		return ((double) (this.damageRangeSq1) );
    	}
    	
    	
    }
    
}
