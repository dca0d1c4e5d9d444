/*
 * Routes clan command failures from the shared logic to error handlers and locks the UI while a
 * clan command runs. The constructor subscribes to the shared logic's execute, complete and error
 * events and registers one handler instance for each group of server message texts. On execute the
 * screen is locked and the task's ErrorUnique callback is pointed at common processing; complete
 * or error unlocks it. Common processing skips tasks that are not server command tasks and skips
 * ignorable error codes. Otherwise it looks up a handler by the result message, falling back to a
 * new generic handler, runs it, then raises OnError with the same message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Server;
using Rambo.Common;
using Rambo.Models.ErrorHandlers;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;

namespace Rambo.Models
{
	public class ServerCommandsManager
	{
		private readonly ISharedLogic _sharedLogic;
		private readonly IGuiManager _guiManager;

		private BlockingOverlay _blockingOverlay;

		/// <summary>
		/// Results with these error codes skip both the handler lookup and OnError.
		/// </summary>
		private readonly HashSet<ServerError> _ignorableErrors = new HashSet<ServerError>
			{
				ServerError.InvalidAuthorization,
				ServerError.InvalidClanInformation
			};

		/// <summary>
		/// Keyed by the server's message text, not by the error code; several keys may share one
		/// handler instance.
		/// </summary>
		private readonly Dictionary<string, ServerCommandErrorHandler> _errorHandlers = new Dictionary<string, ServerCommandErrorHandler>();

		public ServerCommandsManager(ISharedLogic sharedLogic, IDataCenter dataCenter, IGuiManager guiManager)
		{
			_sharedLogic = sharedLogic;
			_guiManager = guiManager;

			_sharedLogic.ClanCommandExecute += OnClanCommandExecute;
			_sharedLogic.ClanCommandComplete += OnClanCommandComplete;
			_sharedLogic.ClanCommandError += OnClanCommandError;

			// Both keys map to the same handler instance, so it is created and initialized once.
			RegisterErrorHandler<MinRaitingErrorHandler>("MinLevel", "MinRating");
			RegisterErrorHandler<MaxMembersErrorHandler>("MaxMembers");
			RegisterErrorHandler<UnknownErrorHandler>("UnknownError");
			RegisterErrorHandler<MinMembersErrorHandler>("MinMembers");
			RegisterErrorHandler<DuplicatedCommandErrorHandler>("duplicatedCommandId", "command id was duplicated");
			RegisterErrorHandler<BadClanNameErrorHandler>("clan name exists");
			RegisterErrorHandler<PermissionDeniedErrorHandler>("PermissionDenied");
			RegisterErrorHandler<NotAMemberErrorHandler>("NotAMember");
			RegisterErrorHandler<BaseAttackFailErrorHandler>("BaseAttackFail");
			RegisterErrorHandler<BaseResetFailErrorHandler>("BaseResetFail");
		}

		public event Action<string> OnError;

		private THandler CreateErrorHandler<THandler>() where THandler : ServerCommandErrorHandler, new()
		{
			THandler handler = new THandler();
			handler.Initialize(_sharedLogic, _guiManager);

			return handler;
		}

		private void RegisterErrorHandler<THandler>(params string[] errors) where THandler : ServerCommandErrorHandler, new()
		{
			// Duplicates within one call are dropped first, so the Add below cannot throw on them.
			errors = errors.Distinct().ToArray();
			// The check runs before anything is added, so a failed registration leaves the map
			// unchanged.
			string error = errors.FirstOrDefault(e => _errorHandlers.ContainsKey(e));
			if (error != null)
			{
				throw new ArgumentException(string.Format("Handler for error \"{0}\" already exists.", error));
			}
			THandler handler = CreateErrorHandler<THandler>();
			errors.ForEach(e => _errorHandlers.Add(e, handler));
		}

		private ServerCommandErrorHandler GetErrorHandler(string error)
		{
			ServerCommandErrorHandler handler;
			if (_errorHandlers.TryGetValue(error, out handler))
			{
				return handler;
			}
			// An unregistered message gets a fresh generic handler on every call, given the
			// message text through SetError.
			CommonServerCommandErrorHandler commonHandler = CreateErrorHandler<CommonServerCommandErrorHandler>();
			commonHandler.SetError(error);
			return commonHandler;
		}

		private void HandleCommandError(string error)
		{
			GetErrorHandler(error).Handle();
		}

		#region Event handlers

		private void OnClanCommandExecute(ServerCommandTask task)
		{
			BlockScreen();

			if (task != null)
			{
				// The failure is routed through the handler map only from this callback;
				// OnClanCommandError below just unlocks the screen.
				task.ErrorUnique = OnClanCommandErrorCommonProcessing;
			}
		}

		private void OnClanCommandComplete(ServerCommandTask task)
		{
			UnblockScreen();
		}

		private void OnClanCommandError(ServerCommandTask task)
		{
			UnblockScreen();
		}

		#endregion

		private void BlockScreen()
		{
			UiLockController.Lock(this, true);
		}

		private void UnblockScreen()
		{
			UiLockController.Lock(this, false);
		}

		#region processing common errors

		private void OnClanCommandErrorCommonProcessing(IProcessingTask task)
		{
			var serverCommandTask = task as ServerCommandTask;
			if (serverCommandTask == null)
			{
				return;
			}

			// The check uses the error code, while the handler lookup below uses the message text.
			if (_ignorableErrors.Contains(serverCommandTask.Result.Error))
			{
				return;
			}

			var errorText = serverCommandTask.Result.Message;
			HandleCommandError(errorText);

			// Raised after the handler has run, and it receives the message text rather than the
			// error code.
			if (OnError != null)
			{
				OnError(errorText);
			}
		}
		#endregion processing common errors
	}
}
