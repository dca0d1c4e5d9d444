/*
 * Records a resource change from spending a consumable, identified by materialId, with index 58.
 * getParams, GetHashCode, Equals and toString all work from that one value, so any new field must
 * be added to all four.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ConsumableSpend : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ConsumableSpend(string materialId) : base(58) {
			this.materialId = materialId;
		}
		
		
		public readonly string materialId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.materialId});
		}
		
		
		public override string getTag() {
			return "ConsumableSpend";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(58, new object[]{this.materialId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_ConsumableSpend otherReason = other as global::evtedor.ResourceChangeReason_ConsumableSpend;
			// Identity short-circuits to true. A null or other type returns false through the
			// failed as cast; after that, materialId alone decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.materialId, otherReason.materialId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ConsumableSpend", new object[]{this.materialId});
		}
		
		
	}
}
