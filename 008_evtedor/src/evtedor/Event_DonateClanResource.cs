/*
 * Event pairing a resource type string with an amount. Type, then amount, form its parameters,
 * hash, equality and string form, with constant 18 given to the base.
 */
namespace evtedor {
	public sealed class Event_DonateClanResource : global::evtedor.Event {
		public Event_DonateClanResource(string type, int amount) : base(18) {
			this.type = type;
			this.amount = amount;
		}
		
		public readonly string type;
		
		public readonly int amount;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.type, this.amount});
		}
		
		
		public override string getTag() {
			return "DonateClanResource";
		}
		
		
		/// <summary>
		/// Uses constant 18 and the two compared fields.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(18, new object[]{this.type, this.amount});
		}
		
		
		/// <summary>
		/// The same reference is equal, and null or another event class is not; otherwise type is
		/// compared before amount, and any difference gives false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_DonateClanResource x = other as global::evtedor.Event_DonateClanResource;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.type, x.type)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.amount, x.amount)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("DonateClanResource", new object[]{this.type, this.amount});
		}
		
	}
}
