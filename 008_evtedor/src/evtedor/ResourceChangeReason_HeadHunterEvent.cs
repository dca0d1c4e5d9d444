/*
 * Resource change reason at index 100 carrying an int place. getParams, GetHashCode, Equals and
 * toString each read only place.
 */
namespace evtedor;
public sealed class ResourceChangeReason_HeadHunterEvent : ResourceChangeReason {
	public readonly int place;
	public ResourceChangeReason_HeadHunterEvent(int place) : base(100) {
		this.place = place;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{place});
	}

	public override string getTag() {
		return "HeadHunterEvent";
	}

	public override int GetHashCode() {
		// Hash input is index 100, matching the base constructor argument, plus place.
		return haxe.lang.Enum.paramsGetHashCode((int) (100), new object[]{place});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		evtedor.ResourceChangeReason_HeadHunterEvent a = other as evtedor.ResourceChangeReason_HeadHunterEvent;
		if (a == null) {
			return false;
		}

		// place is boxed on both sides for Type.enumEq; a null or different-type argument has
		// already returned false.
		if (!haxe.root.Type.enumEq(((object) (place) ), ((object) (a.place) ))) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("HeadHunterEvent", new object[]{place});
	}

}
