/*
 * Event holding one victory flag. The flag and base constant 23 set its parameters, hash, equality
 * and string form.
 */
namespace evtedor {
	public sealed class Event_FinishClanWar : global::evtedor.Event {
		public Event_FinishClanWar(bool victory) : base(23) {
			this.victory = victory;
		}
		
		public readonly bool victory;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.victory});
		}
		
		
		public override string getTag() {
			return "FinishClanWar";
		}
		
		
		/// <summary>
		/// Combines 23 with the flag.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(23, new object[]{this.victory});
		}
		
		
		/// <summary>
		/// A win event and a loss event are unequal; two events with the same flag are equal even
		/// as separate objects, and null gives false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_FinishClanWar x = other as global::evtedor.Event_FinishClanWar;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.victory, x.victory)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("FinishClanWar", new object[]{this.victory});
		}
		
	}
}
