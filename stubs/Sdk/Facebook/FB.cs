// Stand-in for the Facebook SDK's FB facade (Facebook.Unity): initializes at once, never logged in, no app links; app events are only logged.
using System.Collections.Generic;
using Sdk;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			NotLoggedIn(callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			NotLoggedIn(callback);
		}

		public static void LogOut()
		{
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			if (callback != null)
				callback(new FacebookResult("Not logged in"));
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
			int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			if (callback != null)
				callback(new FacebookResult("Not logged in"));
		}

		/// <summary>The app was not opened from a link: an empty result.</summary>
		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			if (callback != null)
				callback(new FacebookResult(null));
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			SdkLog.Info("Facebook", "LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : ""));
		}

		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			SdkLog.Info("Facebook", "LogPurchase " + logPurchase + " " + currency);
		}

		private static void NotLoggedIn(FacebookDelegate<ILoginResult> callback)
		{
			if (callback != null)
				callback(new FacebookResult("Login is not available"));
		}

		public static class Mobile
		{
			public static void SetAdvertiserTrackingEnabled(bool advertiserTrackingEnabled)
			{
			}

			/// <summary>No deferred link: an empty result.</summary>
			public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
			{
				if (callback != null)
					callback(new FacebookResult(null));
			}
		}
	}
}
