// Stand-in for the Facebook SDK's FB facade (Facebook.Unity): initializes at once, not logged in (a login answers that it is not
// available) unless a test set LoginUserIdForTest, then a login logs in as that user, whose Graph calls answer empty; no app links;
// app events are only logged.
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

		/// <summary>For tests only: the Facebook user a login logs in as (null, the default: a login is not available).</summary>
		public static string LoginUserIdForTest { get; set; }

		/// <summary>The logged-in user's id, null when nobody is logged in.</summary>
		internal static string UserId { get; private set; }

		public static bool IsLoggedIn
		{
			get { return UserId != null; }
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
			LogIn(callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			LogIn(callback);
		}

		public static void LogOut()
		{
			UserId = null;
		}

		/// <summary>Logged in, every Graph call answers an empty object (no profile fields, no friends).</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			if (callback != null)
				callback(IsLoggedIn ? new FacebookResult(null, "{}") : new FacebookResult("Not logged in"));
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

		private static void LogIn(FacebookDelegate<ILoginResult> callback)
		{
			UserId = LoginUserIdForTest;
			if (callback != null)
				callback(IsLoggedIn ? new FacebookResult(null, "{}", new Dictionary<string, object> { { "user_id", UserId } }) : new FacebookResult("Login is not available"));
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
