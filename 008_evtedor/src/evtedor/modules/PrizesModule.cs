using haxe.lang;
using haxe.root;

namespace evtedor.modules {
	/// <summary>
	/// The prizes of a rewarded video: defs.videoOfferPrizePacks lists pack names by the number of
	/// videos seen, defs.prizePacks.&lt;name&gt;.prizes the prizes of a pack ({reward, isGuaranteed,
	/// isHidden}). A pack is drawn before the video (the guaranteed prizes and one other by chance,
	/// kept in self.rewardedVideoData.currentRewards.preprocessedPrizes) and given after it.
	/// </summary>
	public class PrizesModule : HxObject {
		public evtedor.Context context;

		public PrizesModule(evtedor.Context context) {
			this.context = context;
		}

		public virtual object getPrizePack(string name) {
			object pack = this.context.defs._get(new Array(new object[]{"prizePacks", name}));
			if (pack == null) {
				throw HaxeException.wrap("Value is null! (prizePacks." + name + ")");
			}
			return pack;
		}

		/// <summary>
		/// The pack for the current video: the entry of videoOfferPrizePacks at the number of videos
		/// of this kind seen, the first one past the end.
		/// </summary>
		string getCurrentPackName() {
			Array names = (Array) this.context.defs._get(new Array(new object[]{"videoOfferPrizePacks"}));
			object data = this.context.storage._get(new Array(new object[]{"self", "rewardedVideoData"}));
			string adContentId = (data != null) ? Runtime.toString(Reflect.field(data, "currentAdContentId")) : null;
			object counts = (data != null) ? Reflect.field(data, "videoOffersViewCounts") : null;
			object seen = (counts != null && adContentId != null) ? Reflect.field(counts, adContentId) : null;
			int index = (seen != null) ? Runtime.toInt(seen) : 0;
			return Runtime.toString(names.__get((index < names.length && index >= 0) ? index : 0));
		}

		public virtual void preprocessPrizePack() {
			Array prizes = (Array) Reflect.field(this.getPrizePack(this.getCurrentPackName()), "prizes");
			Array chosen = new Array(new object[0]);
			Array others = new Array(new object[0]);
			for (int i = 0; i < prizes.length; i++) {
				object prize = prizes.__get(i);
				if (Runtime.toBool(Reflect.field(prize, "isGuaranteed"))) {
					chosen.push(prize);
				}
				else {
					others.push(prize);
				}
			}
			if (others.length > 0) {
				chosen.push(others.__get((int) System.Math.Floor(this.context.modules.random.random() * others.length)));
			}
			this.context.storage._set(new Array(new object[]{"self", "rewardedVideoData", "currentRewards", "preprocessedPrizes"}), chosen);
		}

		public virtual Array getPreprocessedPrizePack() {
			object prizes = this.context.storage._get(new Array(new object[]{"self", "rewardedVideoData", "currentRewards", "preprocessedPrizes"}));
			return (prizes != null) ? (Array) prizes : new Array(new object[0]);
		}

		/// <summary>
		/// Gives the drawn prizes and forgets them. Returns what was received.
		/// </summary>
		public virtual object dropPrizes(double time) {
			Array prizes = this.getPreprocessedPrizePack();
			Array received = new Array(new object[0]);
			for (int i = 0; i < prizes.length; i++) {
				Array got = this.context.modules.player.recieveRewards(Reflect.field(prizes.__get(i), "reward"), new DynamicObject(new int[0], new object[0], new int[0], new double[0]), ResourceChangeReason.VideoOfferReward("prize"), false, time);
				for (int j = 0; j < got.length; j++) {
					received.push(got.__get(j));
				}
			}
			this.context.storage._delete(new Array(new object[]{"self", "rewardedVideoData", "currentRewards", "preprocessedPrizes"}));
			return received;
		}
	}
}
