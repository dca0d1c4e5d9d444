using System;
using Elravan.Server;
using Rambo.Services.ViewServices;
using UnityEngine;

namespace Rambo.Server
{
	/// <summary>
	/// Watches the requests of the processing queue: when one has run longer than the lock timeout,
	/// the screen is covered by the connecting overlay until no request is late any more.
	/// </summary>
	public class ProcessingQueueWatcher : MonoBehaviour
	{
		private ProcessingQueue _queue;
		private IGuiManager _guiManager;
		private int _lockTimeoutMs;
		private bool _locked;

		/// <summary>
		/// The timeout is in seconds, as the config gives it.
		/// </summary>
		public void Init(ProcessingQueue queue, IGuiManager guiManager, int lockTimeoutSec)
		{
			_queue = queue;
			_guiManager = guiManager;
			_lockTimeoutMs = lockTimeoutSec * 1000;
		}

		/// <summary>
		/// Takes the overlay away if it is shown, and the watcher with its game object.
		/// </summary>
		public void Uninit()
		{
			SetLocked(false);
			_queue = null;
			Destroy(gameObject);
		}

		private void Update()
		{
			if (_queue == null)
				return;

			SetLocked(HasLateRequest());
		}

		private bool HasLateRequest()
		{
			int now = Environment.TickCount;
			foreach (var start in _queue.GetRunningTasksTimeStart())
			{
				if (unchecked(now - start) > _lockTimeoutMs)
					return true;
			}

			return false;
		}

		private void SetLocked(bool locked)
		{
			if (locked == _locked)
				return;

			_locked = locked;
			if (locked)
				BlockingOverlay.ShowConnecting(_guiManager);
			else
				BlockingOverlay.Hide(_guiManager);
		}
	}
}
