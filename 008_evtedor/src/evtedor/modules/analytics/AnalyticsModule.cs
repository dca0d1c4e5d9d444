namespace evtedor.modules.analytics {
	/// <summary>
	/// Builds the analytics events the client sends to its statistics server.
	/// </summary>
	public class AnalyticsModule : global::haxe.lang.HxObject {
		public DnaEventMaker eventMaker;

		public AnalyticsModule() {
			this.eventMaker = new DnaEventMaker();
		}
	}

	public class DnaEventMaker : global::haxe.lang.HxObject {
		public virtual DnaEvent createEvent(string name) {
			return new DnaEvent(name);
		}
	}
}
