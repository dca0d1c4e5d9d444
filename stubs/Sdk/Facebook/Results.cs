// Stand-in for the Facebook SDK's result types (Facebook.Unity): a result has an error where the call needs a login, else it is
// empty but for a login's user_id; the access token is the logged-in user's (see FB.LoginUserIdForTest).
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }

		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public interface ILoginResult : IResult
	{
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IAppRequestResult : IResult
	{
	}

	public interface IAppLinkResult : IResult
	{
		string Url { get; }

		string TargetUrl { get; }
	}

	internal class FacebookResult : IGraphResult, ILoginResult, IAppRequestResult, IAppLinkResult
	{
		public FacebookResult(string error, string rawResult = "", IDictionary<string, object> resultDictionary = null)
		{
			Error = error;
			RawResult = rawResult;
			ResultDictionary = resultDictionary ?? new Dictionary<string, object>();
		}

		public string Error { get; private set; }

		public string RawResult { get; private set; }

		public IDictionary<string, object> ResultDictionary { get; private set; }

		public string Url
		{
			get { return null; }
		}

		public string TargetUrl
		{
			get { return null; }
		}

		public override string ToString()
		{
			return Error ?? string.Empty;
		}
	}

	public class AccessToken
	{
		/// <summary>The logged-in user's token; null when nobody is logged in.</summary>
		public static AccessToken CurrentAccessToken
		{
			get { return FB.IsLoggedIn ? new AccessToken { TokenString = "token" + FB.UserId, UserId = FB.UserId } : null; }
		}

		public string TokenString { get; private set; }

		public string UserId { get; private set; }
	}
}
