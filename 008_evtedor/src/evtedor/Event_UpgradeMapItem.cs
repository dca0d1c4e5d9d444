/*
 * Event pairing a map item definition id with a level. Id, then level, form its parameters, hash,
 * equality and string form, with constant 8 given to the base.
 */
namespace evtedor {
	public sealed class Event_UpgradeMapItem : global::evtedor.Event {
		public Event_UpgradeMapItem(string defId, int level) : base(8) {
			this.defId = defId;
			this.level = level;
		}
		
		public readonly string defId;
		
		public readonly int level;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.defId, this.level});
		}
		
		
		public override string getTag() {
			return "UpgradeMapItem";
		}
		
		
		/// <summary>
		/// Hashes 8 with the two fields that Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(8, new object[]{this.defId, this.level});
		}
		
		
		/// <summary>
		/// Checks identity, type, then defId before level; the same item at levels 2 and 3 compares
		/// unequal.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_UpgradeMapItem x = other as global::evtedor.Event_UpgradeMapItem;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.defId, x.defId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.level, x.level)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("UpgradeMapItem", new object[]{this.defId, this.level});
		}
		
	}
}
