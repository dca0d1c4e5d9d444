namespace evtedor.services {
	/// <summary>
	/// A handler as ServiceProcessor looks it up by service type; every ServiceHandler is one.
	/// </summary>
	public interface IServiceHandler : evtedor.services.handlers.ServiceHandler {
	}
}
