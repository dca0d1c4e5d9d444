/*
 * Sends under-attack errors to the reload dialog with a code that pairs the game error with the
 * server error, and sends no log.
 */
using Rambo.Services;
using Rambo.Utils;

namespace Rambo.Models.ErrorHandlers.Clan
{
    internal class UnderAttackErrorHandler : ErrorHandlerWithCode
    {
        public override bool WithSendLog => false;
        
        protected override ComplexErrorCode GetErrorCode(Elravan.Server.IProcessingTask task)
        {
            return new ComplexErrorCode(GameErrorCode.UnderAttack, task.Result.Error);
        }
    }
}
