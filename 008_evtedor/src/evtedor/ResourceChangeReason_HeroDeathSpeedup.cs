/*
 * Records a resource change from speeding up a hero's death timer, identified by heroId, with
 * index 57. getParams, GetHashCode, Equals and toString all build on that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_HeroDeathSpeedup : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_HeroDeathSpeedup(string heroId) : base(57) {
			this.heroId = heroId;
		}
		
		
		public readonly string heroId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.heroId});
		}
		
		
		public override string getTag() {
			return "HeroDeathSpeedup";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(57, new object[]{this.heroId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_HeroDeathSpeedup otherReason = other as global::evtedor.ResourceChangeReason_HeroDeathSpeedup;
			// The same instance is equal at once. A null or other type, including other
			// heroId-based reasons, returns false; otherwise heroId alone decides.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.heroId, otherReason.heroId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("HeroDeathSpeedup", new object[]{this.heroId});
		}
		
		
	}
}
