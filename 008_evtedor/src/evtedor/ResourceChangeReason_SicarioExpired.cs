/*
 * Resource change reason at index 108 carrying a hero id. getParams, GetHashCode, Equals and
 * toString each read heroId alone.
 */
namespace evtedor;
public sealed class ResourceChangeReason_SicarioExpired : ResourceChangeReason {
	public readonly string heroId;
	public ResourceChangeReason_SicarioExpired(string heroId) : base(108) {
		this.heroId = heroId;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{heroId});
	}

	public override string getTag() {
		return "SicarioExpired";
	}

	public override int GetHashCode() {
		// Hash input is index 108, the same number the constructor passes to the base, plus
		// heroId.
		return haxe.lang.Enum.paramsGetHashCode((int) (108), new object[]{heroId});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails this cast, so Equals returns false.
		evtedor.ResourceChangeReason_SicarioExpired a = other as evtedor.ResourceChangeReason_SicarioExpired;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(heroId, a.heroId)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("SicarioExpired", new object[]{heroId});
	}

}
