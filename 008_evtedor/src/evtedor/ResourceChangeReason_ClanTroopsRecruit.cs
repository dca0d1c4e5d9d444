/*
 * Field-less reason case: passes an integer to the base and returns its tag name.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_ClanTroopsRecruit : ResourceChangeReason {
		public ResourceChangeReason_ClanTroopsRecruit(): base(17) {
			
		}

		public override string getTag() {
			return "ClanTroopsRecruit";
		}
	}
}
