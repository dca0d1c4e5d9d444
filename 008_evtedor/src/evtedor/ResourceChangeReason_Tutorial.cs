/*
 * A parameterless resource change reason for the tutorial, with index 62.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_Tutorial : global::evtedor.ResourceChangeReason {
		public ResourceChangeReason_Tutorial() : base(62) {
		}
		
		
		public override string getTag() {
			return "Tutorial";
		}
		
		
	}
}
