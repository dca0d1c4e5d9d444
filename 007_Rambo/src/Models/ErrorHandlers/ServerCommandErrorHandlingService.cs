/*
 * Handles clan command errors from the shared logic, but only for server command tasks. It ignores
 * outdated-client warnings and duplicated command ids, falls back to the per-message command
 * dialog and adds an unknown-error handler to the shared set. Its handlers keep their own close
 * behaviour. Init subscribes and Reset unsubscribes.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server;
using Rambo.SharedLogic;

namespace Rambo.Models.ErrorHandlers
{
    internal class ServerCommandErrorHandlingService : ErrorHandlingServiceBase, IServerCommandErrorHandlingService,
        IResettable
    {
        protected override HashSet<ServerError> IgnoreErrors => _ignoreErrors;

        /// <summary>
        /// Checked against Result.Error before any lookup, so these codes are dropped even when
        /// their message has a handler.
        /// </summary>
        private readonly HashSet<ServerError> _ignoreErrors = new HashSet<ServerError>
        {
            ServerError.OutdatedClientWarning,
            ServerError.DuplicatedCommandId
        };

        protected override ProcessingErrorHandler CommonHandler => _commonHandler;

        private ErrorHandlerWithDialog _commonHandler;

        public override void Init()
        {
            base.Init();

            Use<ISharedLogic>().ClanCommandError += OnError;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            _commonHandler = CreateErrorHandler<CommonServerCommandErrorHandler>();

            RegisterErrorHandler<ClanUnknownErrorHandler>("UnknownError");
        }
        
        protected override void OnError(IProcessingTask task)
        {
            if(!(task is ServerCommandTask))
                return;
            
            base.OnError(task);
        }
        
        public void Reset()
        {
            Use<ISharedLogic>().ClanCommandError -= OnError;
        }
    }
}
