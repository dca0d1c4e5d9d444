/*
 * Builds the statistics payload for a subscription auto-renewal from a change record. It reads
 * productId and orderId from change.data, finds the product's value definition through the
 * product's valueId and takes its usdPrice. It also requires the player's userId and adds the
 * current level and the headquarters level. The result is a dynamic object holding the event name
 * "subscriptionAutoRenewal", the payer id and an event-data object.
 */
using haxe.lang;
using haxe.root;
using System;


namespace evtedor.modules.stats._SubscriptionAutoRenewalStat {
	public sealed class SubscriptionAutoRenewalStat_Impl_ {
		public SubscriptionAutoRenewalStat_Impl_() {
		}
		
		
		public static object _new(evtedor.core.DefStorage defStorage, evtedor.core.DataStorage storage, evtedor.modules.player.CurrentLevelProvider levelProvider, object change) {
			// change and change.data must exist, because these reads are not guarded.
			string productId = Runtime.toString(Runtime.getField(Runtime.getField(change, "data", 1113806378, true), "productId", 1698535658, true));
			string orderId = Runtime.toString(Runtime.getField(Runtime.getField(change, "data", 1113806378, true), "orderId", 1940451337, true));

			// productId must name a product in the products definitions, and that product's
			// valueId must name an entry in productValues; the reads that follow are not guarded.
			object product = Reflect.field(defStorage._get(new Array<object>(new object[]{"products"})), productId);
			object productValue = Reflect.field(defStorage._get(new Array<object>(new object[]{"productValues"})), Runtime.toString(Runtime.getField(product, "valueId", 1886141868, true)));
			// usdPrice is stored in whole cents (499 for 4.99), read as an Int.
			int productCost = (int)Runtime.getField_f(productValue, "usdPrice", 698045539, true) * 100;

			object self = Runtime.getField(storage.data, "self", 1280347020, true);
			string userId = self != null ? Runtime.toString(Runtime.getField(self, "userId", 1106197254, true)) : null;

			string payerUserId = null;
			// A missing userId throws instead of producing an event without a payer.
			if (userId != null) {
				payerUserId = userId;
			}
			else {
				throw HaxeException.wrap("Value is null! (at src/rambo/modules/stats/SubscriptionAutoRenewalStat.hx:37: characters 26-57)");
			}

			// The provider's level is reported one higher, so 0 becomes 1.
			int currentLevel = levelProvider.getCurrentLevel() + 1;

			object selfData = Runtime.getField(storage.data, "self", 1280347020, true);
			object levels = selfData != null ? Runtime.getField(selfData, "levels", 609205871, true) : null;
			object headquarters = levels != null ? Reflect.field(levels, "headquarters") : null;
			// A missing headquarters level counts as 0 and is also reported one higher, so absent
			// data gives 1.
			int headquartersLvl = (headquarters != null ? Runtime.toInt(headquarters) : 0) + 1;

			object payload = null;
			// A missing orderId is sent as "NA". The two ids go in the object slots and the three
			// numbers in the double slots.
			object eventData = new DynamicObject(new int[]{1698535626, 2051364153}, new object[]{productId, orderId != null ? orderId : "NA"}, new int[]{412912059, 452538844, 473285433}, new double[]{headquartersLvl, productCost, currentLevel});
			payload = new DynamicObject(new int[]{1088435744, 1738964913, 1836776262}, new object[]{"subscriptionAutoRenewal", payerUserId, eventData}, new int[0], new double[0]);
			return payload;
		}
		
		
	}
}
