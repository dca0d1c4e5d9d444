/*
 * A parameterless resource change reason for an inbox reward, with index 75.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_InboxReward : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_InboxReward() : base(75) {
		}
		
		
		public override string getTag() {
			return "InboxReward";
		}
		
		
	}
}
