/*
 * A parameterless resource change reason for a Facebook reward, with index 60.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_FacebookReward : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_FacebookReward() : base(60) {
		}
		
		
		public override string getTag() {
			return "FacebookReward";
		}
		
		
	}
}
