/*
 * Event carrying a game id and an integer duel score delta. These two, game id first, drive the
 * parameters, hash, equality and string form, with constant 30 passed to the base.
 */
namespace evtedor {
	public sealed class Event_Duel : global::evtedor.Event {
		public Event_Duel(string gameId, int deltaDuelScore) : base(30) {
			this.gameId = gameId;
			this.deltaDuelScore = deltaDuelScore;
		}
		
		public readonly string gameId;
		
		public readonly int deltaDuelScore;
		
		/// <summary>
		/// Packs the fields in constructor order.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.gameId, this.deltaDuelScore});
		}
		
		
		public override string getTag() {
			return "Duel";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(30, new object[]{this.gameId, this.deltaDuelScore});
		}
		
		
		/// <summary>
		/// Identity returns true at once, and a null or non-Duel argument gives false; otherwise
		/// gameId and then deltaDuelScore must both match.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_Duel x = other as global::evtedor.Event_Duel;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.gameId, x.gameId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.deltaDuelScore, x.deltaDuelScore)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("Duel", new object[]{this.gameId, this.deltaDuelScore});
		}
		
	}
}
