/*
 * Reason case for a finished map item upgrade, holding one defId that determines equality, hashing
 * and the printed form.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_MapItemUpgradeComplete : ResourceChangeReason {
		public readonly string defId;

		/// <summary>
		/// The 8 passed to the base is also hashed in GetHashCode; keep the two values equal.
		/// </summary>
		public ResourceChangeReason_MapItemUpgradeComplete(string defId): base(8) {
			this.defId = defId;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.defId});
		}


		public override string getTag() {
			return "MapItemUpgradeComplete";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(8, new object[]{this.defId});
		}


		/// <summary>
		/// Only another MapItemUpgradeComplete with an equal defId under Type.enumEq matches; null
		/// or another reason type returns false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_MapItemUpgradeComplete a = other as ResourceChangeReason_MapItemUpgradeComplete;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.defId, a.defId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("MapItemUpgradeComplete", new object[]{this.defId});
		}
	}
}
