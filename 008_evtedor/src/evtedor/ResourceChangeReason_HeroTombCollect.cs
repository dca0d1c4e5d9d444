/*
 * Records a resource change from collecting at a hero tomb, keyed by an int fuse, with index 49.
 * getParams, GetHashCode, Equals and toString all work from that one number.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_HeroTombCollect : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_HeroTombCollect(int fuse) : base(49) {
			this.fuse = fuse;
		}
		
		
		public readonly int fuse;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.fuse});
		}
		
		
		public override string getTag() {
			return "HeroTombCollect";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(49, new object[]{this.fuse});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_HeroTombCollect otherReason = other as global::evtedor.ResourceChangeReason_HeroTombCollect;
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			// fuse is boxed so both sides go through the object form of enumEq. For example, fuse
			// 2 against fuse 3 returns false here.
			if (!global::haxe.root.Type.enumEq<object>((object) (this.fuse), (object) (otherReason.fuse))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("HeroTombCollect", new object[]{this.fuse});
		}
		
		
	}
}
