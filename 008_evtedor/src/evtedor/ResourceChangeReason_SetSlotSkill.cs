/*
 * Records a resource change from setting a slot skill, identified by heroId, with index 51.
 * getParams, GetHashCode, Equals and toString all use that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_SetSlotSkill : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_SetSlotSkill(string heroId) : base(51) {
			this.heroId = heroId;
		}
		
		
		public readonly string heroId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.heroId});
		}
		
		
		public override string getTag() {
			return "SetSlotSkill";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(51, new object[]{this.heroId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_SetSlotSkill otherReason = other as global::evtedor.ResourceChangeReason_SetSlotSkill;
			// The same instance is equal at once. A null or other type returns false through the
			// failed cast; otherwise heroId decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.heroId, otherReason.heroId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("SetSlotSkill", new object[]{this.heroId});
		}
		
		
	}
}
