/*
 * Field-free event with base constant 19 that overrides only getTag.
 */
namespace evtedor {
	public sealed class Event_CollectContractReward : global::evtedor.Event {
		public Event_CollectContractReward() : base(19) {
		}
		
		public override string getTag() {
			return "CollectContractReward";
		}
		
	}
}
