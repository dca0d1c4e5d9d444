/*
 * Records a resource change from starting a key item repair, identified by cellId, with index 43.
 * getParams, GetHashCode, Equals and toString all use that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_KeyItemRepairStart : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_KeyItemRepairStart(string cellId) : base(43) {
			this.cellId = cellId;
		}
		
		
		public readonly string cellId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.cellId});
		}
		
		
		public override string getTag() {
			return "KeyItemRepairStart";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(43, new object[]{this.cellId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_KeyItemRepairStart otherReason = other as global::evtedor.ResourceChangeReason_KeyItemRepairStart;
			// Identity is equal at once. Only a non-null instance of this sealed type with an
			// equal cellId is equal, so a repair-speedup reason for the same cell is not.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.cellId, otherReason.cellId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("KeyItemRepairStart", new object[]{this.cellId});
		}
		
		
	}
}
