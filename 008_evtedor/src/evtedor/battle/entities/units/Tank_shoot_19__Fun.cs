/*
 * Delayed impact of a tank shot, run by the scheduler at fire time plus the flight delay. It
 * gathers every target around the hit point into one shared list, has damageMultipleTargets apply
 * the damage fixed at fire time, and passes the resulting hit count to shotDone. An attacking tank
 * collects live buildings and defender units, plus attacker units when its def allows friendly
 * fire. A defending tank collects attacker units only.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle.entities.units {
public class Tank_shoot_19__Fun : global::haxe.lang.Function {
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public global::evtedor.battle.entities.Unit emmitUnit;
		
		public global::evtedor.battle.UnitDef def;
		
		public int damage;
		
		
		public Tank_shoot_19__Fun(int hitPos_y, int hitPos_x, global::evtedor.battle.entities.Unit emmitUnit, global::evtedor.battle.UnitDef def, int damage) : base(0, 0) {
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.emmitUnit = emmitUnit;
			this.def = def;
			this.damage = damage;
		}
		
		
		public override object __hx_invoke0_o() {
			global::evtedor.battle.UnitCollection units = global::evtedor.battle.State.instance.attackers;
			global::haxe.root.Array affectedTargets = new global::haxe.root.Array();
			// units starts as attackers, which is what a defending tank hits. Only the attacking
			// side switches it to defenders, after adding buildings.
			if (( !(this.emmitUnit.get_defender()) )) {
				int hitRangeSq = this.def.damageRangeSq;
				global::evtedor.battle.State.instance.objects.query(this.hitPos_x, this.hitPos_y, hitRangeSq, new global::evtedor.battle.entities.units.Tank_shoot_19__Fun_2(this.hitPos_y, this.hitPos_x, hitRangeSq, affectedTargets), default(global::haxe.lang.Function));
				units = global::evtedor.battle.State.instance.defenders;
			}
			int queryRangeSq = this.def.damageRangeSq;
			global::haxe.root.Array targets = affectedTargets;
			units.query(this.hitPos_x, this.hitPos_y, queryRangeSq, new global::evtedor.battle.entities.units.Tank_shoot_19__Fun_1(targets, this.hitPos_y, this.hitPos_x, queryRangeSq), default(global::haxe.lang.Function));
			// Friendly fire adds attackers to the same list, which can include the firing unit if
			// it stands inside the blast.
			if (( ( (( !(this.emmitUnit.get_defender()) )) && ( this.def.friendlyFire ) ) )) {
				int queryRangeSq1 = this.def.damageRangeSq;
				global::haxe.root.Array targets1 = affectedTargets;
				global::evtedor.battle.State.instance.attackers.query(this.hitPos_x, this.hitPos_y, queryRangeSq1, new global::evtedor.battle.entities.units.Tank_shoot_19__Fun_0(targets1, this.hitPos_y, this.hitPos_x, queryRangeSq1), default(global::haxe.lang.Function));
			}
			// Every collector uses the def's squared damage range. The count returned here is
			// passed to shotDone with the hit point and that range.
			int hits = this.emmitUnit.damageMultipleTargets(affectedTargets, damage);
			this.emmitUnit.shotDone(damage, hits, this.hitPos_x, this.hitPos_y, this.def.damageRangeSq);
			return null;
		}
		
	}
}
