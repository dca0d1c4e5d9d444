/*
 * Records a resource change from swapping a rare skill, with index 54. It holds the old skill, the
 * rare hero def, and the hero's level and fuse. getParams, GetHashCode and toString keep the four
 * values in one order: oldSkill, rareHeroDef, heroLevel, heroFuse. Equals checks them in that same
 * order.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ChangeRareSkill : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ChangeRareSkill(string oldSkill, string rareHeroDef, int heroLevel, int heroFuse) : base(54) {
			this.oldSkill = oldSkill;
			this.rareHeroDef = rareHeroDef;
			this.heroLevel = heroLevel;
			this.heroFuse = heroFuse;
		}
		
		
		public readonly string oldSkill;
		
		public readonly string rareHeroDef;
		
		public readonly int heroLevel;
		
		public readonly int heroFuse;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.oldSkill, this.rareHeroDef, this.heroLevel, this.heroFuse});
		}
		
		
		public override string getTag() {
			return "ChangeRareSkill";
		}
		
		
		public override int GetHashCode() {
			// Hashes index 54 together with all four values, so the hash covers exactly the fields
			// that Equals compares.
			return global::haxe.lang.Enum.paramsGetHashCode(54, new object[]{this.oldSkill, this.rareHeroDef, this.heroLevel, this.heroFuse});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_ChangeRareSkill otherReason = other as global::evtedor.ResourceChangeReason_ChangeRareSkill;
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.oldSkill, otherReason.oldSkill)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.rareHeroDef, otherReason.rareHeroDef)) {
				return false;
			}
			
			// The int fields are boxed so they go through the object form of enumEq. The first
			// mismatch returns false without checking later fields.
			if (!global::haxe.root.Type.enumEq<object>((object) (this.heroLevel), (object) (otherReason.heroLevel))) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<object>((object) (this.heroFuse), (object) (otherReason.heroFuse))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ChangeRareSkill", new object[]{this.oldSkill, this.rareHeroDef, this.heroLevel, this.heroFuse});
		}
		
		
	}
}
