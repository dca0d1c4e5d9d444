/*
 * Per-unit step of the heal query around a heal shot's impact point. It skips every unit when the
 * emitter's squad has a negative extId, skips units at or above full health, and heals units
 * within healRangeSq by the amount captured when the shot was fired.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
    using System;
    
    public class ArmoredCar_shoot_186__Fun_1 : global::haxe.lang.Function {
    	
    	public ArmoredCar_shoot_186__Fun_1(int hitPos_y, int hitPos_x, int healRangeSq, int heal, global::evtedor.battle.entities.Unit emmitUnit, global::haxe.root.Array affected) : base(1, 1) {
    		this.hitPos_y = hitPos_y;
    		this.hitPos_x = hitPos_x;
    		this.healRangeSq = healRangeSq;
    		this.heal = heal;
    		this.emmitUnit = emmitUnit;
    		this.affected = affected;
    	}
    	
    	
    	public int hitPos_y;
    	
    	public int hitPos_x;
    	
    	public int healRangeSq;
    	
    	public int heal;
    	
    	public global::evtedor.battle.entities.Unit emmitUnit;
    	
    	public global::haxe.root.Array affected;
    	
    	public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
    		global::evtedor.battle.entities.Unit t = ((global::evtedor.battle.entities.Unit) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((global::evtedor.battle.entities.Unit) (((object) (__fn_float1) )) )) : (((global::evtedor.battle.entities.Unit) (__fn_dyn1) )))) );
    		if ((( this.emmitUnit.squad.extId < 0 ) || ( t.health >= t.stats.health ))) {
    			return ((double) (this.healRangeSq) );
    		}
    		
    		int dx = ( this.hitPos_x - t.posX );
    		int dy = ( this.hitPos_y - t.posY );
    		// The boundary is inclusive. Example: with healRangeSq 100, a unit offset (6, 8) from
    		// the hit point has distance squared exactly 100 and is healed.
    		if ((( ( ( dx * dx ) + ( dy * dy ) ) ) <= this.healRangeSq)) {
    			t.changeHealth(this.heal);
    			this.affected.push(t);
    		}
    		
    		// The radius is returned unchanged for every unit, unlike the target searches.
    		return ((double) (this.healRangeSq) );
    	}
    	
    	
    }
    
}
