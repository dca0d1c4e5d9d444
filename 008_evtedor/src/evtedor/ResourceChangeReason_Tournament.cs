/*
 * Records a resource change from a tournament, keyed by the ints league and position, with index
 * 61. getParams, GetHashCode, Equals and toString all use both values in that order.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_Tournament : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_Tournament(int league, int position) : base(61) {
			this.league = league;
			this.position = position;
		}
		
		
		public readonly int league;
		
		public readonly int position;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.league, this.position});
		}
		
		
		public override string getTag() {
			return "Tournament";
		}
		
		
		public override int GetHashCode() {
			// The hash mixes index 61 with league and position, matching the fields that Equals
			// compares.
			return global::haxe.lang.Enum.paramsGetHashCode(61, new object[]{this.league, this.position});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_Tournament otherReason = other as global::evtedor.ResourceChangeReason_Tournament;
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			// Both ints are boxed for the object form of enumEq. For example, league 1 position 3
			// against league 1 position 4 passes here and fails at the position check.
			if (!global::haxe.root.Type.enumEq<object>((object) (this.league), (object) (otherReason.league))) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<object>((object) (this.position), (object) (otherReason.position))) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("Tournament", new object[]{this.league, this.position});
		}
		
		
	}
}
