/*
 * Event for a captured cell, holding a ProcessResult, the cell id and a player flag. Those three
 * fields, in that order, form its parameters, hash, equality and string form, with constant 6
 * given to the base.
 */
namespace evtedor {
	public sealed class Event_CaptureCell : global::evtedor.Event {
		public Event_CaptureCell(global::evtedor.battle.ProcessResult result, string cellId, bool player) : base(6) {
			this.result = result;
			this.cellId = cellId;
			this.player = player;
		}
		
		public readonly global::evtedor.battle.ProcessResult result;
		
		public readonly string cellId;
		
		public readonly bool player;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.result, this.cellId, this.player});
		}
		
		
		public override string getTag() {
			return "CaptureCell";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(6, new object[]{this.result, this.cellId, this.player});
		}
		
		
		/// <summary>
		/// Returns true at once for the same reference and false for null or any other event type,
		/// then requires result, cellId and player to match in turn.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_CaptureCell x = other as global::evtedor.Event_CaptureCell;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.result, x.result)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.cellId, x.cellId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.player, x.player)) {
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// The output lists result, cellId and player in constructor order.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("CaptureCell", new object[]{this.result, this.cellId, this.player});
		}
		
	}
}
