/*
 * Reports a failed batch task as a complex error code pairing BatchError with the task result's
 * error.
 */
using Elravan.Log;
using Elravan.Server;
using Rambo.Utils;

namespace Rambo.Models.ErrorHandlers
{
    class CommonBatchErrorHandler : ErrorHandlerWithCode
    {
        protected override ComplexErrorCode GetErrorCode(IProcessingTask task)
        {
            return new ComplexErrorCode(GameErrorCode.BatchError, task.Result.Error);
        }
    }
}
