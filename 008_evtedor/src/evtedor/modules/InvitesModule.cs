using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// The rewards for inviting friends, as the client shows them: self.invites.users maps each invited
	/// user to 0 (registered), 1 (reached the reward level, its reward waiting) or 2 (taken);
	/// defs.invites.byCount lists rewards for a number of registered users ({userCount, reward}),
	/// claimed ones by index in self.invites.claimedRewards. The invite services themselves are the
	/// server's.
	/// </summary>
	public class InvitesModule : HxObject {
		public evtedor.core.DataStorage storage;
		public evtedor.core.DefStorage defs;

		public InvitesModule(evtedor.core.DataStorage storage, evtedor.core.DefStorage defs) {
			this.storage = storage;
			this.defs = defs;
		}

		/// <summary>
		/// The rewards for a number of registered users that the users reach and that are not claimed.
		/// </summary>
		public virtual int getRegisterRewardCount() {
			Array byCount = (Array) this.defs._get(new Array(new object[]{"invites", "byCount"}));
			object users = this.storage._get(new Array(new object[]{"self", "invites", "users"}));
			Array claimed = (Array) this.storage._get(new Array(new object[]{"self", "invites", "claimedRewards"}));
			int usersCount = (users != null) ? Reflect.fields(users).length : 0;
			int count = 0;
			for (int i = 0; byCount != null && i < byCount.length; i++) {
				if (usersCount >= Runtime.toInt(Reflect.field(byCount.__get(i), "userCount")) && (claimed == null || claimed.indexOf(i, null) < 0)) {
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// The invited users whose level reward waits.
		/// </summary>
		public virtual int getLevelRewardCount() {
			object users = this.storage._get(new Array(new object[]{"self", "invites", "users"}));
			Array ids = (users != null) ? Reflect.fields(users) : new Array(new object[0]);
			int count = 0;
			for (int i = 0; i < ids.length; i++) {
				if (Runtime.toInt(Reflect.field(users, Runtime.toString(ids.__get(i)))) == 1) {
					count++;
				}
			}
			return count;
		}
	}
}
