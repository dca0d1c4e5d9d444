/*
 * Reason case for instant research, holding an id, a sale group and a new level; equality, hashing
 * and text form use all three in that order.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_ResearchInstant : ResourceChangeReason {
		public readonly string id;

		public readonly string saleGroup;

		public readonly int newLevel;

		/// <summary>
		/// The 20 given to the base is also hashed in GetHashCode; keep them matching.
		/// </summary>
		public ResourceChangeReason_ResearchInstant(string id, string saleGroup, int newLevel): base(20) {
			this.id = id;
			this.saleGroup = saleGroup;
			this.newLevel = newLevel;
		}
		
		
		/// <summary>
		/// Order is id, saleGroup, newLevel, the same as in GetHashCode and toString; keep all
		/// three aligned.
		/// </summary>
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id, this.saleGroup, this.newLevel});
		}


		public override string getTag() {
			return "ResearchInstant";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(20, new object[]{this.id, this.saleGroup, this.newLevel});
		}


		/// <summary>
		/// Fields are compared in order and the first mismatch returns false: ("r", "g", 2) against
		/// ("r", "g", 3) passes id and saleGroup and fails only at newLevel.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_ResearchInstant a = other as ResourceChangeReason_ResearchInstant;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.id, a.id))  {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.saleGroup, a.saleGroup))  {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.newLevel, a.newLevel))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("ResearchInstant", new object[]{this.id, this.saleGroup, this.newLevel});
		}
	}
}
