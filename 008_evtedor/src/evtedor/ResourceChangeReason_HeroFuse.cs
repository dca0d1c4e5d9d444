/*
 * Records a resource change from fusing a hero, identified by heroId, with index 56. getParams,
 * GetHashCode, Equals and toString all rely on that single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_HeroFuse : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_HeroFuse(string heroId) : base(56) {
			this.heroId = heroId;
		}
		
		
		public readonly string heroId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.heroId});
		}
		
		
		public override string getTag() {
			return "HeroFuse";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(56, new object[]{this.heroId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_HeroFuse otherReason = other as global::evtedor.ResourceChangeReason_HeroFuse;
			// The same instance is equal at once. A null or other type returns false, even if it
			// carries the same heroId; otherwise heroId decides.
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
			return global::haxe.lang.Enum.paramsToString("HeroFuse", new object[]{this.heroId});
		}
		
		
	}
}
