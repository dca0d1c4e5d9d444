/*
 * Event with no fields and base constant 13; only getTag is overridden.
 */
namespace evtedor {
	public sealed class Event_DefendBase : global::evtedor.Event {
		public Event_DefendBase() : base(13) {
		}
		
		public override string getTag() {
			return "DefendBase";
		}
		
	}
}
