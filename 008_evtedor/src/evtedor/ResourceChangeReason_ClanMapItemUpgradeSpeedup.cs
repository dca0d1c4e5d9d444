/*
 * Records a resource change from speeding up the upgrade of a clan map item, identified by defId,
 * with index 74. getParams, GetHashCode, Equals and toString all use that one value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanMapItemUpgradeSpeedup : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanMapItemUpgradeSpeedup(string defId) : base(74) {
			this.defId = defId;
		}
		
		
		public readonly string defId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.defId});
		}
		
		
		public override string getTag() {
			return "ClanMapItemUpgradeSpeedup";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(74, new object[]{this.defId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_ClanMapItemUpgradeSpeedup otherReason = other as global::evtedor.ResourceChangeReason_ClanMapItemUpgradeSpeedup;
			// Identity returns true at once. Any other object is equal only if it is this exact
			// sealed type with an equal defId, so a build-speedup reason with the same defId is
			// not equal.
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
			return global::haxe.lang.Enum.paramsToString("ClanMapItemUpgradeSpeedup", new object[]{this.defId});
		}
		
		
	}
}
