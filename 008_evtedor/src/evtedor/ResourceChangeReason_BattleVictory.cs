/*
 * Reason case for a battle win that holds a pvp flag and a BattleVictoryType; equality, hashing
 * and text form are all built from those two values in that order.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_BattleVictory : ResourceChangeReason {
		public readonly bool pvp;

		public readonly BattleVictoryType type;

		/// <summary>
		/// The 40 sent to the base is repeated in GetHashCode, so change both together.
		/// </summary>
		public ResourceChangeReason_BattleVictory(bool pvp, evtedor.BattleVictoryType type): base(40) {
			this.pvp = pvp;
			this.type = type;
		}
		
		
		/// <summary>
		/// Fields go in as pvp then type; GetHashCode and toString use the same order, and the
		/// three lists should stay aligned.
		/// </summary>
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.pvp, this.type});
		}


		public override string getTag() {
			return "BattleVictory";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(40, new object[]{this.pvp, this.type});
		}


		/// <summary>
		/// Both fields must match: pvp is checked first, then type, and the first mismatch returns
		/// false.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_BattleVictory a = other as ResourceChangeReason_BattleVictory;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.pvp, a.pvp))  {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.type, a.type))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("BattleVictory", new object[]{this.pvp, this.type});
		}
	}
}
