/*
 * Reason case for a black market refresh, holding one refresh count that determines equality,
 * hashing and the printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_BlackMarketRefresh : ResourceChangeReason {
		public readonly int refreshNumber;

		/// <summary>
		/// The 30 passed to the base reappears in GetHashCode, so edit both together.
		/// </summary>
		public ResourceChangeReason_BlackMarketRefresh(int refreshNumber): base(30) {
			this.refreshNumber = refreshNumber;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.refreshNumber});
		}


		public override string getTag() {
			return "BlackMarketRefresh";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(30, new object[]{this.refreshNumber});
		}


		/// <summary>
		/// Equality rests on refreshNumber alone: two instances built with 3 are equal and hash
		/// alike, while 3 against 4 fails the enumEq check and returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_BlackMarketRefresh a = other as ResourceChangeReason_BlackMarketRefresh;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.refreshNumber, a.refreshNumber))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("BlackMarketRefresh", new object[]{this.refreshNumber});
		}
	}
}
