/*
 * Field-less reason case that only passes its integer to the base and names its tag.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_CraftResult : ResourceChangeReason {
		public ResourceChangeReason_CraftResult(): base(35) {
			
		}

		public override string getTag() {
			return "CraftResult";
		}
	}
}
