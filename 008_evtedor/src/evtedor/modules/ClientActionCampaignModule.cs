using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// Campaigns that bring a player back (retention, checked at each session start) or that a link
	/// opens (deepLink): defs.clientActionCampaigns.&lt;id&gt; = {type, conditions: [{offlineTime,
	/// limitCount, timeLimit}], gift}. A campaign applies when one of its conditions holds: the player
	/// was away offlineTime (since previousSessionStartTime), it applied fewer than limitCount times
	/// (self.clientActionCampaignCount) and timeLimit passed since it last did
	/// (self.clientActionCampaignTimes). Applying it gives its gift.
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
			if (limitCount != null && count != null && Runtime.toInt(count) >= Runtime.toInt(limitCount)) {
				return false;
			}
			object timeLimit = Reflect.field(condition, "timeLimit");
			if (timeLimit != null && last != null && time - Runtime.toDouble(last) < Runtime.toDouble(timeLimit)) {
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
