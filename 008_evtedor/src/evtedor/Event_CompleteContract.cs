/*
 * Event carrying the contract total value as an integer. Together with base constant 29, it drives
 * the tag-based string form, parameters, hash and equality.
 */
namespace evtedor {
	public sealed class Event_CompleteContract : global::evtedor.Event {
		public Event_CompleteContract(int contractTotalValue) : base(29) {
			this.contractTotalValue = contractTotalValue;
		}
		
		public readonly int contractTotalValue;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.contractTotalValue});
		}
		
		
		public override string getTag() {
			return "CompleteContract";
		}
		
		
		/// <summary>
		/// Combines 29 with contractTotalValue, matching the comparison in Equals.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(29, new object[]{this.contractTotalValue});
		}
		
		
		/// <summary>
		/// After the reference check, only another CompleteContract with the same
		/// contractTotalValue is equal; null returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_CompleteContract x = other as global::evtedor.Event_CompleteContract;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.contractTotalValue, x.contractTotalValue)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("CompleteContract", new object[]{this.contractTotalValue});
		}
		
	}
}
