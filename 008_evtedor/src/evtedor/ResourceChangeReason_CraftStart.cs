/*
 * Reason case for starting a craft, keyed by one consumableId that decides equality, hashing and
 * the text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_CraftStart : ResourceChangeReason {
		public readonly string consumableId;

		/// <summary>
		/// The 32 given to the base is repeated in GetHashCode, so edit both together.
		/// </summary>
		public ResourceChangeReason_CraftStart(string consumableId): base(32) {
			this.consumableId = consumableId;
		}


		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.consumableId});
		}


		public override string getTag() {
			return "CraftStart";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(32, new object[]{this.consumableId});
		}


		/// <summary>
		/// A null, or anything other than a CraftStart, gives null from the as-cast and returns
		/// false; otherwise consumableId decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_CraftStart a = other as ResourceChangeReason_CraftStart;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.consumableId, a.consumableId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("CraftStart", new object[]{this.consumableId});
		}
	}
}
