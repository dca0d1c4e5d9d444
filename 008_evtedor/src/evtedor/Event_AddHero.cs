/*
 * Event carrying one hero definition id. Its tag, parameters, hash, equality and string form all
 * come from that id and the constant 14 passed to the base.
 */
namespace evtedor {
	public sealed class Event_AddHero : global::evtedor.Event {
		public Event_AddHero(string defId) : base(14) {
			this.defId = defId;
		}
		
		public readonly string defId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.defId});
		}
		
		
		public override string getTag() {
			return "AddHero";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(14, new object[]{this.defId});
		}
		
		
		/// <summary>
		/// The same reference is equal, and a null or non-AddHero argument is unequal; otherwise
		/// the ids decide.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_AddHero x = other as global::evtedor.Event_AddHero;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.defId, x.defId)) {
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Renders the tag with the id as its only parameter.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("AddHero", new object[]{this.defId});
		}
		
	}
}
