/*
 * Event with no fields and base constant 12; it overrides only getTag.
 */
namespace evtedor {
	public sealed class Event_ResearchComplete : global::evtedor.Event {
		public Event_ResearchComplete() : base(12) {
		}
		
		public override string getTag() {
			return "ResearchComplete";
		}
		
	}
}
