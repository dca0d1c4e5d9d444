/*
 * Maps server error keys to handler instances and sends each reported task to one of them.
 * Subclasses supply the ignored error codes and a fallback handler. They call base.OnContainerSet
 * to register the shared handlers before adding their own, and route their error events into
 * OnError. OnError drops ignored codes, then looks up a handler by the result message, then by the
 * error code's enum name, and otherwise uses the fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Rambo.Models.ErrorHandlers.Clan;
using Rambo.SharedLogic;

namespace Rambo.Models.ErrorHandlers
{
    internal abstract class ErrorHandlingServiceBase : ServiceBase, IErrorHandlingServiceBase
    {
        protected abstract HashSet<ServerError> IgnoreErrors { get; }
        protected abstract ProcessingErrorHandler CommonHandler { get; }

        /// <summary>
        /// Keys are message strings or ServerError names compared case-sensitively. One handler
        /// instance may sit under several keys and then shares its state between them.
        /// </summary>
        private readonly Dictionary<string, ProcessingErrorHandler> _errorHandlers =
            new Dictionary<string, ProcessingErrorHandler>();


        private ProcessingErrorHandler GetErrorHandler(IProcessingTask task)
        {
            if (!string.IsNullOrEmpty(task.Result.Message))
            {
                if (_errorHandlers.TryGetValue(task.Result.Message, out var handler))
                    return handler;
            }
            
            // Enum.GetName returns null for a code that is not a defined ServerError member, and
            // this lookup is then skipped. With an empty message and a defined code, the member's
            // name is tried, and with no match the fallback handles the task.
            if (Enum.GetName(typeof(ServerError),task.Result.Error) != null)
            {
                if (_errorHandlers.TryGetValue(Enum.GetName(typeof(ServerError), task.Result.Error), out var handler))
                    return handler;
            }
            
            return CommonHandler;
        }

        protected ProcessingErrorHandler[] GetAllHandlers()
        {
            return _errorHandlers.Values.ToArray();
        }

        public virtual void Init()
        {
        }

        protected THandler RegisterErrorHandler<THandler>(params string[] errors)
            where THandler : ProcessingErrorHandler, new()
        {
            // Repeated keys within one call collapse first, so the same key passed twice registers
            // once.
            errors = errors.Distinct().ToArray();

            var existingError = errors.FirstOrDefault(error => _errorHandlers.ContainsKey(error));

            // A key already in the table is logged, and Dictionary.Add then throws
            // ArgumentException on it. Keys of this call that come before it stay added.
            if (existingError != null)
                Tracer.LogError($"Handler for error \"{existingError}\" already exists.", TagType.System);

            var handler = CreateErrorHandler<THandler>();

            errors.ForEach(error => _errorHandlers.Add(error, handler));

            return handler;
        }

        protected THandler CreateErrorHandler<THandler>()
            where THandler : ProcessingErrorHandler, new()
        {
            // The new handler goes through ShareContainer before use; dialog handlers throw in
            // Handle without a container.
            var handler = new THandler();
            ShareContainer(handler);
            return handler;
        }

        private void HandleCommandError(IProcessingTask task)
        {
            var handler = GetErrorHandler(task);
            handler.Handle(task);
        }

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            RegisterErrorHandler<MinRaitingErrorHandler>("MinLevel", "MinRating");
            RegisterErrorHandler<MaxMembersErrorHandler>("MaxMembers");
            RegisterErrorHandler<MinMembersErrorHandler>("MinMembers");
            RegisterErrorHandler<DuplicatedCommandErrorHandler>("duplicatedCommandId", "command id was duplicated");
            RegisterErrorHandler<BadClanNameErrorHandler>("clan name exists");
            RegisterErrorHandler<PermissionDeniedErrorHandler>("PermissionDenied");
            RegisterErrorHandler<NotAMemberErrorHandler>("NotAMember");
            RegisterErrorHandler<BaseAttackFailErrorHandler>("BaseAttackFail");
            RegisterErrorHandler<BaseResetFailErrorHandler>("BaseResetFail");
            RegisterErrorHandler<HeadhuntingNotActiveErrorHandler>("HeadhuntingNotActive");
        }

        protected virtual void OnError(IProcessingTask task)
        {
            if (IgnoreErrors.Contains(task.Result.Error))
                return;
            HandleCommandError(task);
        }
    }
}
