/*
 * Event carrying one hero definition id. Its tag, parameters, hash and equality rest on that id
 * and the constant 26 given to the base.
 */
namespace evtedor {
	public sealed class Event_FuseHero : global::evtedor.Event {
		public Event_FuseHero(string defId) : base(26) {
			this.defId = defId;
		}
		
		public readonly string defId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.defId});
		}
		
		
		public override string getTag() {
			return "FuseHero";
		}
		
		
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(26, new object[]{this.defId});
		}
		
		
		/// <summary>
		/// Equal for the same reference or for another FuseHero with a matching defId; null or
		/// other types are unequal.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_FuseHero x = other as global::evtedor.Event_FuseHero;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.defId, x.defId)) {
				return false;
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Tags FuseHero with defId as its only parameter.
		/// </summary>
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("FuseHero", new object[]{this.defId});
		}
		
	}
}
