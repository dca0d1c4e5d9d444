/*
 * Reason case for aborting a craft, keyed by one consumableId that determines equality, hashing
 * and the text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_CraftAbort : ResourceChangeReason {
		public readonly string consumableId;

		/// <summary>
		/// The 34 sent to the base reappears in GetHashCode, so both must be changed together.
		/// </summary>
		public ResourceChangeReason_CraftAbort(string consumableId): base(34) {
			this.consumableId = consumableId;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.consumableId});
		}


		public override string getTag() {
			return "CraftAbort";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(34, new object[]{this.consumableId});
		}


		/// <summary>
		/// A null from the as-cast means other was null or not a CraftAbort, and false is returned;
		/// otherwise consumableId decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_CraftAbort a = other as ResourceChangeReason_CraftAbort;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.consumableId, a.consumableId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("CraftAbort", new object[]{this.consumableId});
		}
	}
}
