/*
 * Reason case for a black market purchase, keyed by one id string that drives equality, hashing
 * and the text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_BlackMarketBuying : ResourceChangeReason {
		public readonly string id;

		/// <summary>
		/// The 31 given to the base is the same number hashed in GetHashCode; keep them equal.
		/// </summary>
		public ResourceChangeReason_BlackMarketBuying(string id): base(31) {
			this.id = id;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id});
		}


		public override string getTag() {
			return "BlackMarketBuying";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(31, new object[]{this.id});
		}


		/// <summary>
		/// A null, or any type other than BlackMarketBuying, fails the as-cast and returns false;
		/// otherwise only the id comparison decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_BlackMarketBuying a = other as ResourceChangeReason_BlackMarketBuying;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.id, a.id))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("BlackMarketBuying", new object[]{this.id});
		}
	}
}
