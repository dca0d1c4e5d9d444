/*
 * LotteryReward resource change reason: no parameters, index 91, tag "LotteryReward".
 */
namespace evtedor;
public sealed class ResourceChangeReason_LotteryReward : ResourceChangeReason {
	public ResourceChangeReason_LotteryReward() : base(91) {
	}

	public override string getTag() {
		return "LotteryReward";
	}

}
