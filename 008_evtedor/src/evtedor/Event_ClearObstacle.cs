/*
 * Event carrying one obstacle definition id, which together with constant 10 passed to the base
 * defines its tag, parameters, hash and equality.
 */
namespace evtedor {
	public sealed class Event_ClearObstacle : global::evtedor.Event {
		public Event_ClearObstacle(string defId) : base(10) {
			this.defId = defId;
		}
		
		public readonly string defId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.defId});
		}
		
		
		public override string getTag() {
			return "ClearObstacle";
		}
		
		
		/// <summary>
		/// Uses constant 10 and defId, the values that Equals relies on.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(10, new object[]{this.defId});
		}
		
		
		/// <summary>
		/// The same reference is equal, and null or a different event class is unequal; otherwise
		/// defId decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_ClearObstacle x = other as global::evtedor.Event_ClearObstacle;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.defId, x.defId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("ClearObstacle", new object[]{this.defId});
		}
		
	}
}
