/*
 * Reason case for aborting a unit recruit, carrying one unitId that drives equality, hashing and
 * the printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_UnitRecruitAbort : ResourceChangeReason {
		public readonly string unitId;

		/// <summary>
		/// The 14 handed to the base is also hashed in GetHashCode, so change both together.
		/// </summary>
		public ResourceChangeReason_UnitRecruitAbort(string unitId): base(14) {
			this.unitId = unitId;
		}
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.unitId});
		}


		public override string getTag() {
			return "UnitRecruitAbort";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(14, new object[]{this.unitId});
		}


		/// <summary>
		/// A null from the as-cast means other was null or not a UnitRecruitAbort, and false is
		/// returned; otherwise unitId decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_UnitRecruitAbort a = other as ResourceChangeReason_UnitRecruitAbort;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.unitId, a.unitId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("UnitRecruitAbort", new object[]{this.unitId});
		}
	}
}
