/*
 * Extends the radius skill definition with an optional defId and an optional global flag, which
 * stay null when absent. It also reads two multiplier lists without presence checks and copies
 * them into double arrays. Both lists are copied the same way, from the last index down, so an
 * empty input list yields an empty array.
 */
namespace lanvetor.rambo.defData {
	public class ExplosionBulletSkillDef : lanvetor.rambo.defData.RadiusSkillDef{
		protected string _defId;
		protected double[] _fuseMultiplier;
		protected System.Nullable<bool> _global;
		protected double[] _slotLevelMultipliers;
		public ExplosionBulletSkillDef(object value) : base(value) {
			if (haxe.root.Reflect.hasField(value, "defId")) {
				this._defId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			// The value is cast to a Haxe Array, so a value of any other type makes the cast throw
			// InvalidCastException.
			haxe.root.Array fuseData = (haxe.root.Array)haxe.lang.Runtime.getField(value, "fuseMultiplier", 1251020418, true);
			int fuseCount = fuseData.length;
			double[] fuseMultipliers = new double[fuseCount];
			while (fuseCount-- > 0) {
				fuseMultipliers[fuseCount] = haxe.lang.Runtime.toDouble(fuseData.__get(fuseCount));
			}
			this._fuseMultiplier = fuseMultipliers;
			if (haxe.root.Reflect.hasField(value, "global")) {
				this._global = (System.Nullable<bool>)haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "global", 665989475, true));
			}
			// Same copy as fuseMultiplier, into a separate array of its own length.
			haxe.root.Array slotData = (haxe.root.Array)haxe.lang.Runtime.getField(value, "slotLevelMultipliers", 815327436, true);
			int slotCount = slotData.length;
			double[] slotMultipliers = new double[slotCount];
			while (slotCount-- > 0) {
				slotMultipliers[slotCount] = haxe.lang.Runtime.toDouble(slotData.__get(slotCount));
			}
			this._slotLevelMultipliers = slotMultipliers;
		}
		public double[] slotLevelMultipliers {
			get {
				return this._get_slotLevelMultipliers();
			}
		}
		public System.Nullable<bool> @global {
			get {
				return this._get_global();
			}
		}
		public double[] fuseMultiplier {
			get {
				return this._get_fuseMultiplier();
			}
		}
		public string defId {
			get {
				return this._get_defId();
			}
		}
		protected string _get_defId() {
			return this._defId;
		}
		protected double[] _get_fuseMultiplier() {
			return this._fuseMultiplier;
		}
		protected System.Nullable<bool> _get_global() {
			return this._global;
		}
		protected double[] _get_slotLevelMultipliers() {
			return this._slotLevelMultipliers;
		}
	}
}
