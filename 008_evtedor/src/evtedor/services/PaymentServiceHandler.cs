/*
 * Grants a completed in-app purchase and updates purchase statistics in storage. Resources come
 * from a temporary sale if one is stored, or else from the product value def. A stored temporary
 * offer for the product value overrides the module's active offer. The offer decides the change
 * reason, applies its reward, starts its cooldown and clears its stored tier entries. Purchase
 * count, spend, last purchase time and the most expensive product value are then updated.
 */
using haxe.lang;
using haxe.root;

namespace evtedor.services {
	public class PaymentServiceHandler : HxObject, evtedor.services.IServiceHandler {
		public Context context;

		public PaymentServiceHandler(Context ctx) {
			this.context = ctx;
		}

		public virtual void useResult(double time, object data) {
			object productDef = context.defs._get(new Array(new object[] { "products", Runtime.toString(Reflect.field(data, "productId")) }));
			if (productDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/services/PaymentServiceHandler.hx:12: characters 22-71)");
			// A one-slot array, so the sale callback can share it; if the slot stays null, the
			// product value's resources are used.
			object[] resources = new object[1];
			object saleValue = context.storage._get(new Array(new object[] { "self", "tempIapSale" }));
			if (saleValue != null) {
				new PaymentServiceHandler_useResult_14__Fun(resources, productDef, data, this).__hx_invoke1_o(0.0, saleValue);
			}
			string productValueId = Runtime.toString(Reflect.field(productDef, "valueId"));
			object productValueDef = context.defs._get(new Array(new object[] { "productValues", productValueId }));
			if (productValueDef == null)
				throw HaxeException.wrap("Value is null! (at src/rambo/services/PaymentServiceHandler.hx:46: characters 24-71)");
			resources[0] = resources[0] == null ? Reflect.field(productValueDef, "resources") : resources[0];
			object productValueOffer = context.storage._get(new Array(new object[] { "self", "tempIapOffers", productValueId }));
			object activeOffer = this.context.modules.offers.getActiveOffer(productValueId, time);
			object iapOffer = productValueOffer == null ? activeOffer : productValueOffer;
			// The change reason is the offer type when an offer applies, otherwise the product
			// value id.
			context.modules.player.addResources(resources[0], ResourceChangeReason.PaymentService(iapOffer == null ? productValueId : Runtime.toString(Reflect.field(iapOffer, "type"))));
			if (iapOffer != null) {
				this.context.modules.offers.applyOfferReward(iapOffer);
				this.context.storage._set(new Array(new object[] { "self", "offers", "lastPackBought" }), iapOffer);
				if (Runtime.toString(Reflect.field(iapOffer, "type")) != "global") {
					object cooldownDef = this.context.defs._get(new Array(new object[] { "offerSettings", "local", "cooldowns", Runtime.toString(Reflect.field(iapOffer, "type")) }));
					// Non-global offers are cooled down from the purchase time; a missing cooldown
					// def gives a cooldown ending at time itself.
					double cooldowndedUntil = time + (cooldownDef == null ? 0.0 : Runtime.toDouble(cooldownDef));
					this.context.storage._set(new Array(new object[] { "self", "offers", "cooldowns", Runtime.toString(Reflect.field(iapOffer, "type")) }), cooldowndedUntil);
				}
				// Both tier entries are removed, so the same tiered offer is not shown or reused
				// after purchase.
				if (context.storage._get(new Array(new object[] { "self", "tempIapOffers", Runtime.toString(Reflect.field(iapOffer, "tier")) })) != null) {
					this.context.storage._delete(new Array(new object[] { "self", "tempIapOffers", Runtime.toString(Reflect.field(iapOffer, "tier")) }));
				}
				if (context.storage._get(new Array(new object[] { "self", "offers", "current", Runtime.toString(Reflect.field(iapOffer, "tier")) })) != null) {
					this.context.storage._delete(new Array(new object[] { "self", "offers", "current", Runtime.toString(Reflect.field(iapOffer, "tier")) }));
				}
			}
			object prevCounterIapPurchased = context.storage._get(new Array(new object[] { "self", "counterIapPurchased" }));
			context.storage._set(
				new Array(new object[] { "self", "counterIapPurchased" }),
				(prevCounterIapPurchased == null ? 0 : Runtime.toInt(prevCounterIapPurchased)) + 1
			);
			object prevMoneySpentIapPurchased = context.storage._get(new Array(new object[] { "self", "moneySpentIapPurchased" }));
			// usdPrice is cut to a whole number before it is added: a 9.99 product adds 9.
			context.storage._set(
				new Array(new object[] { "self", "moneySpentIapPurchased" }),
				(prevMoneySpentIapPurchased == null ? 0 : Runtime.toInt(prevMoneySpentIapPurchased)) + (int)Runtime.toDouble(Reflect.field(productValueDef, "usdPrice"))
			);

			context.storage._set(new Array(new object[] { "self", "recentIapPurchasedTime" }), time);

			string maxIapPurchased = Runtime.toString(context.storage._get(new Array(new object[] { "self", "maxIapPurchased" })));
			bool isNewMaxIap = false;
			if (maxIapPurchased != null) {
				isNewMaxIap = compareIapPrice(productValueId, maxIapPurchased) > 0;
			} else {
				isNewMaxIap = true;
			}
			// The max is replaced only when the new product is strictly dearer, or when none was
			// stored.
			if (isNewMaxIap) {
				context.storage._set(new Array(new object[] { "self", "maxIapPurchased" }), productValueId);
			}
		}

		/// <summary>
		/// Returns 1, 0 or -1 by comparing whole-dollar usdPrice values; 4.99 against 4.50 gives 4
		/// - 4 and so 0.
		/// </summary>
		public virtual int compareIapPrice(string first, string second) {
			object productList = context.defs._get(new Array(new object[] { "productValues" }));
			int difference = (int)Runtime.toDouble(Reflect.field(Reflect.field(productList, first), "usdPrice")) - (int)Runtime.toDouble(Reflect.field(Reflect.field(productList, second), "usdPrice"));
			if (difference == 0) {
				return 0;
			} else if (difference > 0) {
				return 1;
			} else {
				return -1;
			}
		}
	}
}
