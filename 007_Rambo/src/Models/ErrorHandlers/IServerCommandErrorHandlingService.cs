namespace Rambo.Models.ErrorHandlers {
    /// <summary>
    /// Handles the errors of server commands (clan commands); Init starts listening to the logic.
    /// </summary>
    public interface IServerCommandErrorHandlingService : IErrorHandlingServiceBase {
    }
}
