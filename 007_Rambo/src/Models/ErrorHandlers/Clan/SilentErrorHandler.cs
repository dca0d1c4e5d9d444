/*
 * Swallows an error: Handle takes no action and shows nothing.
 */
using Elravan.Server;

namespace Rambo.Models.ErrorHandlers.Clan
{
    internal class SilentErrorHandler : ProcessingErrorHandler
    {
        public override void Handle(IProcessingTask task)
        {
            // Do nothing
        }
    }
}
