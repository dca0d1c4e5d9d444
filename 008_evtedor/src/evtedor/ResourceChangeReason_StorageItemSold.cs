/*
 * Resource change reason at index 97 carrying one string id. getParams, GetHashCode, Equals and
 * toString each read only id.
 */
namespace evtedor;
public sealed class ResourceChangeReason_StorageItemSold : ResourceChangeReason {
	public readonly string id;
	public ResourceChangeReason_StorageItemSold(string id) : base(97) {
		this.id = id;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{id});
	}

	public override string getTag() {
		return "StorageItemSold";
	}

	public override int GetHashCode() {
		// Index 97 here matches the constructor's base argument; change both together.
		return haxe.lang.Enum.paramsGetHashCode((int) (97), new object[]{id});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails the cast and yields false.
		evtedor.ResourceChangeReason_StorageItemSold a = other as evtedor.ResourceChangeReason_StorageItemSold;
		if (a == null) {
			return false;
		}

		if (!haxe.root.Type.enumEq(id, a.id)) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("StorageItemSold", new object[]{id});
	}

}
