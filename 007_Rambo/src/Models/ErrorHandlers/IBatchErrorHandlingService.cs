namespace Rambo.Models.ErrorHandlers {
    /// <summary>
    /// Handles the errors of the batches of the processing queue; Init starts listening to the
    /// logic.
    /// </summary>
    public interface IBatchErrorHandlingService : IErrorHandlingServiceBase {
    }
}
