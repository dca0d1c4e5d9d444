/*
 * A parameterless resource change reason for a clan war reward, with index 67.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanWarReward : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanWarReward() : base(67) {
		}
		
		
		public override string getTag() {
			return "ClanWarReward";
		}
		
		
	}
}
