/*
 * Base for handlers that skip their own dialog. Handle passes a subclass-built error code to the
 * reloader's reload dialog and sends a log unless WithSendLog is turned off.
 */
using Elravan.Server;
using Rambo.Services;
using Rambo.Utils;

namespace Rambo.Models.ErrorHandlers
{
    internal abstract class ErrorHandlerWithCode : ProcessingErrorHandler
    {
        public override void Handle(IProcessingTask task)
        {
            Container.Use<IReloader>().ReloadAppDialog(GetErrorCode(task), WithSendLog);
        }

        public virtual bool WithSendLog => true;

        protected abstract ComplexErrorCode GetErrorCode(IProcessingTask task);
    }
}
