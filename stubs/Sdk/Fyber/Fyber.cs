// Stand-in for the Fyber SDK (FyberPlugin): starts, but has no fill; an offer wall request answers "not available".
using System;
using Sdk;

namespace FyberPlugin
{
	public enum AdFormat
	{
		OFFER_WALL,
		REWARDED_VIDEO,
		INTERSTITIAL,
		BANNER
	}

	public enum AdStatus
	{
		OK,
		Error
	}

	public interface AdCallback
	{
		void OnAdStarted(Ad ad);

		void OnAdFinished(AdResult result);
	}

	public static class FyberCallback
	{
		public static event Action<Ad> AdAvailable;

		public static event Action<AdFormat> AdNotAvailable;

		public static event Action<RequestError> RequestFail;

		public static event Action<string> NativeError;

		internal static void RaiseAdNotAvailable(AdFormat adFormat)
		{
			var handler = AdNotAvailable;
			if (handler != null)
				handler(adFormat);
		}
	}

	public static class FyberLogger
	{
		public static void EnableLogging(bool shouldLog)
		{
		}
	}

	public static class IntegrationAnalyzer
	{
		public static void ShowTestSuite()
		{
			SdkLog.Info("Fyber", "ShowTestSuite");
		}
	}

	public static class User
	{
		public static void SetGdprConsent(bool consent)
		{
		}
	}

	public class Fyber
	{
		private readonly string _appId;
		private string _userId;

		private Fyber(string appId)
		{
			_appId = appId;
		}

		public static Fyber With(string appId)
		{
			return new Fyber(appId);
		}

		public Fyber WithSecurityToken(string securityToken)
		{
			return this;
		}

		public Fyber WithUserId(string userId)
		{
			_userId = userId;
			return this;
		}

		public Settings Start()
		{
			SdkLog.Info("Fyber", "Start " + _appId + " user " + _userId);
			return new Settings();
		}
	}

	public class Settings
	{
		public Settings NotifyUserOnReward(bool shouldNotifyUserOnReward)
		{
			return this;
		}

		/// <summary>
		/// The new id is dropped here, and _userId keeps the one from WithUserId; Fyber's Settings
		/// updates the user id.
		/// </summary>
		public Settings UpdateUserId(string userId)
		{
			return this;
		}
	}

	public class OfferWallRequester
	{
		public static OfferWallRequester Create()
		{
			return new OfferWallRequester();
		}

		public OfferWallRequester CloseOnRedirect(bool shouldCloseOnRedirect)
		{
			return this;
		}

		public void Request()
		{
			// Raised at once, inside Request, so handlers run before Request returns; Fyber
			// answers after its network request.
			FyberCallback.RaiseAdNotAvailable(AdFormat.OFFER_WALL);
		}
	}

	/// <summary>Never handed out: there is no fill.</summary>
	public class Ad
	{
		public string PlacementId { get; private set; }

		public AdFormat AdFormat { get; private set; }

		public Ad WithCallback(AdCallback callback)
		{
			return this;
		}

		public void Start()
		{
		}
	}

	public class AdResult
	{
		public AdStatus Status { get; private set; }

		public AdFormat AdFormat { get; private set; }

		public string Message { get; private set; }
	}

	public class RequestError
	{
		public string Description { get; private set; }
	}
}
