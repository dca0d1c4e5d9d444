/*
 * Resource change reason at index 98 carrying one string id. getParams, GetHashCode, Equals and
 * toString each read only id.
 */
namespace evtedor;
public sealed class ResourceChangeReason_InformantReset : ResourceChangeReason {
	public readonly string id;
	public ResourceChangeReason_InformantReset(string id) : base(98) {
		this.id = id;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{id});
	}

	public override string getTag() {
		return "InformantReset";
	}

	public override int GetHashCode() {
		// Index 98 must stay equal to the constructor's base argument.
		return haxe.lang.Enum.paramsGetHashCode((int) (98), new object[]{id});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails the cast, so Equals returns false.
		evtedor.ResourceChangeReason_InformantReset a = other as evtedor.ResourceChangeReason_InformantReset;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(id, a.id)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("InformantReset", new object[]{id});
	}

}
