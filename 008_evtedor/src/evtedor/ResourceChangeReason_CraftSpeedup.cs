/*
 * Reason case for speeding up a craft, carrying one consumableId that drives equality, hashing and
 * the printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_CraftSpeedup : ResourceChangeReason {
		public readonly string consumableId;

		/// <summary>
		/// The 33 handed to the base matches the number used in GetHashCode; keep the two in step.
		/// </summary>
		public ResourceChangeReason_CraftSpeedup(string consumableId): base(33) {
			this.consumableId = consumableId;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.consumableId});
		}


		public override string getTag() {
			return "CraftSpeedup";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(33, new object[]{this.consumableId});
		}


		/// <summary>
		/// Only another CraftSpeedup with a matching consumableId is equal; a null or different
		/// type fails the as-cast and returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_CraftSpeedup a = other as ResourceChangeReason_CraftSpeedup;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.consumableId, a.consumableId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("CraftSpeedup", new object[]{this.consumableId});
		}
	}
}
