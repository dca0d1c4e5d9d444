/*
 * Records a resource change caused by activating a buff, identified by one string, buffId, with 59
 * passed to the base as its index. getParams, GetHashCode, Equals and toString all build on that
 * same single value.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_BuffActivate : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_BuffActivate(string buffId) : base(59) {
			this.buffId = buffId;
		}
		
		
		public readonly string buffId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array<object>(new object[]{this.buffId});
		}
		
		
		public override string getTag() {
			return "BuffActivate";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(59, new object[]{this.buffId});
		}
		
		
		public override bool Equals(object other) {
			global::evtedor.ResourceChangeReason_BuffActivate otherReason = other as global::evtedor.ResourceChangeReason_BuffActivate;
			// The same instance is equal at once. A null or any other type leaves otherReason null
			// and returns false.
			if (global::System.Object.ReferenceEquals(this, other)) {
				return true;
			}
			
			if (otherReason == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq<string>(this.buffId, otherReason.buffId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("BuffActivate", new object[]{this.buffId});
		}
		
		
	}
}
