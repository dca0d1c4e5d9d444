/*
 * Event with no fields and base constant 17; it overrides getTag only.
 */
namespace evtedor {
	public sealed class Event_JoinClan : global::evtedor.Event {
		public Event_JoinClan() : base(17) {
		}
		
		public override string getTag() {
			return "JoinClan";
		}
		
	}
}
