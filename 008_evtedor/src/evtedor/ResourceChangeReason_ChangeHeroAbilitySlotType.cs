/*
 * Resource change reason at index 83 that carries one hero id. getParams, GetHashCode, Equals and
 * toString each read heroId, so a new field must be added to all four to keep them consistent.
 */
namespace evtedor;
public sealed class ResourceChangeReason_ChangeHeroAbilitySlotType : ResourceChangeReason {
	public readonly string heroId;
	public ResourceChangeReason_ChangeHeroAbilitySlotType(string heroId) : base(83) {
		this.heroId = heroId;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{heroId});
	}

	public override string getTag() {
		return "ChangeHeroAbilitySlotType";
	}

	public override int GetHashCode() {
		// Hashes with the same index 83 that the constructor passes to the base, so the two
		// numbers must change together.
		return haxe.lang.Enum.paramsGetHashCode((int) (83), new object[]{heroId});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails this cast, so Equals returns false for
		// it.
		evtedor.ResourceChangeReason_ChangeHeroAbilitySlotType a = other as evtedor.ResourceChangeReason_ChangeHeroAbilitySlotType;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(heroId, a.heroId)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("ChangeHeroAbilitySlotType", new object[]{heroId});
	}

}
