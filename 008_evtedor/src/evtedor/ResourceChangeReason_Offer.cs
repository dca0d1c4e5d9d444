/*
 * Reason case for an offer, keyed by one offerType string that decides equality, hashing and the
 * printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_Offer : ResourceChangeReason {
		public readonly string offerType;

		/// <summary>
		/// The 37 passed to the base reappears in GetHashCode, so change both together.
		/// </summary>
		public ResourceChangeReason_Offer(string offerType): base(37) {
			this.offerType = offerType;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.offerType});
		}


		public override string getTag() {
			return "Offer";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(37, new object[]{this.offerType});
		}


		/// <summary>
		/// A null from the as-cast means other was null or not an Offer, and false is returned;
		/// otherwise offerType decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_Offer a = other as ResourceChangeReason_Offer;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.offerType, a.offerType))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("Offer", new object[]{this.offerType});
		}
	}
}
