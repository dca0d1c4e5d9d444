/*
 * Resource change reason at index 96 carrying one string id. getParams, GetHashCode, Equals and
 * toString each read only id.
 */
namespace evtedor;
public sealed class ResourceChangeReason_ReturnReward : ResourceChangeReason {
	public readonly string id;
	public ResourceChangeReason_ReturnReward(string id) : base(96) {
		this.id = id;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{id});
	}

	public override string getTag() {
		return "ReturnReward";
	}

	public override int GetHashCode() {
		// Index 96 must stay equal to the constructor's base argument.
		return haxe.lang.Enum.paramsGetHashCode((int) (96), new object[]{id});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails the cast, so Equals returns false.
		evtedor.ResourceChangeReason_ReturnReward a = other as evtedor.ResourceChangeReason_ReturnReward;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(id, a.id)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("ReturnReward", new object[]{id});
	}

}
