/*
 * Reason case for a contract reward, keyed by one id string that drives equality, hashing and the
 * text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_ContractReward : ResourceChangeReason {
		public readonly string id;

		/// <summary>
		/// The 28 passed to the base is repeated in GetHashCode, so change the two together.
		/// </summary>
		public ResourceChangeReason_ContractReward(string id): base(28) {
			this.id = id;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id});
		}


		public override string getTag() {
			return "ContractReward";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(28, new object[]{this.id});
		}


		/// <summary>
		/// Only another ContractReward with an equal id under Type.enumEq matches; a null or any
		/// other reason type returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_ContractReward a = other as ResourceChangeReason_ContractReward;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.id, a.id))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("ContractReward", new object[]{this.id});
		}
	}
}
