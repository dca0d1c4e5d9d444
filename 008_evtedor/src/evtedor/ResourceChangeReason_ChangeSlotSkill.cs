/*
 * Records a resource change tied to changing a slot skill, keyed by one string, saleGroup, with
 * index 53. getParams, GetHashCode, Equals and toString all use that single value, so they must
 * change together.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ChangeSlotSkill : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ChangeSlotSkill(string saleGroup) : base(53) {
			this.saleGroup = saleGroup;
		}
		
		
		public readonly string saleGroup;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.saleGroup});
		}
		
		
		public override string getTag() {
			return "ChangeSlotSkill";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(53, new object[]{this.saleGroup});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_ChangeSlotSkill otherReason = other as global::evtedor.ResourceChangeReason_ChangeSlotSkill;
			// Identity short-circuits to true first. A null or a different type fails the as cast
			// and returns false; otherwise saleGroup decides the result.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.saleGroup, otherReason.saleGroup)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ChangeSlotSkill", new object[]{this.saleGroup});
		}
		
		
	}
}
