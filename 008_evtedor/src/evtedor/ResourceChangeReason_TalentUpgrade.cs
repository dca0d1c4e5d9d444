/*
 * Records a resource change from a talent upgrade, holding the talent id, oldLevel and newLvl,
 * with index 68. getParams, GetHashCode and toString keep that order, and Equals compares the
 * fields in the same order, so all four must change together.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_TalentUpgrade : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_TalentUpgrade(string id, int oldLevel, int newLvl) : base(68) {
			this.id = id;
			this.oldLevel = oldLevel;
			this.newLvl = newLvl;
		}
		
		
		public readonly string id;
		
		public readonly int oldLevel;
		
		public readonly int newLvl;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.id, this.oldLevel, this.newLvl});
		}
		
		
		public override string getTag() {
			return "TalentUpgrade";
		}
		
		
		public override int GetHashCode() {
			// Hashes index 68 with id, oldLevel and newLvl, the same fields Equals checks.
			return global::haxe.lang.Enum.paramsGetHashCode(68, new object[]{this.id, this.oldLevel, this.newLvl});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_TalentUpgrade otherReason = other as global::evtedor.ResourceChangeReason_TalentUpgrade;
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.id, otherReason.id)) {
				return false;
			}
			
			// The levels are boxed for the object form of enumEq. For example, two upgrades of the
			// same id from 2 to 3 are equal, but 2 to 3 against 3 to 4 fails here at oldLevel.
			if (!global::haxe.root.Type.enumEq<object>((object) (this.oldLevel), (object) (otherReason.oldLevel))) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<object>((object) (this.newLvl), (object) (otherReason.newLvl))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("TalentUpgrade", new object[]{this.id, this.oldLevel, this.newLvl});
		}
		
		
	}
}
