/*
 * Resource change reason at index 89 describing a sale offer through five fields: resourceType,
 * discountGroup, discount, resource and amount. getParams, GetHashCode, Equals and toString each
 * list the fields in that same order, so adding, removing or reordering a field means editing all
 * four in step.
 */
namespace evtedor;
public sealed class ResourceChangeReason_ResourceSaleOffer : ResourceChangeReason {
	public readonly string resourceType;
	public readonly string discountGroup;
	public readonly int discount;
	public readonly string resource;
	public readonly int amount;
	public ResourceChangeReason_ResourceSaleOffer(string resourceType, string discountGroup, int discount, string resource, int amount) : base(89) {
		this.resourceType = resourceType;
		this.discountGroup = discountGroup;
		this.discount = discount;
		this.resource = resource;
		this.amount = amount;
	}

	public override haxe.root.Array getParams() {
		return new haxe.root.Array(new object[]{resourceType, discountGroup, discount, resource, amount});
	}

	public override string getTag() {
		return "ResourceSaleOffer";
	}

	public override int GetHashCode() {
		// Hash input is index 89, the same number the constructor passes to the base, plus all
		// five fields in getParams order.
		return haxe.lang.Enum.paramsGetHashCode((int) (89), new object[]{resourceType, discountGroup, discount, resource, amount});
	}

	public override bool Equals(object other) {
		if (object.ReferenceEquals(this, other)) {
			return true;
		}

		// A null argument or any other reason type fails this cast and returns false.
		evtedor.ResourceChangeReason_ResourceSaleOffer a = other as evtedor.ResourceChangeReason_ResourceSaleOffer;
		if (a == null) {
			return false;
		}

		// Fields are checked in declaration order and the first mismatch returns false, so later
		// fields are compared only when earlier ones match. The int fields are boxed to object
		// before Type.enumEq, like the strings.
		if (!haxe.root.Type.enumEq(resourceType, a.resourceType)) {
			return false;
		}

		if (!haxe.root.Type.enumEq(discountGroup, a.discountGroup)) {
			return false;
		}

		if (!haxe.root.Type.enumEq(((object) (discount) ), ((object) (a.discount) ))) {
			return false;
		}

		if (!haxe.root.Type.enumEq(resource, a.resource)) {
			return false;
		}

		if (!haxe.root.Type.enumEq(((object) (amount) ), ((object) (a.amount) ))) {
			return false;
		}

		return true;
	}

	public override string toString() {
		return haxe.lang.Enum.paramsToString("ResourceSaleOffer", new object[]{resourceType, discountGroup, discount, resource, amount});
	}

}
