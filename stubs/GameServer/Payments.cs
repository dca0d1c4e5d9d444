// The game server's stand-in: in-app purchases and subscriptions, registered from a receipt of the billing stand-in's test grant alone and given as the product's defs give them.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml;
using haxe.lang;
using Array = haxe.root.Array;
using Reflect = haxe.root.Reflect;

namespace GameServer
{
	internal static class Payments
	{
		/// <summary>
		/// registerIap(receipt, platform): the purchase of a test receipt is the player's pending payment
		/// ({android: {data, signature, productId, orderId}}) under a new purchaseId, {success, purchaseId}; every other
		/// receipt {success: false}.
		/// </summary>
		public static JsonNode RegisterIap(evtedor.Context context, string receipt)
		{
			var purchase = TestPurchase(context, receipt);
			if (purchase == null)
				return new JsonObject { ["success"] = false, ["message"] = "invalid receipt" };
			var id = Next(context, "pendingPayments");
			context.storage._set(new Array(new object[] { "self", "pendingPayments", id.ToString() }), haxe.Json.parse(new JsonObject { ["android"] = purchase }.ToJsonString()));
			return new JsonObject { ["success"] = true, ["purchaseId"] = id };
		}

		/// <summary>
		/// checkPaymentStatus(purchaseId, currency, amount): the pending payment's product given as its defs give it (the
		/// instant reward's resources, its bonus counted in them as the market's card shows it), and for an offer's
		/// product (one with an offerSlot) the offer the player holds for it now (the rules' active offer of its tier, the
		/// product's valueId, in that slot) given too, its rewards' realBonus in gems (the rules hold no function that
		/// applies an offer's purchase), and gone from self.offers.current; the purchase counted (counterIapPurchased) and
		/// the payment no longer pending; refused for a payment not pending.
		/// </summary>
		public static void CheckPaymentStatus(evtedor.Context context, string purchaseId, double time)
		{
			var path = new Array(new object[] { "self", "pendingPayments", purchaseId });
			var payment = context.storage._get(path);
			if (payment == null)
				throw HaxeException.wrap("no pending payment " + purchaseId);
			var productId = Runtime.toString(Runtime.getField(Runtime.getField(payment, "android", 480549679, true), "productId", 1698535658, true));
			var instant = Reward(context, productId, "instant");
			if (Reflect.field(instant, "resources") != null)
				context.modules.player.addResources(Reflect.field(instant, "resources"), evtedor.ResourceChangeReason.PaymentService(productId));
			var tier = Runtime.toString(context.defs._get(new Array(new object[] { "products", productId, "valueId" })));
			var slot = Runtime.toString(context.defs._get(new Array(new object[] { "products", productId, "offerSlot" })));
			var offers = context.modules.offers.getActiveOffers(time);
			for (var i = 0; slot != null && i < offers.length; i++)
			{
				var offer = offers.__get(i);
				if (Runtime.toString(Reflect.field(offer, "tier")) != tier || Runtime.toString(Reflect.field(offer, "offerSlot")) != slot)
					continue;
				var bonus = Reflect.field(Reflect.field(offer, "rewards"), "realBonus");
				if (bonus != null)
					context.modules.player.addResources(haxe.Json.parse("{\"real\":" + Runtime.toInt(bonus) + "}"), evtedor.ResourceChangeReason.PaymentService(Runtime.toString(Reflect.field(offer, "type"))));
				context.storage._delete(new Array(new object[] { "self", "offers", "current", tier, slot }));
			}
			context.storage._set(new Array(new object[] { "self", "counterIapPurchased" }), Runtime.toInt(context.storage._get(new Array(new object[] { "self", "counterIapPurchased" }))) + 1);
			context.storage._delete(path);
		}

		/// <summary>
		/// registerSubscription(receipt, platform, currency, amount): the subscription tier of a test receipt's product
		/// (its subscriptionLink) the player's from now for the product's period, by the rules' subscriptions, and its
		/// order registered (registeredSubscriptionPayments), {success}; every other receipt {success: false}.
		/// </summary>
		public static JsonNode RegisterSubscription(evtedor.Context context, string receipt, string platform, double time)
		{
			var purchase = TestPurchase(context, receipt);
			if (purchase == null || context.modules.subscriptions.getSubscriptionLinkByProductId((string)purchase["productId"]) == null)
				return new JsonObject { ["success"] = false, ["message"] = "invalid receipt" };
			var period = XmlConvert.ToTimeSpan(Runtime.toString(Runtime.getField(Reward(context, (string)purchase["productId"], "subscription"), "period", 991650049, true)));
			var change = new JsonObject
			{
				["time"] = time,
				["active"] = true,
				["data"] = new JsonObject
				{
					["productId"] = (string)purchase["productId"],
					["platform"] = platform,
					["orderId"] = (string)purchase["orderId"],
					["startTime"] = time,
					["expirationTime"] = time + period.TotalMilliseconds,
					["isTrial"] = false,
					["isGracePeriod"] = false,
					["isOnPaused"] = false,
				},
			};
			context.modules.subscriptions.applySubscriptionChange(haxe.Json.parse(change.ToJsonString()), evtedor.modules.SubscriptionChangeSource.Payment, time);
			var id = Next(context, "registeredSubscriptionPayments");
			context.storage._set(new Array(new object[] { "self", "registeredSubscriptionPayments", id.ToString() }), haxe.Json.parse(new JsonObject { ["orderId"] = (string)purchase["orderId"] }.ToJsonString()));
			return new JsonObject { ["success"] = true };
		}

		/// <summary>
		/// The purchase of a receipt ({data, signature}, data Google Play's purchase JSON) when it is a test purchase
		/// (purchaseType 0, as the billing stand-in's test grant makes it) of a product of the defs, as {data, signature,
		/// productId, orderId}; null for every other receipt.
		/// </summary>
		private static JsonObject TestPurchase(evtedor.Context context, string receipt)
		{
			try
			{
				var parsed = JsonNode.Parse(receipt);
				var data = (string)parsed["data"];
				var purchase = JsonNode.Parse(data);
				var productId = (string)purchase["productId"];
				if ((int?)purchase["purchaseType"] != 0 || productId == null || context.defs._get(new Array(new object[] { "products", productId })) == null)
					return null;
				return new JsonObject
				{
					["data"] = data,
					["signature"] = (string)parsed["signature"] ?? "",
					["productId"] = productId,
					["orderId"] = (string)purchase["orderId"],
				};
			}
			catch (Exception e) when (e is System.Text.Json.JsonException || e is InvalidOperationException)
			{
				return null;
			}
		}

		/// <summary>The product's reward of that kind (productValues.reward.instant or .subscription).</summary>
		private static object Reward(evtedor.Context context, string productId, string kind)
		{
			var valueId = Runtime.toString(context.defs._get(new Array(new object[] { "products", productId, "valueId" })));
			return context.defs._get(new Array(new object[] { "productValues", valueId, "reward", kind }));
		}

		/// <summary>The id after the greatest the player's self.[field] holds (1 for none).</summary>
		private static int Next(evtedor.Context context, string field)
		{
			var entries = context.storage._get(new Array(new object[] { "self", field }));
			var ids = entries == null ? new Array(new object[0]) : Reflect.fields(entries);
			return Enumerable.Range(0, ids.length).Select(i => int.Parse(Runtime.toString(ids.__get(i)))).DefaultIfEmpty(0).Max() + 1;
		}
	}
}
