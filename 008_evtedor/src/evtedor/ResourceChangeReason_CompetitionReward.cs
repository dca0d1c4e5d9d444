/*
 * Resource change reason at index 103 carrying a place, a score and a competition id. getParams,
 * GetHashCode, Equals and toString each use the three fields in the order place, score,
 * competitionId, so any field change must be made in all four.
 */
namespace evtedor;
public sealed class ResourceChangeReason_CompetitionReward : ResourceChangeReason {
	public readonly int place;
	public readonly int score;
	public readonly string competitionId;
	public ResourceChangeReason_CompetitionReward(int place, int score, string competitionId) : base(103) {
		this.place = place;
		this.score = score;
		this.competitionId = competitionId;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{place, score, competitionId});
	}

	public override string getTag() {
		return "CompetitionReward";
	}

	public override int GetHashCode() {
		// Hash input is the constructor's index 103 plus the same three fields as getParams, in
		// the same order.
		return haxe.lang.Enum.paramsGetHashCode((int) (103), new object[]{place, score, competitionId});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or a different reason type fails this cast and yields false.
		evtedor.ResourceChangeReason_CompetitionReward a = other as evtedor.ResourceChangeReason_CompetitionReward;
		if (a == null) {
			return false;
		}

		// The int fields are boxed before Type.enumEq; checks stop at the first mismatch, so
		// competitionId is compared only after place and score match.
		if (!haxe.root.Type.enumEq(((object) (place) ), ((object) (a.place) ))) {
			return false;
		}

		if (!haxe.root.Type.enumEq(((object) (score) ), ((object) (a.score) ))) {
			return false;
		}

		if (!haxe.root.Type.enumEq(competitionId, a.competitionId)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("CompetitionReward", new object[]{place, score, competitionId});
	}

}
