/*
 * Reason case for aborting research, holding an id and a new level; equality, hashing and text
 * form all use both, id first.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_ResearchAbort : ResourceChangeReason {
		public readonly string id;

		public readonly int newLevel;

		/// <summary>
		/// The 21 passed to the base is the same number hashed in GetHashCode; keep them equal.
		/// </summary>
		public ResourceChangeReason_ResearchAbort(string id, int newLevel): base(21) {
			this.id = id;
			this.newLevel = newLevel;
		}
		

		/// <summary>
		/// Order is id then newLevel, matching GetHashCode and toString; keep the three lists
		/// aligned.
		/// </summary>
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id, this.newLevel});
		}


		public override string getTag() {
			return "ResearchAbort";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(21, new object[]{this.id, this.newLevel});
		}


		/// <summary>
		/// id is checked before newLevel: ("r", 1) against ("r", 2) passes the id check and returns
		/// false at newLevel.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_ResearchAbort a = other as ResourceChangeReason_ResearchAbort;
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
			return haxe.lang.Enum.paramsToString("ResearchAbort", new object[]{this.id, this.newLevel});
		}
	}
}
