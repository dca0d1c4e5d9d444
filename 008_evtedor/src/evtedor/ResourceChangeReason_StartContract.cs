/*
 * Reason case for starting a contract, keyed by one id that determines equality, hashing and the
 * text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_StartContract : ResourceChangeReason {
		public readonly string id;

		/// <summary>
		/// The 24 passed to the base is repeated in GetHashCode; keep them equal.
		/// </summary>
		public ResourceChangeReason_StartContract(string id): base(24) {
			this.id = id;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id});
		}


		public override string getTag() {
			return "StartContract";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(24, new object[]{this.id});
		}


		/// <summary>
		/// A null, or any type other than StartContract, fails the as-cast and returns false;
		/// otherwise only the id comparison decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_StartContract a = other as ResourceChangeReason_StartContract;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.id, a.id))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("StartContract", new object[]{this.id});
		}
	}
}
