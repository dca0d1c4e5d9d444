/*
 * Reason case for clearing an obstacle, carrying one defId that drives equality, hashing and the
 * text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_ObstacleClear : ResourceChangeReason {
		public readonly string defId;

		/// <summary>
		/// The 10 given to the base is the same value hashed in GetHashCode; keep them matching.
		/// </summary>
		public ResourceChangeReason_ObstacleClear(string defId): base(10) {
			this.defId = defId;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.defId});
		}


		public override string getTag() {
			return "ObstacleClear";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(10, new object[]{this.defId});
		}


		/// <summary>
		/// A null, or a type other than ObstacleClear, fails the as-cast and returns false;
		/// otherwise defId alone decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_ObstacleClear a = other as ResourceChangeReason_ObstacleClear;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.defId, a.defId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("ObstacleClear", new object[]{this.defId});
		}
	}
}
