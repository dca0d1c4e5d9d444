/*
 * Reason case for opening a cell, carrying one cellId that decides equality, hashing and the text
 * form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_CellOpen : ResourceChangeReason {
		public readonly string cellId;

		/// <summary>
		/// The 42 handed to the base is also the first argument of GetHashCode; keep them matching.
		/// </summary>
		public ResourceChangeReason_CellOpen(string cellId): base(42) {
			this.cellId = cellId;
		}
		

		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.cellId});
		}


		public override string getTag() {
			return "CellOpen";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(42, new object[]{this.cellId});
		}


		/// <summary>
		/// A null result from the as-cast means other was null or not a CellOpen, and then false is
		/// returned.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_CellOpen a = other as ResourceChangeReason_CellOpen;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.cellId, a.cellId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("CellOpen", new object[]{this.cellId});
		}
	}
}
