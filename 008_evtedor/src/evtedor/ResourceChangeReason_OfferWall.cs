/*
 * Records a resource change from an offer wall, identified by the adsProvider string, with index
 * 82. getParams, GetHashCode, Equals and toString all use that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_OfferWall : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_OfferWall(string adsProvider) : base(82) {
			this.adsProvider = adsProvider;
		}
		
		
		public readonly string adsProvider;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.adsProvider});
		}
		
		
		public override string getTag() {
			return "OfferWall";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(82, new object[]{this.adsProvider});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_OfferWall otherReason = other as global::evtedor.ResourceChangeReason_OfferWall;
			// Identity returns true at once. A null or other type returns false through the failed
			// as cast; otherwise adsProvider alone decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.adsProvider, otherReason.adsProvider)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("OfferWall", new object[]{this.adsProvider});
		}
		
		
	}
}
