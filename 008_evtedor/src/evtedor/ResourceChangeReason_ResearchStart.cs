/*
 * Reason case for starting research, holding an id, a sale group and a new level; equality,
 * hashing and text form are built from all three in that order.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_ResearchStart : ResourceChangeReason {
		public readonly string id;

		public readonly string saleGroup;

		public readonly int newLevel;

		/// <summary>
		/// The 19 handed to the base is the same value used in GetHashCode; keep them in step.
		/// </summary>
		public ResourceChangeReason_ResearchStart(string id, string saleGroup, int newLevel): base(19) {
			this.id = id;
			this.saleGroup = saleGroup;
			this.newLevel = newLevel;
		}
		

		/// <summary>
		/// Order is id, saleGroup, newLevel, matching GetHashCode and toString; keep them aligned.
		/// </summary>
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id, this.saleGroup, this.newLevel});
		}


		public override string getTag() {
			return "ResearchStart";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(19, new object[]{this.id, this.saleGroup, this.newLevel});
		}


		/// <summary>
		/// All three fields must match, checked in order: ("r", "a", 1) against ("r", "b", 1) fails
		/// at saleGroup before newLevel is looked at.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_ResearchStart a = other as ResourceChangeReason_ResearchStart;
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
			return haxe.lang.Enum.paramsToString("ResearchStart", new object[]{this.id, this.saleGroup, this.newLevel});
		}
	}
}
