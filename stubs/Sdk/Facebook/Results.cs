// Stand-in for the Facebook SDK's result types (Facebook.Unity): every result is empty, with an error where the call needs a login.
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
		public FacebookResult(string error)
		{
			Error = error;
		}

		public string Error { get; private set; }

		public string RawResult
		{
			get { return string.Empty; }
		}

		public IDictionary<string, object> ResultDictionary
		{
			get { return new Dictionary<string, object>(); }
		}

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
		/// <summary>Null: nobody is logged in.</summary>
		public static AccessToken CurrentAccessToken
		{
			get { return null; }
		}

		public string TokenString { get; private set; }

		public string UserId { get; private set; }
	}
}
