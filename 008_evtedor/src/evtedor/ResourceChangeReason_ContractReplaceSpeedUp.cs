/*
 * Field-less reason case: hands the base an integer and names its tag.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ContractReplaceSpeedUp : ResourceChangeReason {
		public ResourceChangeReason_ContractReplaceSpeedUp(): base(25) {
			
		}
		public override string getTag() {
			return "ContractReplaceSpeedUp";
		}
	}
}
