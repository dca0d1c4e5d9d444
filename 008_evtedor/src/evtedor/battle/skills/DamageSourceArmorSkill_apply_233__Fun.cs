/*
 * Acts as a one-argument callable that adds this skill's power to a building's armor modifier for
 * one damage source. Objects that are not Buildings are skipped, and so are buildings whose defId
 * differs from the skill's defId when the skill sets one. A building must also lie strictly inside
 * testRangeSq of (posX, posY). The return value is queryRangeSq in every case.
 */
using haxe.lang;
using evtedor.battle.entities;

namespace evtedor.battle.skills {
	public class DamageSourceArmorSkill_apply_233__Fun : Function {
		public DamageSourceArmorSkill_apply_233__Fun(int testRangeSq, int queryRangeSq, int power, int posY, int posX, int damageSource, DamageSourceArmorSkill _gthis) : base(1, 1) {
			this.testRangeSq = testRangeSq;
			this.queryRangeSq = queryRangeSq;
			this.power = power;
			this.posY = posY;
			this.posX = posX;
			this.damageSource = damageSource;
			this._gthis = _gthis;
		}

		public int testRangeSq;

		public int queryRangeSq;

		public int power;

		public int posY;

		public int posX;

		public int damageSource;

		public DamageSourceArmorSkill _gthis;

		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			MapObject obj = ((MapObject) ((object) @__fn_dyn1 == ((object) (Runtime.undefined)) ? ((MapObject) ((object) (__fn_float1)) ) : ((MapObject) (__fn_dyn1)) ));
			// A failed cast gives null, so objects that are not buildings return early with
			// nothing changed.
			Building building = ((Building) (((object) (obj) as Building) ));
			if (building == null) {
				return ((double) (this.queryRangeSq) );
			}
			Building target = ((Building) (building) );
			if (!(((this._gthis.defId != null && this._gthis.defId != target.def.defId)))) {
				if (target.pointDistSq(this.posX, this.posY) < this.testRangeSq) {
					BuildingArmor armor = target.armor;
					int modifier = this.power;
					// The modifier map is created on first use.
					if (armor.damageSourceModifiers == null) {
						armor.damageSourceModifiers = new haxe.ds.IntMap();
					}
					// Modifiers add up: an existing entry of 10 plus power 5 is stored as 15.
					object existing = armor.damageSourceModifiers.get(this.damageSource);
					if (existing != null) {
						modifier = (modifier + Runtime.toInt(existing));
					}
					armor.damageSourceModifiers.set(this.damageSource, ((object) (modifier) ));
				}
			}
			return ((double) (this.queryRangeSq) );
		}

	}
}
