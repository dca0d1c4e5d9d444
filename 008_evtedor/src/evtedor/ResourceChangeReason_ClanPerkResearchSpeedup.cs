/*
 * A parameterless resource change reason for speeding up clan perk research, with index 69.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanPerkResearchSpeedup : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanPerkResearchSpeedup() : base(69) {
		}
		
		
		public override string getTag() {
			return "ClanPerkResearchSpeedup";
		}
		
		
	}
}
