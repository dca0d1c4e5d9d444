/*
 * Resource change reason at index 93 carrying a tokenOrigin string. getParams, GetHashCode, Equals
 * and toString each read tokenOrigin alone.
 */
namespace evtedor;
public sealed class ResourceChangeReason_LotteryRun : ResourceChangeReason {
	public readonly string tokenOrigin;
	public ResourceChangeReason_LotteryRun(string tokenOrigin) : base(93) {
		this.tokenOrigin = tokenOrigin;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{tokenOrigin});
	}

	public override string getTag() {
		return "LotteryRun";
	}

	public override int GetHashCode() {
		// Index 93 matches the constructor's base argument; change both together.
		return haxe.lang.Enum.paramsGetHashCode((int) (93), new object[]{tokenOrigin});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type, including LotteryReset, fails this cast and
		// yields false.
		evtedor.ResourceChangeReason_LotteryRun a = other as evtedor.ResourceChangeReason_LotteryRun;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(tokenOrigin, a.tokenOrigin)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("LotteryRun", new object[]{tokenOrigin});
	}

}
