/*
 * Event naming an opened cell by id. That id and base constant 5 decide the parameters, hash,
 * equality and string form.
 */
namespace evtedor {
	public sealed class Event_OpenCell : global::evtedor.Event {
		public Event_OpenCell(string cellId) : base(5) {
			this.cellId = cellId;
		}
		
		public readonly string cellId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.cellId});
		}
		
		
		public override string getTag() {
			return "OpenCell";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(5, new object[]{this.cellId});
		}
		
		
		/// <summary>
		/// The same reference is equal, and null or another event class is unequal; otherwise
		/// cellId decides. An OpenCell and a LoseCell with the same id stay unequal because of the
		/// type check.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_OpenCell x = other as global::evtedor.Event_OpenCell;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.cellId, x.cellId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("OpenCell", new object[]{this.cellId});
		}
		
	}
}
