/*
 * A parameterless resource change reason for dock resources, with index 80.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_DockResources : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_DockResources() : base(80) {
		}
		
		
		public override string getTag() {
			return "DockResources";
		}
		
		
	}
}
