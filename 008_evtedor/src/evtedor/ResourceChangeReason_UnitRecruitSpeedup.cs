/*
 * Reason case for speeding up a unit recruit, holding one unitId that determines equality, hashing
 * and the printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_UnitRecruitSpeedup : ResourceChangeReason {
		public readonly string unitId;

		/// <summary>
		/// The 15 passed to the base reappears in GetHashCode, so both must be edited together.
		/// </summary>
		public ResourceChangeReason_UnitRecruitSpeedup(string unitId): base(15) {
			this.unitId = unitId;
		}
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.unitId});
		}


		public override string getTag() {
			return "UnitRecruitSpeedup";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(15, new object[]{this.unitId});
		}


		/// <summary>
		/// A null, or a type other than UnitRecruitSpeedup, fails the as-cast and returns false;
		/// otherwise unitId alone decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_UnitRecruitSpeedup a = other as ResourceChangeReason_UnitRecruitSpeedup;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.unitId, a.unitId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("UnitRecruitSpeedup", new object[]{this.unitId});
		}
	}
}
