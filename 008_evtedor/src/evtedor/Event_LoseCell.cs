/*
 * Event naming a lost cell by id. That id and the constant 7 passed to the base decide the
 * parameters, hash, equality and string form.
 */
namespace evtedor {
	public sealed class Event_LoseCell : global::evtedor.Event {
		public Event_LoseCell(string cellId) : base(7) {
			this.cellId = cellId;
		}
		
		public readonly string cellId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.cellId});
		}
		
		
		public override string getTag() {
			return "LoseCell";
		}
		
		
		/// <summary>
		/// Mixes 7 with cellId.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(7, new object[]{this.cellId});
		}
		
		
		/// <summary>
		/// Equal for the same reference or for another LoseCell with the same cellId; null gives
		/// false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_LoseCell x = other as global::evtedor.Event_LoseCell;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.cellId, x.cellId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("LoseCell", new object[]{this.cellId});
		}
		
	}
}
