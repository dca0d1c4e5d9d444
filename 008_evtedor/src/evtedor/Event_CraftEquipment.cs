/*
 * Event naming a consumable id and an amount. Both fields, id first, form its parameters, hash,
 * equality and string form, with constant 27 passed to the base.
 */
namespace evtedor {
	public sealed class Event_CraftEquipment : global::evtedor.Event {
		public Event_CraftEquipment(string consumableId, int amount) : base(27) {
			this.consumableId = consumableId;
			this.amount = amount;
		}
		
		public readonly string consumableId;
		
		public readonly int amount;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.consumableId, this.amount});
		}
		
		
		public override string getTag() {
			return "CraftEquipment";
		}
		
		
		/// <summary>
		/// Hashes the same two values that Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(27, new object[]{this.consumableId, this.amount});
		}
		
		
		/// <summary>
		/// Checks identity, then type, then consumableId, then amount, returning false at the first
		/// mismatch; the same id with amounts 1 and 2 is unequal.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_CraftEquipment x = other as global::evtedor.Event_CraftEquipment;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.consumableId, x.consumableId)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.amount, x.amount)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("CraftEquipment", new object[]{this.consumableId, this.amount});
		}
		
	}
}
