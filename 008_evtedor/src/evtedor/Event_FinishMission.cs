/*
 * Event with no fields and base constant 22; it overrides getTag only.
 */
namespace evtedor {
	public sealed class Event_FinishMission : global::evtedor.Event {
		public Event_FinishMission() : base(22) {
		}
		
		public override string getTag() {
			return "FinishMission";
		}
		
	}
}
