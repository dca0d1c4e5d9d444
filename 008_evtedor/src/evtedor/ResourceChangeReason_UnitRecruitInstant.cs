/*
 * Reason case for an instant unit recruit, keyed by one unitId that decides equality, hashing and
 * the text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_UnitRecruitInstant : ResourceChangeReason {
		public readonly string unitId;

		/// <summary>
		/// The 13 given to the base is the same number used in GetHashCode; keep them in step.
		/// </summary>
		public ResourceChangeReason_UnitRecruitInstant(string unitId): base(13) {
			this.unitId = unitId;
		}
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.unitId});
		}


		public override string getTag() {
			return "UnitRecruitInstant";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(13, new object[]{this.unitId});
		}


		/// <summary>
		/// Only another UnitRecruitInstant with an equal unitId under Type.enumEq matches; a null
		/// or a different reason type returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_UnitRecruitInstant a = other as ResourceChangeReason_UnitRecruitInstant;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.unitId, a.unitId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("UnitRecruitInstant", new object[]{this.unitId});
		}
	}
}
