/*
 * Acts as a one-argument callable built with a skill definition and fixed values for position,
 * ranges, power, duration and sub-effect radius. For each map object it is given, it applies the
 * skill through applyToObj when two checks pass: the definition's filters admit the object, and
 * the object lies inside the test range. It returns queryRangeSq whether or not the skill was
 * applied.
 */
using haxe.lang;
using evtedor.battle.entities;

namespace evtedor.battle.skills {
	public class BuildingApplicableSkillEffectDef_applyDefender_387__Fun : Function {
		public BuildingApplicableSkillEffectDef_applyDefender_387__Fun(int testRangeSq, int subEffectRadius, int queryRangeSq, int power, int posY, int posX, double duration, BuildingApplicableSkillEffectDef _gthis) : base(1, 1) {
			this.testRangeSq = testRangeSq;
			this.subEffectRadius = subEffectRadius;
			this.queryRangeSq = queryRangeSq;
			this.power = power;
			this.posY = posY;
			this.posX = posX;
			this.duration = duration;
			this._gthis = _gthis;
		}

		public int testRangeSq;

		public int subEffectRadius;

		public int queryRangeSq;

		public int power;

		public int posY;

		public int posX;

		public double duration;

		public BuildingApplicableSkillEffectDef _gthis;

		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The object comes in the dynamic slot, unless that slot holds Runtime.undefined, in
			// which case the float slot is cast instead.
			MapObject obj = ((MapObject) ((object) @__fn_dyn1 == ((object) (Runtime.undefined)) ? ((MapObject) ((object) (__fn_float1)) ) : ((MapObject) (__fn_dyn1)) ));
			bool applicable;
			// The filters run in this order: expiring objects need affectTemporary, the "Obstacle"
			// battle type is excluded, and defId or type must match only when the definition sets
			// them.
			if (!(obj.def.isExpiring && !this._gthis.affectTemporary)) {
				if (!(obj.def.battleType == "Obstacle")) {
					if (!(((this._gthis.defId != null && this._gthis.defId != obj.def.defId)))) {
						if (!(((this._gthis.type != null && obj.def.type != this._gthis.type)))) {
							applicable = true;
						} else {
							applicable = false;
						}
					} else {
						applicable = false;
					}
				} else {
					applicable = false;
				}
			} else {
				applicable = false;
			}
			if (applicable) {
				// The comparison is strict, so with testRangeSq 9 an object at squared distance 9
				// is skipped.
				if (obj.pointDistSq(this.posX, this.posY) < this.testRangeSq) {
					this._gthis.applyToObj(obj, this.power, this.duration, this.subEffectRadius);
				}
			}
			return ((double) (this.queryRangeSq) );
		}

	}
}
