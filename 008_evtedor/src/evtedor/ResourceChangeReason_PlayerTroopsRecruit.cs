/*
 * Field-less reason case that only gives the base its integer and supplies its tag.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_PlayerTroopsRecruit : ResourceChangeReason {
		public ResourceChangeReason_PlayerTroopsRecruit(): base(16) {
			
		}
		public override string getTag() {
			return "PlayerTroopsRecruit";
		}
	}
}
