/*
 * Records a resource change from a purchase made with gold, identified by the resType string, with
 * index 76. getParams, GetHashCode, Equals and toString all rely on that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_PurchaseByGold : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_PurchaseByGold(string resType) : base(76) {
			this.resType = resType;
		}
		
		
		public readonly string resType;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.resType});
		}
		
		
		public override string getTag() {
			return "PurchaseByGold";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(76, new object[]{this.resType});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_PurchaseByGold otherReason = other as global::evtedor.ResourceChangeReason_PurchaseByGold;
			// Identity returns true at once. A null or other type returns false through the failed
			// cast; otherwise resType decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.resType, otherReason.resType)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("PurchaseByGold", new object[]{this.resType});
		}
		
		
	}
}
