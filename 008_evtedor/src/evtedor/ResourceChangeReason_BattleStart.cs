/*
 * Field-less reason case: gives the base its integer and supplies its tag text.
 */
namespace evtedor {
	public sealed class ResourceChangeReason_BattleStart : ResourceChangeReason {
		public ResourceChangeReason_BattleStart(): base(39) {
			
		}

		public override string getTag() {
			return "BattleStart";
		}
	}
}
