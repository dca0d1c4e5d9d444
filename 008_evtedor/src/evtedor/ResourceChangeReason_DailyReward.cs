/*
 * A parameterless resource change reason for a daily reward, with index 81.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_DailyReward : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_DailyReward() : base(81) {
		}
		
		
		public override string getTag() {
			return "DailyReward";
		}
		
		
	}
}
