namespace evtedor.core {
	/// <summary>
	/// Where the logic's trace output goes; the client passes its own log.
	/// </summary>
	public interface Logger {
		void trace(string message);
	}
}
