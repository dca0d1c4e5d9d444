/*
 * Event holding one boolean, winTopLeagueStraight, which together with base constant 24 decides
 * the parameters, hash, equality and string form.
 */
namespace evtedor {
	public sealed class Event_FinishTournament : global::evtedor.Event {
		public Event_FinishTournament(bool winTopLeagueStraight) : base(24) {
			this.winTopLeagueStraight = winTopLeagueStraight;
		}
		
		public readonly bool winTopLeagueStraight;
		
		/// <summary>
		/// Single-element parameter array.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.winTopLeagueStraight});
		}
		
		
		public override string getTag() {
			return "FinishTournament";
		}
		
		
		/// <summary>
		/// Hashes constant 24 with the flag, the same inputs that Equals uses.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(24, new object[]{this.winTopLeagueStraight});
		}
		
		
		/// <summary>
		/// Reference identity gives true, and null or another event type gives false; otherwise the
		/// events are equal exactly when the two winTopLeagueStraight flags match.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_FinishTournament x = other as global::evtedor.Event_FinishTournament;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.winTopLeagueStraight, x.winTopLeagueStraight)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("FinishTournament", new object[]{this.winTopLeagueStraight});
		}
		
	}
}
