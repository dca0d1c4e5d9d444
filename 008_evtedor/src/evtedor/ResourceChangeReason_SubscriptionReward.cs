/*
 * Field-less reason case that only passes its integer to the base and returns its tag name.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_SubscriptionReward : ResourceChangeReason {
		public ResourceChangeReason_SubscriptionReward(): base(38) {
			
		}

		public override string getTag() {
			return "SubscriptionReward";
		}
	}
}
