/*
 * Implements ISocialProvider with Google Play Games. Init loads a table from Resources mapping
 * game achievement ids to Play Games ids per level, then configures and activates the platform. A
 * silent login that fails stores a flag in PlayerPrefs; while it is set, later silent logins are
 * skipped until a successful login or SetAutoLoginCancelled(false) clears it, and Logout sets it
 * again. GetAccessToken returns the server auth code from sign-in on its first call after Init and
 * requests a new code on later calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Elravan.Locale;
using Elravan.Log;

namespace Elravan.Social
{
	class GoogleServicesProvider : MonoBehaviour, ISocialProvider
	{
		/// <summary>
		/// PlayerPrefs key for the persisted auto-login flag: 1 means cancelled, 0 or absent means
		/// allowed.
		/// </summary>
		private const String _gpgsAutoLoginCancelledKey = "gpgsAutoLoginCancelled";
		
		private Action _onLogin;
		private Action _onFriendsLoaded;
		/// <summary>
		/// Game achievement id to an array of Play Games ids indexed by level.
		/// </summary>
		private Dictionary< string, String[] > _achievementIdMap;
		
		/// <summary>
		/// False until the first GetAccessToken after Init has used the sign-in code.
		/// </summary>
		private bool _needRefreshToken;
		
		public bool IsLoggedIn
		{
			get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
		}
		
		public string UserLinkId
		{
			get { return PlayGamesPlatform.Instance.GetUserId(); }
		}
		
		public string UserName
		{
			get { return PlayGamesPlatform.Instance.GetUserDisplayName(); }
		}
		
		public string UserPicture
		{
			get;
			private set;
		}
		
		public string UserEmail
		{
			get { return GetEmail(); }
		}
		
		public IEnumerable< SocialUserData > FriendsData
		{
			get;
			private set;
		}
		
		/// <summary>
		/// The ggs asset must exist under Resources/Achievements; onInitialized is called
		/// synchronously after activation.
		/// </summary>
		public void Init( Action onInitialized )
		{
			_needRefreshToken = false;
			
			if ( Debug.isDebugBuild )
			{
				PlayGamesPlatform.DebugLogEnabled = true;
			}
			
			var asset = UnityEngine.Resources.Load<TextAsset>("Achievements/ggs");
			_achievementIdMap = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, string[]>>(asset.text);
			UnityEngine.Resources.UnloadAsset(asset);
			
			var builder = new PlayGamesClientConfiguration.Builder();
			builder.RequestServerAuthCode( false );
			builder.RequestIdToken();
			PlayGamesClientConfiguration config = builder.Build();
			PlayGamesPlatform.InitializeInstance( config );
			PlayGamesPlatform.Activate();

			if ( onInitialized != null )
			{
				onInitialized();
			}
		}
		
		string GetEmail()
		{
			return PlayGamesPlatform.Instance.GetUserEmail();
		}
		
		public void GetAccessToken( Action<object> onComplete )
		{
			if ( onComplete == null )
			{
				throw new ArgumentNullException( "onComplete" );
			}
			
			// First call: the sign-in code; later calls: a new code. An empty code means
			// onComplete is never called.
			if ( !_needRefreshToken )
			{
				string token = PlayGamesPlatform.Instance.GetServerAuthCode();
				Tracer.Log( "GoogleServicesProvider: token received", TagType.SERVER );
				_needRefreshToken = true;

				if ( !string.IsNullOrEmpty( token ) )
				{
					onComplete( token );
				}
			}
			else
			{
				PlayGamesPlatform.Instance.GetAnotherServerAuthCode( true, (string token) =>
					{
						Tracer.Log( "GoogleServicesProvider: token received", TagType.SERVER );
						if ( !string.IsNullOrEmpty( token ) )
						{
							onComplete( token );
						}
					} );
			}
		}
		
		public void Login( Action onLogin, bool allowUiLogin )
		{
			// A skipped silent login does not store onLogin, so the previous callback stays.
			if ( !allowUiLogin && GetAutoLoginCancelled() )
			{
				return;
			}
			
			_onLogin = onLogin;

			PlayGamesPlatform.Instance.Authenticate( (bool success) =>
				{
					if ( success )
					{
						Tracer.Log( "Google auth success, id = " + UserLinkId, TagType.SERVER );
						SetAutoLoginCancelled( false );
						OnLogin();
					}
					else if ( !allowUiLogin )
					{
						SetAutoLoginCancelled( true );
					}
				} );
		}
		
		void OnLogin()
		{
			if ( _onLogin != null )
			{
				_onLogin();
			}
		}
		
		private static bool GetAutoLoginCancelled()
		{
			return PlayerPrefs.GetInt( _gpgsAutoLoginCancelledKey, 0 ) != 0;
		}
		
		public void SetAutoLoginCancelled( bool value )
		{
			PlayerPrefs.SetInt( _gpgsAutoLoginCancelledKey, value ? 1 : 0 );
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// Google Play Games has no friend invites: onInvited gets null.
		/// </summary>
		public void InviteFriends( Action< object > onInvited )
		{
			if ( onInvited != null )
			{
				onInvited( null );
			}
		}

		/// <summary>
		/// Google Play Games asks for no permissions of its own, so none is ever granted.
		/// </summary>
		public void RequestPermission( string id, Action<bool> onComplete )
		{
			if ( onComplete != null )
			{
				onComplete( false );
			}
		}

		public bool CheckPermission( string id )
		{
			return false;
		}
		
		public void Logout( Action onLogout, bool allowUiLogout )
		{
			Tracer.Log( "logout from GGS", TagType.SERVER );
			PlayGamesPlatform.Instance.SignOut();
			// Setting the flag makes the next silent Login return without authenticating.
			SetAutoLoginCancelled( true );

			if ( onLogout != null )
			{
				onLogout();
			}
		}
		
		public void LoadFriends( Action onLoaded )
		{
			if ( !IsLoggedIn )
			{
				Tracer.LogWarning( "Not logged in", TagType.SERVER );
				return;
			}
			
			_onFriendsLoaded = onLoaded;
			PlayGamesPlatform.Instance.LoadFriends( null, OnFriendsLoaded );
		}
		
		/// <summary>
		/// FriendsData is replaced only when the local user has a friends list; the callback runs
		/// whatever success says.
		/// </summary>
		void OnFriendsLoaded( bool success )
		{
			if ( PlayGamesPlatform.Instance.localUser != null && PlayGamesPlatform.Instance.localUser.friends != null )
			{
				var users = new List<SocialUserData>();
				foreach ( IUserProfile res in PlayGamesPlatform.Instance.localUser.friends )
				{
					string id = res.id;
					string name = res.userName;
					users.Add( new SocialUserData( SocialPlatform.Google, id, name, null ) );
				}
				FriendsData = users;
			}
			
			if ( _onFriendsLoaded != null )
			{
				_onFriendsLoaded();
			}
		}
		
		public void ReportAchievement( string id, uint level, float progress )
		{
			if ( !IsLoggedIn )
			{
				return;
			}
			
			// With a map entry of two ids, level 1 picks the second id and level 2 is logged as
			// missing.
			if ( !_achievementIdMap.ContainsKey( id ) || level >= _achievementIdMap[ id ].Length )
			{
				Tracer.LogError( string.Format( "GGS doesn't contain achievement id for {0}[{1}]", id, level ), TagType.SERVER );
				return;
			}
			
			var achievementId = _achievementIdMap[ id ][ level ];
			PlayGamesPlatform.Instance.ReportProgress( achievementId, progress, null );
		}
		
		public void ResetAchievements()
		{
		}
		
		public void ShowAchievementsUi( Action cb )
		{
			// cb runs for any UI status.
			PlayGamesPlatform.Instance.ShowAchievementsUI(
				(UIStatus uiStat) =>
				{
					if ( cb != null )
					{
						cb();
					}
				} );
		}

		public void Uninit()
		{
			_onLogin = null;
			_onFriendsLoaded = null;
		}
	}
}
