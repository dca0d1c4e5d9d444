/*
 * A parameterless resource change reason for collecting tribute, with index 45.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_TributeCollect : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_TributeCollect() : base(45) {
		}
		
		
		public override string getTag() {
			return "TributeCollect";
		}
		
		
	}
}
