/*
 * Resource change reason at index 99 carrying an int id and the uniqueClanHHId string. getParams,
 * GetHashCode, Equals and toString each list id first, then uniqueClanHHId, and that order must
 * match across all four.
 */
namespace evtedor;
public sealed class ResourceChangeReason_HeadHunterMilestone : ResourceChangeReason {
	public readonly int id;
	public readonly string uniqueClanHHId;
	public ResourceChangeReason_HeadHunterMilestone(int id, string uniqueClanHHId) : base(99) {
		this.id = id;
		this.uniqueClanHHId = uniqueClanHHId;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{id, uniqueClanHHId});
	}

	public override string getTag() {
		return "HeadHunterMilestone";
	}

	public override int GetHashCode() {
		// Index 99 matches the base constructor argument; both fields go in, in getParams order.
		return haxe.lang.Enum.paramsGetHashCode((int) (99), new object[]{id, uniqueClanHHId});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or a different reason type fails this cast, so Equals returns false.
		evtedor.ResourceChangeReason_HeadHunterMilestone a = other as evtedor.ResourceChangeReason_HeadHunterMilestone;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(((object) (id) ), ((object) (a.id) ))) {
			return false;
		}

		// Checked only after the ids matched; any mismatch returns false.
		if (!haxe.root.Type.enumEq(uniqueClanHHId, a.uniqueClanHHId)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("HeadHunterMilestone", new object[]{id, uniqueClanHHId});
	}

}
