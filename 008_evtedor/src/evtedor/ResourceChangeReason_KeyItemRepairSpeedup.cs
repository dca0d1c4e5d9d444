/*
 * Records a resource change from speeding up a key item repair, identified by cellId, with index
 * 44. getParams, GetHashCode, Equals and toString all use that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_KeyItemRepairSpeedup : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_KeyItemRepairSpeedup(string cellId) : base(44) {
			this.cellId = cellId;
		}
		
		
		public readonly string cellId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.cellId});
		}
		
		
		public override string getTag() {
			return "KeyItemRepairSpeedup";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(44, new object[]{this.cellId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_KeyItemRepairSpeedup otherReason = other as global::evtedor.ResourceChangeReason_KeyItemRepairSpeedup;
			// Identity is equal at once. Only a non-null instance of this sealed type with an
			// equal cellId is equal, so a repair-start reason for the same cell is not.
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
			return global::haxe.lang.Enum.paramsToString("KeyItemRepairSpeedup", new object[]{this.cellId});
		}
		
		
	}
}
