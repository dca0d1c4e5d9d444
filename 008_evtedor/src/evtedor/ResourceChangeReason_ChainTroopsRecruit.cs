/*
 * Field-less reason case that only supplies its integer to the base and its tag text.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ChainTroopsRecruit : ResourceChangeReason {
		public ResourceChangeReason_ChainTroopsRecruit(): base(18) {
			
		}

		public override string getTag() {
			return "ChainTroopsRecruit";
		}
	}
}
