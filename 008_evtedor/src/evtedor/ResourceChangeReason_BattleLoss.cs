/*
 * Field-less reason case that only passes an integer to the base and names its tag.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_BattleLoss : ResourceChangeReason {
		public ResourceChangeReason_BattleLoss(): base(41) {
			
		}

		public override string getTag() {
			return "BattleLoss";
		}
	}
}
