/*
 * Records a resource change from opening a chest, identified by one string, defId, with index 47.
 * getParams, GetHashCode, Equals and toString each rely on that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ChestOpen : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ChestOpen(string defId) : base(47) {
			this.defId = defId;
		}
		
		
		public readonly string defId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.defId});
		}
		
		
		public override string getTag() {
			return "ChestOpen";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(47, new object[]{this.defId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_ChestOpen otherReason = other as global::evtedor.ResourceChangeReason_ChestOpen;
			// The same instance returns true at once, and null or another type returns false
			// through the failed cast. Otherwise defId alone decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.defId, otherReason.defId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ChestOpen", new object[]{this.defId});
		}
		
		
	}
}
