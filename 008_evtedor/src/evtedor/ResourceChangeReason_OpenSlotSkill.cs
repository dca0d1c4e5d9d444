/*
 * Records a resource change from opening a skill slot, keyed by the int slotSkillsCount, with
 * index 55. getParams, GetHashCode, Equals and toString all work from that one number.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_OpenSlotSkill : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_OpenSlotSkill(int slotSkillsCount) : base(55) {
			this.slotSkillsCount = slotSkillsCount;
		}
		
		
		public readonly int slotSkillsCount;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.slotSkillsCount});
		}
		
		
		public override string getTag() {
			return "OpenSlotSkill";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(55, new object[]{this.slotSkillsCount});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_OpenSlotSkill otherReason = other as global::evtedor.ResourceChangeReason_OpenSlotSkill;
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			// slotSkillsCount is boxed so both sides use the object form of enumEq. For example,
			// counts 3 and 3 pass this check, while 3 and 4 return false.
			if (!global::haxe.root.Type.enumEq<object>((object) (this.slotSkillsCount), (object) (otherReason.slotSkillsCount))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("OpenSlotSkill", new object[]{this.slotSkillsCount});
		}
		
		
	}
}
