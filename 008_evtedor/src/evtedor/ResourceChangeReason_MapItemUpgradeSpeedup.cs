/*
 * Reason case for speeding up a map item upgrade, holding a defId and a new level; equality,
 * hashing and text form use both in that order.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_MapItemUpgradeSpeedup : ResourceChangeReason {
		public readonly string defId;

		public readonly int newLvl;

		/// <summary>
		/// The 7 handed to the base is repeated in GetHashCode, so change both together.
		/// </summary>
		public ResourceChangeReason_MapItemUpgradeSpeedup(string defId, int newLvl): base(7) {
			this.defId = defId;
			this.newLvl = newLvl;
		}
		
		
		/// <summary>
		/// Order is defId then newLvl, the same as in GetHashCode and toString; keep all three
		/// aligned.
		/// </summary>
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.defId, this.newLvl});
		}


		public override string getTag() {
			return "MapItemUpgradeSpeedup";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(7, new object[]{this.defId, this.newLvl});
		}


		/// <summary>
		/// defId is compared first, then newLvl: ("a", 2) against ("a", 3) passes the first check
		/// and fails at the second.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_MapItemUpgradeSpeedup a = other as ResourceChangeReason_MapItemUpgradeSpeedup;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.defId, a.defId))  {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.newLvl, a.newLvl))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("MapItemUpgradeSpeedup", new object[]{this.defId, this.newLvl});
		}
	}
}
