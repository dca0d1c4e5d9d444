namespace evtedor.services.handlers {
	/// <summary>
	/// Applies one service result the server delivered, at the time of the command that uses it.
	/// </summary>
	public interface ServiceHandler {
		void useResult(double time, object data);
	}
}
