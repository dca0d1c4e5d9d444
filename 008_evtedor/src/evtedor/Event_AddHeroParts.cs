/*
 * Event pairing a hero definition id with an amount. Both fields feed getParams, equality, hashing
 * and the string form in that same order, with constant 25 passed to the base.
 */
namespace evtedor {
	public sealed class Event_AddHeroParts : global::evtedor.Event {
		public Event_AddHeroParts(string defId, int amount) : base(25) {
			this.defId = defId;
			this.amount = amount;
		}
		
		public readonly string defId;
		
		public readonly int amount;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.defId, this.amount});
		}
		
		
		public override string getTag() {
			return "AddHeroParts";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(25, new object[]{this.defId, this.amount});
		}
		
		
		/// <summary>
		/// Checks reference identity, then type, then defId before amount, and returns false at the
		/// first mismatch; events with equal ids but amounts 3 and 5 differ.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_AddHeroParts x = other as global::evtedor.Event_AddHeroParts;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.defId, x.defId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.amount, x.amount)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("AddHeroParts", new object[]{this.defId, this.amount});
		}
		
	}
}
