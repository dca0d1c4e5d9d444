/*
 * LotteryJackpotReward resource change reason: no parameters, index 94, tag
 * "LotteryJackpotReward".
 */
namespace evtedor;
public sealed class ResourceChangeReason_LotteryJackpotReward : ResourceChangeReason {
	public ResourceChangeReason_LotteryJackpotReward() : base(94) {
	}

	public override string getTag() {
		return "LotteryJackpotReward";
	}

}
