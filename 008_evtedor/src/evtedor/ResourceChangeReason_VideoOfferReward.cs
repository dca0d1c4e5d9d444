/*
 * Records a resource change from a video offer reward, identified by the offerType string, with
 * index 63. getParams, GetHashCode, Equals and toString all rely on that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_VideoOfferReward : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_VideoOfferReward(string offerType) : base(63) {
			this.offerType = offerType;
		}
		
		
		public readonly string offerType;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.offerType});
		}
		
		
		public override string getTag() {
			return "VideoOfferReward";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(63, new object[]{this.offerType});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_VideoOfferReward otherReason = other as global::evtedor.ResourceChangeReason_VideoOfferReward;
			// Identity returns true at once. A null or other type returns false through the failed
			// as cast; otherwise offerType alone decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.offerType, otherReason.offerType)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("VideoOfferReward", new object[]{this.offerType});
		}
		
		
	}
}
