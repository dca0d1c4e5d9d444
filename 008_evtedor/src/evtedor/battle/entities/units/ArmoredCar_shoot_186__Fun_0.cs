/*
 * Delayed end of a heal shot: after the emitter's stats.period it calls unapplyHeal on every unit
 * the shot healed, skipping units whose health has fallen to 0 or below.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
    using System;
    
    public class ArmoredCar_shoot_186__Fun_0 : global::haxe.lang.Function {
    	
    	public ArmoredCar_shoot_186__Fun_0(global::haxe.root.Array affected) : base(0, 0) {
    		this.affected = affected;
    	}
    	
    	
    	public global::haxe.root.Array affected;
    	
    	public override object __hx_invoke0_o() {
    		int _g = 0;
    		global::haxe.root.Array _g1 = this.affected;
    		while ((_g < _g1.length)) {
    			global::evtedor.battle.entities.Unit u = ((global::evtedor.battle.entities.Unit) (_g1.__get(_g)) );
    			++_g;
    			if ((u.health > 0)) {
    				u.unapplyHeal();
    			}
    			
    		}
    		
    		return null;
    	}
    	
    	
    }
    
}
