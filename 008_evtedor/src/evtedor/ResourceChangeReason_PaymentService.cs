/*
 * Reason case tied to a payment product, holding one productId that determines equality, hashing
 * and the text form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_PaymentService : ResourceChangeReason {
		public readonly string productId;


		/// <summary>
		/// The 36 handed to the base is also the first argument of GetHashCode; keep them in step.
		/// </summary>
		public ResourceChangeReason_PaymentService(string productId): base(36) {
			this.productId = productId;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.productId});
		}


		public override string getTag() {
			return "PaymentService";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(36, new object[]{this.productId});
		}


		/// <summary>
		/// Only another PaymentService with an equal productId under Type.enumEq matches; a null or
		/// any other reason type returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_PaymentService a = other as ResourceChangeReason_PaymentService;
			if (a == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.productId, a.productId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("PaymentService", new object[]{this.productId});
		}
	}
}
