/*
 * Records a resource change from buying a chest, holding defId and saleGroup, with index 46.
 * getParams, GetHashCode and toString list both values in that order, and Equals compares them in
 * the same order.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ChestBuy : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ChestBuy(string defId, string saleGroup) : base(46) {
			this.defId = defId;
			this.saleGroup = saleGroup;
		}
		
		
		public readonly string defId;
		
		public readonly string saleGroup;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.defId, this.saleGroup});
		}
		
		
		public override string getTag() {
			return "ChestBuy";
		}
		
		
		public override int GetHashCode() {
			// The hash mixes index 46 with both fields, matching the fields that Equals checks.
			return global::haxe.lang.Enum.paramsGetHashCode(46, new object[]{this.defId, this.saleGroup});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_ChestBuy otherReason = other as global::evtedor.ResourceChangeReason_ChestBuy;
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			// defId is compared first. A mismatch there returns false before saleGroup is looked
			// at.
			if (!global::haxe.root.Type.enumEq<string>(this.defId, otherReason.defId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.saleGroup, otherReason.saleGroup)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ChestBuy", new object[]{this.defId, this.saleGroup});
		}
		
		
	}
}
