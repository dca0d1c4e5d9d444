/*
 * Impact step of ArmoredCar's damage shot. It gathers every target around the randomised hit point
 * into one list, then applies the damage fixed at firing time through damageMultipleTargets and
 * reports the result with shotDone. A car that is not a defender collects buildings from the
 * objects collection and units from the defenders collection, plus attacking units when
 * def.friendlyFire is set. A defending car collects only from the attackers collection.
 */
using System;
using haxe.lang;
namespace evtedor.battle.entities.units{
    using System;
    
    public class ArmoredCar_shoot_188__Fun : global::haxe.lang.Function {
    	
    	public ArmoredCar_shoot_188__Fun(int hitPos_y1, int hitPos_x1, global::evtedor.battle.entities.Unit emmitUnit1, global::evtedor.battle.UnitDef def, int damage) : base(0, 0) {
    		this.hitPos_y1 = hitPos_y1;
    		this.hitPos_x1 = hitPos_x1;
    		this.emmitUnit1 = emmitUnit1;
    		this.def = def;
    		this.damage = damage;
    	}
    	
    	
    	public int hitPos_y1;
    	
    	public int hitPos_x1;
    	
    	public global::evtedor.battle.entities.Unit emmitUnit1;
    	
    	public global::evtedor.battle.UnitDef def;
    	
    	public int damage;
    	
    	public override object __hx_invoke0_o() {
    		global::evtedor.battle.UnitCollection collection = global::evtedor.battle.State.instance.attackers;
    		global::haxe.root.Array targets1 = new global::haxe.root.Array();
    		// Buildings are collected before units, so they come first in the target list.
    		if ( ! (this.emmitUnit1.get_defender()) ) {
    			int damageRangeSq = this.def.damageRangeSq;
    			global::evtedor.battle.State.instance.objects.query(this.hitPos_x1, this.hitPos_y1, damageRangeSq, new global::evtedor.battle.entities.units.ArmoredCar_shoot_188__Fun_2(this.hitPos_y1, this.hitPos_x1, damageRangeSq, targets1), null);
    			collection = global::evtedor.battle.State.instance.defenders;
    		}
    		
    		int damageRangeSq1 = this.def.damageRangeSq;
    		global::haxe.root.Array targets2 = targets1;
    		collection.query(this.hitPos_x1, this.hitPos_y1, damageRangeSq1, new global::evtedor.battle.entities.units.ArmoredCar_shoot_188__Fun_1(targets2, this.hitPos_y1, this.hitPos_x1, damageRangeSq1), null);
    		if ((( ! (this.emmitUnit1.get_defender()) ) && this.def.friendlyFire )) {
    			int damageRangeSq2 = this.def.damageRangeSq;
    			global::haxe.root.Array targets3 = targets1;
    			global::evtedor.battle.State.instance.attackers.query(this.hitPos_x1, this.hitPos_y1, damageRangeSq2, new global::evtedor.battle.entities.units.ArmoredCar_shoot_188__Fun_0(targets3, this.hitPos_y1, this.hitPos_x1, damageRangeSq2), null);
    		}
    		
    		// The int returned by damageMultipleTargets is passed to shotDone as shotSquads,
    		// together with the damage, the hit point and the damage radius.
    		int shotSquads = this.emmitUnit1.damageMultipleTargets(targets1, this.damage);
    		this.emmitUnit1.shotDone(this.damage, shotSquads, this.hitPos_x1, this.hitPos_y1, this.def.damageRangeSq);
    		return null;
    	}
    	
    	
    }
    
}
