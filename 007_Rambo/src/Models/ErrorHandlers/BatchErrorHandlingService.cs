/*
 * Routes errors raised by the shared logic's processing queue to registered handlers, skipping
 * server command tasks. On container set it registers the shared handlers, adds an under-attack
 * handler and uses the batch handler as the fallback. It then switches every registered dialog
 * handler to reload the app on close. Init subscribes and Reset unsubscribes, so the two must be
 * paired.
 */
#pragma warning disable 0067
using System.Collections.Generic;
using Elravan.Server;
using Rambo.Models.ErrorHandlers.Clan;
using Rambo.SharedLogic;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Services;
using Rambo.Services.ViewServices;
using UnityEngine;
using Elravan.Common;

#pragma warning disable 0618

namespace Rambo.Models.ErrorHandlers
{
    internal class BatchErrorHandlingService : ErrorHandlingServiceBase, IBatchErrorHandlingService, IResettable
    {
        protected override HashSet<ServerError> IgnoreErrors => _ignoreErrors;

        /// <summary>
        /// Empty, so no error code is filtered out before lookup.
        /// </summary>
        private readonly HashSet<ServerError> _ignoreErrors = new HashSet<ServerError>();

        protected override ProcessingErrorHandler CommonHandler => _commonHandler;

        private ProcessingErrorHandler _commonHandler;

        public override void Init()
        {
            base.Init();

            Use<ISharedLogic>().ProcessingQueueError += OnError;
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            RegisterErrorHandler<UnderAttackErrorHandler>("UnderAttack");

            _commonHandler = CreateErrorHandler<CommonBatchErrorHandler>();

            // A handler registered under several keys appears once per key and is set again each
            // time. Code-based handlers such as the under-attack one are skipped, and the fallback
            // is not in the table, so it keeps its own behaviour. An explicit ReloadApp also makes
            // Handle stop batch auto-sending before it shows the dialog.
            var handlers = GetAllHandlers();
            for (int i = handlers.Length - 1; i >= 0; i--) {
                var withDialog = handlers[i] as ErrorHandlerWithDialog;
                if (withDialog == null)
                    continue;
                withDialog.SetCloseBehaviour(ErrorHandlerWithDialog.Behaviour.ReloadApp);
            }

        }

        protected override void OnError(IProcessingTask task)
        {
            // Server command tasks are skipped here; the server command service handles those it
            // receives.
            if (task is ServerCommandTask)
                return;

            base.OnError(task);
        }

        public void Reset()
        {
            Use<ISharedLogic>().ProcessingQueueError -= OnError;
        }
    }
}
