/*
 * Watches for user inactivity and shows a reload dialog after a timeout. Init records the start
 * time and subscribes to taps and per-frame updates; each tap resets the idle clock, and each
 * update fires the timeout once it has elapsed unless the blocker is held. Callers take tokens
 * from Block to postpone this, and a pending reload, from the timeout or a BeforeReloadEvent,
 * holds its own token on the same blocker.
 */
using System;
using Elravan.Common;
using Rambo.Services.ModelServices.Events;
using Rambo.Tutorial;

namespace Rambo.Server
{
	public class IdleReLoader : ServiceBase, IIdleReLoader, IEventSubscriber
	{
		private double _timeout;
		private double _lastTapTime;

		private global::Server.Blocker _blocker = new global::Server.Blocker("IdleReLoader", true);

		private IDisposable _reLoaderBlockToken;

		public bool IsGoingToReload
		{
			get{ return _reLoaderBlockToken != null; }
			set
			{
				// Only transitions take or release the token, so setting the same value twice
				// neither stacks tokens nor disposes one twice.
				if (value && _reLoaderBlockToken == null)
				{
					_reLoaderBlockToken =_blocker.Block("IsGoingToReload");
				}
				else if (!value && _reLoaderBlockToken != null)
				{
					_reLoaderBlockToken.Dispose();
					_reLoaderBlockToken = null;
				}
			}
		}

		public override void OnContainerSet()
		{
			base.OnContainerSet();
			Use<IEventDispatcher>().Subscribe<BeforeReloadEvent>(this, OnBeforeReloadEvent);
		}

		public void Init(double timeoutMs)
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
			_timeout = timeoutMs;
			_lastTapTime = Environment.TickCount;
			IsGoingToReload = false;
			var tapProvider = Use<ITapProvider>();
			tapProvider.TapDone += OnTap;
			UpdateProvider.Instance.SubscribeUpdate(OnUpdate, false);
		}

		//Block the reload before something goes wrong. After finish need to call the token to free up the reload
		public IDisposable Block(string tokenName)
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
			if (IsGoingToReload)
			{
				throw new InvalidOperationException("Unable to block, app is going to reload");
			}
			return _blocker.Block(tokenName);
		}

		public void Reset()
		{
			IsGoingToReload = false;
			if (UpdateProvider.Instance != null)
			{
				UpdateProvider.Instance.UnSubscribeUpdate(OnUpdate);
			}
			var tapProvider = Use<ITapProvider>();
			if (tapProvider != null)
			{
				tapProvider.TapDone -= OnTap;
			}
		}

		private void OnTap()
		{
			_lastTapTime = Environment.TickCount;
		}

		private void OnUpdate()
		{
			if (_blocker.IsBlocked)
			{
				return;
			}

			// Fires once lastTap + timeout is at or below now: with a 60000 ms timeout and a tap
			// at tick 10000, the timeout runs from tick 70000 onward.
			if (_lastTapTime + _timeout > Environment.TickCount)
			{
				return;
			}

			OnTimeout();
		}

		protected override void OnDispose()
		{
			// Reset runs first so the reload token is released before the blocker itself is
			// disposed.
			Reset();
			_blocker.Dispose();
			base.OnDispose();
		}

		private void OnTimeout()
		{
			Use<Services.IReloader>().ReloadAppDialog(new Utils.ComplexErrorCode(Utils.GameErrorCode.GameTimeout), "timeout_title", false);
			IsGoingToReload = true;
		}

		private void OnBeforeReloadEvent(BeforeReloadEvent beforeReloadEvent)
		{
			IsGoingToReload = true;
		}
	}
}
