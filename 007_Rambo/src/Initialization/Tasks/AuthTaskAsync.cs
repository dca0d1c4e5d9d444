/*
 * Runs initial authentication as a loading node. OnExecute takes the auth manager from the
 * container, subscribes Register, initialises it, attaches the other handlers and only then starts
 * InitialAuth. On success it builds the ProcessingQueue from config and the auth data, blocks auto
 * sending, sets up statistics and completes the node. Any auth or network error removes the
 * listeners and fails the node with LoadingNodeFailedException.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Native.DeviceInfo;
using Elravan.Network;
using Elravan.Server;
using Rambo.Battle;
using Rambo.Configuration;
using Rambo.Services.ViewServices;
using Rambo.Statistic;
using Elravan.Log;
using Elravan.Social;
using Rambo.Auth;

namespace Rambo.Initialization.Tasks
{
	public class AuthTaskAsync : Rambo.Initialization.Abstract.LoadingNodeAsync, IProcessingProvider, IAuthMangerTask
	{
		public AuthTaskAsync(IServiceContainer container)
		{
			_container = container;
		}


		public override string  ErrorCode { get { return "AUTH"; }}
		/// <summary>
		/// Fixed weight of this node in the summed progress volume.
		/// </summary>
		protected override float GetTotalVolume ()
		{
			return 50;
		}

		public IAuthManager  AuthManager  { get; private set;}
		public ProcessingQueue  ProcessingQueue { get; private set; }

		/// <summary>
		/// Kept so the auto-sending block taken in OnInitialAuthComplete can be released later by
		/// disposing it.
		/// </summary>
		public System.IDisposable AutoSendBlockingToken { get; private set; }

		protected override void  OnExecute ()
		{
			AuthManager = _container.Use<IAuthManager>();
			AuthManager.Register += SendRegisteredEvent;
			AuthManager.Init(SocialManager.Instance, _container.Use<IDeviceInfoProvider>(),
						new AuthUiFactory(_container.Use<IGuiManager>()), AuthFactoryCreator.Create(),
						new AuthChangedReloader(), false);

			AuthManager.InitialAuthComplete += OnInitialAuthComplete;
			// Not removed by RemoveAuthListeners, so link events are still handled after initial
			// auth ends.
			AuthManager.AccountLinked += OnAccountLinked;
			AuthManager.Error += OnError;
			AuthManager.NetworkError += OnNetworkError;

			AuthManager.InitialAuth();
		}

		/// <summary>
		/// Only Facebook links are reported; an empty Facebook id is logged and no statistic is
		/// sent.
		/// </summary>
		private void OnAccountLinked(LinkData linkData)
		{
			if (linkData.LinkCode != SocialPlatform.Facebook)
			{
				return;
			}

			var fbAccountId = SocialManager.Instance.GetId(SocialPlatform.Facebook);

			if (string.IsNullOrEmpty(fbAccountId))
			{
				Tracer.LogError("Facebook account linked with empty facebook id!");
				return;
			}

			StatisticSystem.FBLinkedEvent(fbAccountId);
		}

		private void OnInitialAuthComplete(AuthData authData)
		{
			RemoveAuthListeners();
			ProcessingQueue = new ProcessingQueue(
				Config.Instance.BatchSize,
				authData.UserId,
				authData.AuthKey,
				Config.Instance.SendBatchTimerInterval);
			// Auto sending stays off until this token is disposed.
			AutoSendBlockingToken = ProcessingQueue.DisableAutoSending("auth"); // disabled until we are really need this

			Tracer.Log("Auth data received. UserId = " + authData.UserId, TagType.INFO);
			UncaughtExceptionManager.InitAuth(AuthManager);

			// Takes the user id from AuthManager.AuthData rather than from the authData argument.
			StatisticSystem.InitWithUserId(AuthManager.AuthData.UserId);

			OnComplete();
		}


		/// <summary>
		/// The error code is not used; a network error fails the node just like any other auth
		/// error.
		/// </summary>
		private void OnNetworkError(LoaderErrorCode loaderErrorCode)
		{
			OnError();
		}

		private void OnError()
		{
			RemoveAuthListeners();
			OnError(new Promise.LoadingNodeFailedException(this));
		}

		private void RemoveAuthListeners()
		{
			AuthManager.InitialAuthComplete -= OnInitialAuthComplete;
			AuthManager.Error -= OnError;
			AuthManager.NetworkError -= OnNetworkError;
			AuthManager.Register -= SendRegisteredEvent;
		}

		public void Stop()
		{
			RemoveAuthListeners();
		}

		/// <summary>
		/// When the statistics system cannot create the event, neither the event nor the Adjust
		/// call is sent.
		/// </summary>
		private void SendRegisteredEvent(string reasonType, string userId)
		{
			Statistic.Events.UserRegisteredEvent evt;
			if (StatisticSystem.TryCreateEvent(out evt, true))
			{
				evt.ReasonType = reasonType;
				StatisticSystem.SendEvent(evt);
				StatisticSystem.SendAdjustUserRegistered(userId);
			}
		}

		private readonly IServiceContainer _container;
	}
}
