/*
 * Reason case for speeding up a contract, holding one id that decides equality, hashing and the
 * printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_ContractSpeedUp : ResourceChangeReason {
		public readonly string id;

		/// <summary>
		/// The 27 given to the base is the same value hashed in GetHashCode; keep them equal.
		/// </summary>
		public ResourceChangeReason_ContractSpeedUp(string id): base(27) {
			this.id = id;
		}
		

		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id});
		}


		public override string getTag() {
			return "ContractSpeedUp";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(27, new object[]{this.id});
		}


		/// <summary>
		/// A null, or a type other than ContractSpeedUp, fails the as-cast; otherwise the id
		/// comparison alone decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_ContractSpeedUp a = other as ResourceChangeReason_ContractSpeedUp;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.id, a.id))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("ContractSpeedUp", new object[]{this.id});
		}
	}
}
