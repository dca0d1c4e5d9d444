/*
 * Reason case for speeding up research, carrying an id and a new level that decide equality,
 * hashing and the printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_ResearchSpeedup : ResourceChangeReason {
		public readonly string id;

		public readonly int newLevel;

		/// <summary>
		/// The 22 passed to the base is repeated in GetHashCode, so change both together.
		/// </summary>
		public ResourceChangeReason_ResearchSpeedup(string id, int newLevel): base(22) {
			this.id = id;
			this.newLevel = newLevel;
		}
		
		
		/// <summary>
		/// id comes before newLevel here, in GetHashCode and in toString; keep the three lists in
		/// the same order.
		/// </summary>
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id, this.newLevel});
		}


		public override string getTag() {
			return "ResearchSpeedup";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(22, new object[]{this.id, this.newLevel});
		}


		/// <summary>
		/// Equal only when both id and newLevel match under Type.enumEq; a null or another reason
		/// type fails the as-cast, and the first differing field returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_ResearchSpeedup a = other as ResourceChangeReason_ResearchSpeedup;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.id, a.id))  {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.newLevel, a.newLevel))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("ResearchSpeedup", new object[]{this.id, this.newLevel});
		}
	}
}
