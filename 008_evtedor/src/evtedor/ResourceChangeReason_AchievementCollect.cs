/*
 * Resource-change reason case that carries one achievement id and builds its equality, hash and
 * text form from that id through the haxe runtime helpers.
 */
using System;

namespace evtedor {
	public sealed class ResourceChangeReason_AchievementCollect : ResourceChangeReason {
		public readonly string achievementId;

		/// <summary>
		/// The 11 passed to the base is also fed to GetHashCode, so the two values must stay in
		/// step.
		/// </summary>
		public ResourceChangeReason_AchievementCollect(string achievementId): base(11) {
			this.achievementId = achievementId;
		}
		
		
		public override haxe.root.Array getParams() {
			return new haxe.root.Array(new object[]{this.achievementId});
		}


		public override string getTag() {
			return "AchievementCollect";
		}


		public override int GetHashCode() {
			return haxe.lang.Enum.paramsGetHashCode(11, new object[]{this.achievementId});
		}


		/// <summary>
		/// Only another AchievementCollect with a matching achievementId under Type.enumEq is
		/// equal; a null or a different reason type fails the as-cast below.
		/// </summary>
		public override bool Equals(object other) {
			if (object.ReferenceEquals(this, other))  {
				return true;
			}

			ResourceChangeReason_AchievementCollect a = other as ResourceChangeReason_AchievementCollect;
			if (((object) (a) ) == null) {
				return false;
			}

			if (!haxe.root.Type.enumEq(this.achievementId, a.achievementId))  {
				return false;
			}

			return true;
		}


		public override string toString() {
			return haxe.lang.Enum.paramsToString("AchievementCollect", new object[]{this.achievementId});
		}
	}
}
