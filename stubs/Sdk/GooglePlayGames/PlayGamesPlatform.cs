// Stand-in for Google Play Games' PlayGamesPlatform: activates, but sign-in always answers not logged in; no auth codes, friends or achievements.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform _instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get { return _instance ?? (_instance = new PlayGamesPlatform()); }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			// The configuration is ignored, so auth codes or id tokens it asks for are never
			// requested.
			_instance = new PlayGamesPlatform();
		}

		public static PlayGamesPlatform Activate()
		{
			return Instance;
		}

		public bool IsAuthenticated()
		{
			return false;
		}

		public string GetUserId()
		{
			return string.Empty;
		}

		public string GetUserDisplayName()
		{
			return string.Empty;
		}

		public string GetUserEmail()
		{
			return string.Empty;
		}

		public string GetServerAuthCode()
		{
			return null;
		}

		public void GetAnotherServerAuthCode(bool reAuthenticate, Action<string> callback)
		{
			if (callback != null)
				callback(null);
		}

		public void Authenticate(Action<bool> callback)
		{
			// The callback runs before Authenticate returns; Play Games answers later, after its
			// sign-in.
			if (callback != null)
				callback(false);
		}

		public void SignOut()
		{
		}

		public PlayGamesLocalUser localUser { get; } = new PlayGamesLocalUser();

		public void LoadFriends(PlayGamesLocalUser user, Action<bool> callback)
		{
			if (callback != null)
				callback(false);
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			if (callback != null)
				callback(false);
		}

		public void ShowAchievementsUI(Action<UIStatus> callback)
		{
			if (callback != null)
				callback(UIStatus.NotAuthorized);
		}
	}

	/// <summary>The signed-out local user: no friends.</summary>
	public class PlayGamesLocalUser
	{
		public IUserProfile[] friends { get; } = new IUserProfile[0];
	}
}
