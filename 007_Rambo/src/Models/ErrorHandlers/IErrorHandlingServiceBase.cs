/*
 * A model service for error handling, started through Init.
 */
using Elravan.Common;

namespace Rambo.Models.ErrorHandlers {
    public interface IErrorHandlingServiceBase : IModelService {
        void Init();
    }
}
