/*
 * Field-less reason case that gives the base an integer and supplies its tag text.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_CompletedContractsCountReset : ResourceChangeReason {
		public ResourceChangeReason_CompletedContractsCountReset(): base(26) {
			
		}
		public override string getTag() {
			return "CompletedContractsCountReset";
		}
	}
}
