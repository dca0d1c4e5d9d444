/*
 * Event carrying one map item definition id. Its tag, parameters, hash and equality rest on that
 * id alone plus the constant 9 given to the base.
 */
namespace evtedor {
	public sealed class Event_BuildMapItem : global::evtedor.Event {
		public Event_BuildMapItem(string defId) : base(9) {
			this.defId = defId;
		}
		
		public readonly string defId;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.defId});
		}
		
		
		public override string getTag() {
			return "BuildMapItem";
		}
		
		
		/// <summary>
		/// Mixes constant 9 with defId.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(9, new object[]{this.defId});
		}
		
		
		/// <summary>
		/// Equal only for the same reference or for another BuildMapItem with a matching defId;
		/// null gives false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_BuildMapItem x = other as global::evtedor.Event_BuildMapItem;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.defId, x.defId)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("BuildMapItem", new object[]{this.defId});
		}
		
	}
}
