/*
 * Event recording a reputation type and an amount. Type, then amount, make up the parameters,
 * hash, equality and string form, with constant 20 given to the base.
 */
namespace evtedor {
	public sealed class Event_GainReputation : global::evtedor.Event {
		public Event_GainReputation(string type, int amount) : base(20) {
			this.type = type;
			this.amount = amount;
		}
		
		public readonly string type;
		
		public readonly int amount;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.type, this.amount});
		}
		
		
		public override string getTag() {
			return "GainReputation";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(20, new object[]{this.type, this.amount});
		}
		
		
		/// <summary>
		/// Identity returns true, and null or another event class returns false; otherwise both
		/// type and amount must match, with type checked first.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_GainReputation x = other as global::evtedor.Event_GainReputation;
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
		
		
		/// <summary>
		/// Renders the tag followed by type and amount.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("GainReputation", new object[]{this.type, this.amount});
		}
		
	}
}
