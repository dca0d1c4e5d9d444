/*
 * Resource change reason at index 104 carrying an int amount. getParams, GetHashCode, Equals and
 * toString each read only amount.
 */
namespace evtedor;
public sealed class ResourceChangeReason_DuelCompetitionEnergy : ResourceChangeReason {
	public readonly int amount;
	public ResourceChangeReason_DuelCompetitionEnergy(int amount) : base(104) {
		this.amount = amount;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{amount});
	}

	public override string getTag() {
		return "DuelCompetitionEnergy";
	}

	public override int GetHashCode() {
		// Hash input is index 104, the same number the constructor passes to the base, plus
		// amount.
		return haxe.lang.Enum.paramsGetHashCode((int) (104), new object[]{amount});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		evtedor.ResourceChangeReason_DuelCompetitionEnergy a = other as evtedor.ResourceChangeReason_DuelCompetitionEnergy;
		if (a == null) {
			return false;
		}

		// amount is boxed to object on both sides before Type.enumEq; a null or different-type
		// argument has already returned false above.
		if (!haxe.root.Type.enumEq(((object) (amount) ), ((object) (a.amount) ))) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("DuelCompetitionEnergy", new object[]{amount});
	}

}
