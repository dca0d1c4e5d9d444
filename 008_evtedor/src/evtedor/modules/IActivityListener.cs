namespace evtedor.modules {
	/// <summary>
	/// Told when an activity's state may have changed at the given time.
	/// </summary>
	public interface IActivityListener {
		void activityUpdated(string id, double time);
	}
}
