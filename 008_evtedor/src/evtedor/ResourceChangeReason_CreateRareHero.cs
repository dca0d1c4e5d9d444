/*
 * Resource change reason at index 84 carrying one hero id. getParams, GetHashCode, Equals and
 * toString each read heroId alone.
 */
namespace evtedor;
public sealed class ResourceChangeReason_CreateRareHero : ResourceChangeReason {
	public readonly string heroId;
	public ResourceChangeReason_CreateRareHero(string heroId) : base(84) {
		this.heroId = heroId;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{heroId});
	}

	public override string getTag() {
		return "CreateRareHero";
	}

	public override int GetHashCode() {
		// Index 84 here must stay equal to the one passed to the base constructor.
		return haxe.lang.Enum.paramsGetHashCode((int) (84), new object[]{heroId});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails the cast, so Equals returns false.
		evtedor.ResourceChangeReason_CreateRareHero a = other as evtedor.ResourceChangeReason_CreateRareHero;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(heroId, a.heroId)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("CreateRareHero", new object[]{heroId});
	}

}
