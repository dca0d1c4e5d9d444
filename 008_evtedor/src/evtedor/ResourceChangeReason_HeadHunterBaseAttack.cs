/*
 * Resource change reason at index 101 carrying the uniqueClanHHId string and an int score.
 * getParams, GetHashCode, Equals and toString each list uniqueClanHHId first, then score, and that
 * order must match in all four.
 */
namespace evtedor;
public sealed class ResourceChangeReason_HeadHunterBaseAttack : ResourceChangeReason {
	public readonly string uniqueClanHHId;
	public readonly int score;
	public ResourceChangeReason_HeadHunterBaseAttack(string uniqueClanHHId, int score) : base(101) {
		this.uniqueClanHHId = uniqueClanHHId;
		this.score = score;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{uniqueClanHHId, score});
	}

	public override string getTag() {
		return "HeadHunterBaseAttack";
	}

	public override int GetHashCode() {
		// Index 101 must equal the constructor's base argument; both fields go in, in getParams
		// order.
		return haxe.lang.Enum.paramsGetHashCode((int) (101), new object[]{uniqueClanHHId, score});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or a different reason type fails this cast and returns false.
		evtedor.ResourceChangeReason_HeadHunterBaseAttack a = other as evtedor.ResourceChangeReason_HeadHunterBaseAttack;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(uniqueClanHHId, a.uniqueClanHHId)) {
			return false;
		}

		// Reached only when the ids match; score is boxed before Type.enumEq.
		if (!haxe.root.Type.enumEq(((object) (score) ), ((object) (a.score) ))) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("HeadHunterBaseAttack", new object[]{uniqueClanHHId, score});
	}

}
