/*
 * Event recording a consumable type and a count. Type, then count, form its parameters, hash,
 * equality and string form, with constant 21 passed to the base.
 */
namespace evtedor {
	public sealed class Event_GainHeroBoostConsumables : global::evtedor.Event {
		public Event_GainHeroBoostConsumables(string type, int count) : base(21) {
			this.type = type;
			this.count = count;
		}
		
		public readonly string type;
		
		public readonly int count;
		
		public override global::haxe.root.Array getParams() {
			return new global::haxe.root.Array(new object[]{this.type, this.count});
		}
		
		
		public override string getTag() {
			return "GainHeroBoostConsumables";
		}
		
		
		/// <summary>
		/// Hashes the same pair that Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return global::haxe.lang.Enum.paramsGetHashCode(21, new object[]{this.type, this.count});
		}
		
		
		/// <summary>
		/// After the identity and type checks, type is compared before count and the first mismatch
		/// returns false; the same type with counts 2 and 4 is unequal.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			
			global::evtedor.Event_GainHeroBoostConsumables x = other as global::evtedor.Event_GainHeroBoostConsumables;
			if (x == null) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.type, x.type)) {
				return false;
			}
			
			if (!global::haxe.root.Type.enumEq(this.count, x.count)) {
				return false;
			}
			
			return true;
		}
		
		
		public override string toString() {
			return global::haxe.lang.Enum.paramsToString("GainHeroBoostConsumables", new object[]{this.type, this.count});
		}
		
	}
}
