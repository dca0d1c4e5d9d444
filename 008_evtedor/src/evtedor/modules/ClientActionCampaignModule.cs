using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Campaigns that bring a player back (retention, checked at each session start) or that a link
	/// opens (deepLink): defs.clientActionCampaigns.&lt;id&gt; = {type, conditions: [{offlineTime,
	/// limitCount: {limit, cooldown}, timeLimit: {startTime, endTime}}], gift}. A campaign applies when
	/// one of its conditions holds: the player was away offlineTime (since previousSessionStartTime),
	/// it applied fewer than limit times (self.clientActionCampaignCount) and cooldown passed since it
	/// last did (self.clientActionCampaignTimes), and the time is within timeLimit. Applying it gives
	/// its gift, and the offer pack it names (offer, a key of defs.offerPacks) as the player's deep
	/// link offer.
	/// </summary>
	public class ClientActionCampaignModule : HxObject {
		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;
		public InboxModule inbox;
		public OffersModule offers;
		public GiftModule gift;

		public ClientActionCampaignModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, InboxModule inbox, OffersModule offers, GiftModule gift) {
			this.storage = storage;
			this.defs = defs;
			this.inbox = inbox;
			this.offers = offers;
			this.gift = gift;
		}

		bool conditionHolds(string campaignId, object condition, double time) {
			object count = this.storage._get(new Array(new object[]{"self", "clientActionCampaignCount", campaignId}));
			object last = this.storage._get(new Array(new object[]{"self", "clientActionCampaignTimes", campaignId}));
			object limitCount = Reflect.field(condition, "limitCount");
			if (limitCount != null && count != null && Runtime.toInt(count) >= Runtime.toInt(Reflect.field(limitCount, "limit"))) {
				return false;
			}
			object cooldown = (limitCount != null) ? Reflect.field(limitCount, "cooldown") : null;
			if (cooldown != null && last != null && time - Runtime.toDouble(last) < Runtime.toDouble(cooldown)) {
				return false;
			}
			object timeLimit = Reflect.field(condition, "timeLimit");
			if (timeLimit != null && (time < Runtime.toDouble(Reflect.field(timeLimit, "startTime")) || time >= Runtime.toDouble(Reflect.field(timeLimit, "endTime")))) {
				return false;
			}
			object offlineTime = Reflect.field(condition, "offlineTime");
			if (offlineTime != null) {
				object previous = this.storage._get(new Array(new object[]{"self", "previousSessionStartTime"}));
				if (previous == null || time - Runtime.toDouble(previous) < Runtime.toDouble(offlineTime)) {
					return false;
				}
			}
			return true;
		}

		bool tryApply(string campaignId, object def, double time) {
			Array conditions = (Array) Reflect.field(def, "conditions");
			bool holds = conditions == null || conditions.length == 0;
			for (int i = 0; conditions != null && i < conditions.length && !holds; i++) {
				holds = this.conditionHolds(campaignId, conditions.__get(i), time);
			}
			if (!holds) {
				return false;
			}
			object giftId = Reflect.field(def, "gift");
			if (giftId != null) {
				this.gift.tryAddGift(Runtime.toString(giftId), time, campaignId);
			}
			object offerId = Reflect.field(def, "offer");
			if (offerId != null) {
				this.storage._set(new Array(new object[]{"self", "offers", "deepLinkOfferId"}), offerId);
				this.offers.applyDeepLinkOffer(time);
			}
			object count = this.storage._get(new Array(new object[]{"self", "clientActionCampaignCount", campaignId}));
			this.storage._set(new Array(new object[]{"self", "clientActionCampaignCount", campaignId}), ((count != null) ? Runtime.toInt(count) : 0) + 1);
			this.storage._set(new Array(new object[]{"self", "clientActionCampaignTimes", campaignId}), time);
			return true;
		}

		/// <summary>
		/// Applies every retention campaign whose conditions hold.
		/// </summary>
		public virtual void tryApplyRetentionCampaign(double time) {
			object campaigns = this.defs._get(new Array(new object[]{"clientActionCampaigns"}));
			Array ids = (campaigns != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(campaigns) : new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				string id = Runtime.toString(ids.__get(i));
				object def = Reflect.field(campaigns, id);
				if (Runtime.toString(Reflect.field(def, "type")) == "retention") {
					this.tryApply(id, def, time);
				}
			}
		}

		public virtual bool tryApplyDeepLinkCampaign(string campaignId, double time) {
			object def = this.defs._get(new Array(new object[]{"clientActionCampaigns", campaignId}));
			if (def == null || Runtime.toString(Reflect.field(def, "type")) != "deepLink") {
				return false;
			}
			return this.tryApply(campaignId, def, time);
		}
	}
}
