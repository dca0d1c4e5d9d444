/*
 * Heal effect that ArmoredCar.shoot schedules for the impact time of a heal shot. It queries the
 * attackers around the hit point with ArmoredCar_shoot_186__Fun_1, which raises health and records
 * each healed unit in the shared affected list, then calls applyHeal on each recorded unit. If at
 * least one unit was healed, it schedules ArmoredCar_shoot_186__Fun_0 after the emitter's
 * stats.period to undo applyHeal.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
    
    public class ArmoredCar_shoot_186__Fun : global::haxe.lang.Function {
    	
    	public ArmoredCar_shoot_186__Fun(int hitPos_y, int hitPos_x, int heal, global::evtedor.battle.entities.Unit emmitUnit, global::haxe.root.Array affected) : base(0, 0) {
    		this.hitPos_y = hitPos_y;
    		this.hitPos_x = hitPos_x;
    		this.heal = heal;
    		this.emmitUnit = emmitUnit;
    		this.affected = affected;
    	}
    	
    	
    	public int hitPos_y;
    	
    	public int hitPos_x;
    	
    	public int heal;
    	
    	public global::evtedor.battle.entities.Unit emmitUnit;
    	
    	public global::haxe.root.Array affected;
    	
    	public override object __hx_invoke0_o() {
    		int radiusSq = this.emmitUnit.def.healRangeSq;
    		global::evtedor.battle.State.instance.attackers.query(this.hitPos_x, this.hitPos_y, radiusSq, new global::evtedor.battle.entities.units.ArmoredCar_shoot_186__Fun_1(this.hitPos_y, this.hitPos_x, radiusSq, this.heal, this.emmitUnit, this.affected), null);
    		// If no unit was healed, nothing is scheduled.
    		if ((this.affected.length > 0)) {
    			int _g = 0;
    			global::haxe.root.Array _g1 = this.affected;
    			while ((_g < _g1.length)) {
    				global::evtedor.battle.entities.Unit u = ((global::evtedor.battle.entities.Unit) (_g1.__get(_g)) );
    				++_g;
    				u.applyHeal();
    			}
    			
    			global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + this.emmitUnit.stats.period ), new global::evtedor.battle.entities.units.ArmoredCar_shoot_186__Fun_0(this.affected));
    		}
    		
    		return null;
    	}
    	
    	
    }
    
}
