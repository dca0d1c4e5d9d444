/*
 * A parameterless resource change reason for creating a clan, with index 64.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanCreate : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanCreate() : base(64) {
		}
		
		
		public override string getTag() {
			return "ClanCreate";
		}
		
		
	}
}
