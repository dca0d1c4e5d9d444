/*
 * A parameterless resource change reason for a clan donation, with index 65.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanDonate : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanDonate() : base(65) {
		}
		
		
		public override string getTag() {
			return "ClanDonate";
		}
		
		
	}
}
