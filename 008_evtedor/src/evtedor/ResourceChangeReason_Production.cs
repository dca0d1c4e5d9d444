/*
 * Reason case for production, carrying one defId that drives equality, hashing and the printed
 * form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_Production : ResourceChangeReason {
		public readonly string defId;

		/// <summary>
		/// The 9 given to the base is repeated in GetHashCode, so the two must change together.
		/// </summary>
		public ResourceChangeReason_Production(string defId): base(9) {
			this.defId = defId;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.defId});
		}


		public override string getTag() {
			return "Production";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(9, new object[]{this.defId});
		}


		/// <summary>
		/// A null, or any type other than Production, fails the as-cast and returns false;
		/// otherwise defId alone decides.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_Production a = other as ResourceChangeReason_Production;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.defId, a.defId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("Production", new object[]{this.defId});
		}
	}
}
