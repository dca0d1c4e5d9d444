/*
 * Reason case for starting a unit recruit, carrying one unitId that drives equality, hashing and
 * the text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_UnitRecruitStart : ResourceChangeReason {
		public readonly string unitId;

		/// <summary>
		/// The 12 handed to the base is repeated in GetHashCode; keep the two values equal.
		/// </summary>
		public ResourceChangeReason_UnitRecruitStart(string unitId): base(12) {
			this.unitId = unitId;
		}
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.unitId});
		}


		public override string getTag() {
			return "UnitRecruitStart";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(12, new object[]{this.unitId});
		}


		/// <summary>
		/// A null from the as-cast means other was null or not a UnitRecruitStart, and false is
		/// returned; otherwise unitId decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_UnitRecruitStart a = other as ResourceChangeReason_UnitRecruitStart;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.unitId, a.unitId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("UnitRecruitStart", new object[]{this.unitId});
		}
	}
}
