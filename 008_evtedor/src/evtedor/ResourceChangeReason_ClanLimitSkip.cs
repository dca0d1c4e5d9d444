/*
 * A parameterless resource change reason for skipping a clan limit, with index 66.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanLimitSkip : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanLimitSkip() : base(66) {
		}
		
		
		public override string getTag() {
			return "ClanLimitSkip";
		}
		
		
	}
}
