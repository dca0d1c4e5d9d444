/*
 * Reason case for skipping a mission quest, holding an id, a difficulty string and a count;
 * equality, hashing and text form use all three in that order.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_SkipMissionQuest : ResourceChangeReason {
		public readonly string id;

		public readonly string difficulty;

		public readonly int count;

		/// <summary>
		/// The 29 given to the base reappears in GetHashCode, so edit both together.
		/// </summary>
		public ResourceChangeReason_SkipMissionQuest(string id, string difficulty, int count): base(29) {
			this.id = id;
			this.difficulty = difficulty;
			this.count = count;
		}
		

		/// <summary>
		/// Order is id, difficulty, count, the same as in GetHashCode and toString; keep all three
		/// aligned.
		/// </summary>
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.id, this.difficulty, this.count});
		}


		public override string getTag() {
			return "SkipMissionQuest";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(29, new object[]{this.id, this.difficulty, this.count});
		}


		/// <summary>
		/// Fields are compared in order and the first mismatch returns false: ("q", "hard", 2)
		/// against ("q", "hard", 5) passes id and difficulty and fails only at count.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_SkipMissionQuest a = other as ResourceChangeReason_SkipMissionQuest;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.id, a.id))  {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.difficulty, a.difficulty))  {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.count, a.count))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("SkipMissionQuest", new object[]{this.id, this.difficulty, this.count});
		}
	}
}
