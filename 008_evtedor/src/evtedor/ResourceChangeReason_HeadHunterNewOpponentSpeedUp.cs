/*
 * Resource change reason at index 102 carrying the uniqueClanHHId string and an int baseLevel.
 * getParams, GetHashCode, Equals and toString each list uniqueClanHHId before baseLevel, so a
 * field change must be made in all four.
 */
namespace evtedor;
public sealed class ResourceChangeReason_HeadHunterNewOpponentSpeedUp : ResourceChangeReason {
	public readonly string uniqueClanHHId;
	public readonly int baseLevel;
	public ResourceChangeReason_HeadHunterNewOpponentSpeedUp(string uniqueClanHHId, int baseLevel) : base(102) {
		this.uniqueClanHHId = uniqueClanHHId;
		this.baseLevel = baseLevel;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{uniqueClanHHId, baseLevel});
	}

	public override string getTag() {
		return "HeadHunterNewOpponentSpeedUp";
	}

	public override int GetHashCode() {
		// Hash input is index 102, the same number passed to the base constructor, plus both
		// fields in getParams order.
		return haxe.lang.Enum.paramsGetHashCode((int) (102), new object[]{uniqueClanHHId, baseLevel});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails this cast and yields false.
		evtedor.ResourceChangeReason_HeadHunterNewOpponentSpeedUp a = other as evtedor.ResourceChangeReason_HeadHunterNewOpponentSpeedUp;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(uniqueClanHHId, a.uniqueClanHHId)) {
			return false;
		}

		// Reached only when the ids matched; baseLevel is boxed to object before Type.enumEq.
		if (!haxe.root.Type.enumEq(((object) (baseLevel) ), ((object) (a.baseLevel) ))) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("HeadHunterNewOpponentSpeedUp", new object[]{uniqueClanHHId, baseLevel});
	}

}
