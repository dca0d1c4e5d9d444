using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// The inbox: messages the server sends (the inbox service writes them into
	/// self.inboxMessages.&lt;id&gt;), each with its time, an optional duration after which it goes, and an
	/// optional reward ({reward, collected}) the player claims once. News (defs.inbox.&lt;id&gt; =
	/// {activityId, message}) show while their activity runs.
	/// </summary>
	public class InboxModule : HxObject {
		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;
		public evtedor.modules.chests.ChestsModule chests;
		public PlayerModule player;
		public evtedor.modules.heroes.HeroesModule heroes;
		public ActivitiesModule activities;

		public InboxModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs, evtedor.modules.chests.ChestsModule chests, PlayerModule player, evtedor.modules.heroes.HeroesModule heroes, ActivitiesModule activities) {
			this.storage = storage;
			this.defs = defs;
			this.chests = chests;
			this.player = player;
			this.heroes = heroes;
			this.activities = activities;
		}

		object getMessages() {
			return this.storage._get(new Array(new object[]{"self", "inboxMessages"}));
		}

		/// <summary>
		/// Drops the messages whose duration is over.
		/// </summary>
		public virtual void deleteOldMessages(double time) {
			object messages = this.getMessages();
			Array ids = (messages != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(messages) : new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				string id = Runtime.toString(ids.__get(i));
				object message = Reflect.field(messages, id);
				object duration = Reflect.field(message, "duration");
				object sent = Reflect.field(message, "time");
				if (duration != null && sent != null && Runtime.toDouble(sent) + Runtime.toDouble(duration) <= time) {
					this.deleteInboxMessage(id);
				}
			}
		}

		public virtual void deleteInboxMessage(string id) {
			object messages = this.getMessages();
			if (messages == null || Reflect.field(messages, id) == null) {
				throw HaxeException.wrap("Нет сообщения " + id);
			}
			this.storage._delete(new Array(new object[]{"self", "inboxMessages", id}));
		}

		/// <summary>
		/// Gives the message's reward and drops the message, so a reward is claimed once. Returns what
		/// was received as the client's OpenChestResultInfo list: one entry of no chest with the results.
		/// </summary>
		public virtual Array claimInboxMessageRewards(string id, double time) {
			object messages = this.getMessages();
			object message = (messages != null) ? Reflect.field(messages, id) : null;
			// The message's reward is {reward, collected}, as the client's InboxReward reads it.
			object inboxReward = (message != null) ? Reflect.field(message, "reward") : null;
			object reward = (inboxReward != null) ? Reflect.field(inboxReward, "reward") : null;
			if (reward == null || Runtime.toBool(Reflect.field(inboxReward, "collected"))) {
				throw HaxeException.wrap("В сообщении " + id + " нет награды");
			}
			object reason = new DynamicObject(new int[0], new object[0], new int[0], new double[0]);
			Reflect.setField(reason, "inbox", id);
			Array received = this.player.recieveRewards(reward, reason, ResourceChangeReason.InboxReward, false, time);
			this.storage._delete(new Array(new object[]{"self", "inboxMessages", id}));
			return new Array(new object[]{new DynamicObject(new int[]{142895325}, new object[]{received}, new int[0], new double[0])});
		}

		/// <summary>
		/// The news of the defs whose activity runs at time.
		/// </summary>
		public virtual Array getDefActiveNews(double time) {
			Array result = new Array(new object[0]);
			object news = this.defs._get(new Array(new object[]{"inbox"}));
			Array ids = (news != null) ? haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(news) : new Array(new object[0]);
			for (int i = 0; i < ids.length; i++) {
				object def = Reflect.field(news, Runtime.toString(ids.__get(i)));
				object activity = this.storage._get(new Array(new object[]{"self", "activities", Runtime.toString(Reflect.field(def, "activityId"))}));
				if (activity != null && evtedor.ActivityTools.isActive(activity, time)) {
					result.push(Reflect.field(def, "message"));
				}
			}
			return result;
		}
	}
}
