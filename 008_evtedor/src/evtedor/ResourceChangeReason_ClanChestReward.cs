/*
 * Resource change reason at index 90 carrying a week and a points value. getParams, GetHashCode,
 * Equals and toString each list week first, then points, and that order must match across all
 * four.
 */
namespace evtedor;
public sealed class ResourceChangeReason_ClanChestReward : ResourceChangeReason {
	public readonly int week;
	public readonly int points;
	public ResourceChangeReason_ClanChestReward(int week, int points) : base(90) {
		this.week = week;
		this.points = points;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{week, points});
	}

	public override string getTag() {
		return "ClanChestReward";
	}

	public override int GetHashCode() {
		// Uses the constructor's index 90 plus both fields in getParams order, so values that
		// Equals accepts get the same inputs here.
		return haxe.lang.Enum.paramsGetHashCode((int) (90), new object[]{week, points});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		evtedor.ResourceChangeReason_ClanChestReward a = other as evtedor.ResourceChangeReason_ClanChestReward;
		if (a == null) {
			return false;
		}

		// Fields are boxed to object for Type.enumEq and checked in declaration order; the first
		// mismatch returns false, so points is compared only once the weeks match.
		if (!haxe.root.Type.enumEq(((object) (week) ), ((object) (a.week) ))) {
			return false;
		}

		if (!haxe.root.Type.enumEq(((object) (points) ), ((object) (a.points) ))) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("ClanChestReward", new object[]{week, points});
	}

}
