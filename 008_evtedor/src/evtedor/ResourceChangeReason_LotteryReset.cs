/*
 * Resource change reason at index 92 carrying a tokenOrigin string. getParams, GetHashCode, Equals
 * and toString each read tokenOrigin alone.
 */
namespace evtedor;
public sealed class ResourceChangeReason_LotteryReset : ResourceChangeReason {
	public readonly string tokenOrigin;
	public ResourceChangeReason_LotteryReset(string tokenOrigin) : base(92) {
		this.tokenOrigin = tokenOrigin;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{tokenOrigin});
	}

	public override string getTag() {
		return "LotteryReset";
	}

	public override int GetHashCode() {
		// Index 92 here matches the constructor's base argument; change both together.
		return haxe.lang.Enum.paramsGetHashCode((int) (92), new object[]{tokenOrigin});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type, including LotteryRun with the same field,
		// fails this cast and yields false.
		evtedor.ResourceChangeReason_LotteryReset a = other as evtedor.ResourceChangeReason_LotteryReset;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(tokenOrigin, a.tokenOrigin)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("LotteryReset", new object[]{tokenOrigin});
	}

}
