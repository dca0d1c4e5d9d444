/*
 * A parameterless resource change reason for speeding up a clan factory, with index 70.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanFactorySpeedup : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_ClanFactorySpeedup() : base(70) {
		}
		
		
		public override string getTag() {
			return "ClanFactorySpeedup";
		}
		
		
	}
}
