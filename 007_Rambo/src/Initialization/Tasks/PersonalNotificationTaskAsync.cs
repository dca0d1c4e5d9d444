/*
 * Shows the personal messages gathered by GetWorldTaskAsync one dialog at a time, opening the next
 * when the current one closes, and completes when none remain. After Stop, the next step reports
 * failure instead of showing another dialog. Clear drops the pending messages.
 */
using System.Collections.Generic;
using Rambo.Initialization.Abstract;
using Rambo.Initialization.Promise;
using Rambo.Services.ViewServices;
using Rambo.Gui.Controllers;

namespace Rambo.Initialization.Tasks
{
	public class PersonalNotificationTaskAsync : LoadingNodeAsync
	{
		public PersonalNotificationTaskAsync(GetWorldTaskAsync task, IGuiManager guiManager)
		{
			_getWorldTaskAsync = task;
			_guiManager = guiManager;
		}

		protected override void OnExecute()
		{
			foreach (var pair in _getWorldTaskAsync.PersonalMessages)
			{
				// Messages go on a stack, so they are shown in the reverse of the dictionary's
				// enumeration order; with no messages the task completes at once.
				_unreadMessages.Push(new PersonalMessage(pair.Key, pair.Value));
			}

			ShowNextMessage();
		}

		private void ShowNextMessage()
		{
			if (_stopped)
			{
				OnError(new LoadingNodeFailedException(this, null));
				return;
			}

			if (_unreadMessages.Count == 0)
			{
				OnComplete();
				return;
			}

			var message = _unreadMessages.Pop();
			DisplayDialog(message);
		}

		private void DisplayDialog(PersonalMessage message)
		{
			var dialog = _guiManager.ShowDialog<PersonalNotificationView>();
			dialog.ViewModel.PersonalMessage = message;
			dialog.CloseHandler += view => OnDialogCLose();
		}

		private void OnDialogCLose()
		{
			ShowNextMessage();
		}

		public void Stop()
		{
			_stopped = true;
		}

		public void Clear()
		{
			_unreadMessages.Clear();
		}

		private bool _stopped;
		private Stack<PersonalMessage> _unreadMessages = new Stack<PersonalMessage>();
		private readonly GetWorldTaskAsync _getWorldTaskAsync;
		private readonly IGuiManager _guiManager;
	}
}
