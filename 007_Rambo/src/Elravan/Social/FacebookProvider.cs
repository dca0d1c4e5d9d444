/*
 * Wraps the Facebook Unity SDK behind ISocialProvider: SDK startup, UI or silent login, profile
 * fetch, a paged friend list, app invites, permission requests and achievement tasks. Init runs
 * FB.Init with OnInitialized, which fires the stored init callback and resumes a login that was
 * requested while initializing. Both login paths go through GetUserData and UserDataReceived, then
 * InvokeLoginCallback, which fires _onLogin once and clears it. Granted permissions are cached in
 * a static dictionary that profile responses and permission requests merge into. The two nested
 * task classes share the static _userAchievements list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using Elravan.Common;
using Elravan.Log;
using Rambo.Statistic;
using Elravan.Locale;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;

namespace Elravan.Social
{
	partial class FacebookProvider : ISocialProvider
	{
		/// <summary>
		/// Held until OnInitialized runs, which clears it after the call so it fires at most once
		/// per Init.
		/// </summary>
		private Action _onInitialized;
		/// <summary>
		/// Pending login callback; InvokeLoginCallback fires and clears it, and OnInitialized
		/// checks it to resume a login requested during initialization.
		/// </summary>
		private Action _onLogin;
		private Action _onFriendsLoaded;
		private Action<object> _onInvited;
		
		/// <summary>
		/// InviteFriends sends nothing while this is set.
		/// </summary>
		private bool _loggingOut;

		/// <summary>
		/// Static, so it spans provider instances; Init and Login return early while it is true,
		/// and OnInitialized resets it.
		/// </summary>
		private static bool _isInitializing;

		/// <summary>
		/// Permission name to granted flag, static and merged by UpdatePermissions, so entries from
		/// earlier responses persist until Uninit clears them.
		/// </summary>
		private static readonly Dictionary<string, bool> _permissions = new Dictionary<string, bool>();
		
		public bool IsLoggedIn
		{
			get { return FB.IsLoggedIn; }
		}
		
		/// <summary>
		/// Reads the current access token, so it needs a session; InvokeLoginCallback checks
		/// FB.IsLoggedIn before reading it.
		/// </summary>
		public string UserLinkId
		{
			get { return AccessToken.CurrentAccessToken.UserId; }
		}
		
		public string UserName
		{
			get;
			private set;
		}
		
		public string UserPicture
		{
			get;
			private set;
		}
		
		public string UserEmail
		{
			// The profile request asks for no email, so there is nothing to return.
			get { return null; }
		}
		
		public IEnumerable<SocialUserData> FriendsData
		{
			get;
			private set;
		}
		
		/// <summary>
		/// The callback is stored before the re-entry check, so a second Init during initialization
		/// replaces the first callback and only the latest one fires.
		/// </summary>
		public void Init( Action onInitialized )
		{
			_userAchievements = new List<string>();
			_onInitialized = onInitialized;
			
			if ( _isInitializing )
			{
				Tracer.Log( "FacebookProvider.Init called more than once while initializing", TagType.SERVER );
				return;
			}
			_isInitializing = true;
			
			// When the SDK is already up, the completion runs directly instead of calling FB.Init
			// again.
			if ( FB.IsInitialized )
			{
				OnInitialized();
			}
			else
			{
				FB.Init( OnInitialized );
			}
		}

		void OnInitialized()
		{
			Tracer.Log( "Facebook initialized", TagType.SERVER );

			_isInitializing = false;
			
			// Failures in tracking or activation are logged and swallowed so the init callback
			// below still runs.
			try {
				FB.Mobile.SetAdvertiserTrackingEnabled(true);
				FB.ActivateApp();
			}
			catch (Exception) {
				Tracer.LogWarning("Error while calling FB.ActivateApp", TagType.SERVER);
			}
			
			if (_onInitialized != null)
			{
				_onInitialized();
			}
			_onInitialized = null;

			// Resumes a Login that returned early because _isInitializing was set; its callback
			// was stored in _onLogin before it returned.
			if ( _onLogin != null && FB.IsLoggedIn )
			{
				GetUserData();
			}
		}
		
		public void Login( Action onLogin, bool allowUiLogin )
		{
			// Stored before the initializing check so OnInitialized can pick the login up later.
			_onLogin = onLogin;
			
			if ( _isInitializing )
			{
				Tracer.LogWarning( "Login called while Facebook plugin is not yet initialized", TagType.SERVER );
				return;
			}
		
			if ( allowUiLogin )
			{
				if ( FB.IsLoggedIn )
				{
					Tracer.Log( "Already logged in Facebook", TagType.SERVER );
					GetUserData();
				}
				else
				{
					Tracer.Log( "Logging in Facebook with UI", TagType.SERVER );
					// Asks only for the user_friends read permission; OnFacebookLogin handles the
					// result.
					FB.LogInWithReadPermissions( new List< string >{ "user_friends" }, OnFacebookLogin );
				}
			}
			else
			{
				// The silent path never shows UI: it fetches user data if a session exists, or
				// initializes with OnSilentLogin as completion.
				if( FB.IsInitialized )
				{
					Tracer.Log( "Silent login. Facebook initialized", TagType.SERVER );
					
					if( FB.IsLoggedIn )
					{
						GetUserData();
					}
					else
					{
					  	// _onLogin stays stored on this branch and fires on a later
					  	// InvokeLoginCallback.
					  	Tracer.Log( "Not logged in Facebook", TagType.SERVER );
					}
				}
				else
				{
					FB.Init( OnSilentLogin );
				}
			}
		}

		void GetDeepLinking()
		{
			FB.Mobile.FetchDeferredAppLinkData(delegate(IAppLinkResult result) {
				if (result == null) return;
				Tracer.Log("Facebook Deep Link text:" + result.RawResult, TagType.SERVER);
				if (!string.IsNullOrEmpty(result.Url))
				{
					StatisticSystem.SetDeepLink(result.Url);
				}
				else if (!string.IsNullOrEmpty(result.TargetUrl))
				{
					StatisticSystem.SetDeepLink(result.TargetUrl);
				}
			});
		}

		/// <summary>
		/// Facebook restores its own session; there is no silent login to cancel.
		/// </summary>
		public void SetAutoLoginCancelled( bool value )
		{
		}

		/// <summary>
		/// Clears the cached achievement list, then calls onLogout synchronously.
		/// </summary>
		public void Logout( Action onLogout, bool allowUiLogout )
		{
			Tracer.Log( "FB logout", TagType.SERVER );
			_loggingOut = true;
			FB.LogOut();
			_userAchievements = null;
			_loggingOut = false;
			onLogout();
		}
		
		public void GetAccessToken( Action<object> onComplete )
		{
			// Passes the token string synchronously.
			onComplete(AccessToken.CurrentAccessToken.TokenString );
		}
		
		public void LoadFriends( Action onLoaded )
		{
			_onFriendsLoaded = onLoaded;
			GetUserFriends();
		}
		
		public void InviteFriends( Action< object > onInvited )
		{
			// Stored even when the method returns early; in that case the callback is not called.
			_onInvited = onInvited;

			if ( !IsLoggedIn || _loggingOut )
			{
				return;
			}
			
			LocalizedString appName = "application_name".Localize();
			LocalizedString message = "fb_invite_message".Localize( appName );
			// The localized message is sent both as the request text and as its data payload, with
			// a separately localized title.
			FB.AppRequest( message, null, null, null, null, message, "fb_invite_title".Localize(), OnInviteComplete );
		}

		public void ReportAchievement( string id, uint level, float progress )
		{
		}
		
		public void ResetAchievements()
		{
		}

		public void ShowAchievementsUi( Action cb )
		{
		}

		/// <summary>
		/// When not logged in, onComplete is never called. Otherwise it asks for the publish
		/// permission, re-reads me/permissions, merges the result and answers from the cache for
		/// id.
		/// </summary>
		public void RequestPermission( string id, Action<bool> onComplete )
		{
			if ( !IsLoggedIn )
			{
				Tracer.LogWarning( "Requesting permissions is not allowed until login", TagType.SERVER );
				return;
			}
			// Request permissions
			FB.LogInWithPublishPermissions( new List<string>{ id }, r =>
				{	
					// Get updated permission list
					FB.API( "me/permissions", HttpMethod.GET, result =>
						{
							Dictionary< string, object > dict = null;
							try
							{
								// A parse failure leaves dict null; UpdatePermissions then changes
								// nothing and the answer comes from earlier cached values.
								dict = JsonFx.Json.JsonReader.Deserialize< Dictionary< string, object > >( result.RawResult );
							}
							catch ( Exception )
							{
							}
							UpdatePermissions( dict );
							if ( onComplete != null )
							{
								onComplete( _permissions.ContainsKey(id) && _permissions[id] );
							}
						});
					} );
		}
		
		/// <summary>
		/// Reads the cache only; an unknown permission counts as not granted.
		/// </summary>
		public bool CheckPermission( string id )
		{
			return _permissions.ContainsKey(id) && _permissions[id];
		}

		private void OnInviteComplete( IAppRequestResult result )
		{
			// The error is only logged; the callback still gets the raw result so the caller sees
			// either outcome.
			if ( !string.IsNullOrEmpty( result.Error ) )
			{
				Tracer.Log( "Failed to invite friends: " + result.Error, TagType.SERVER );
			}
			
			if ( _onInvited != null )
			{
				_onInvited( result.RawResult );
			}
		}
		
		/// <summary>
		/// Completion for the FB.Init started by a silent Login; with no session it reports the
		/// login without user data.
		/// </summary>
		void OnSilentLogin()
		{
			if ( FB.IsInitialized && FB.IsLoggedIn )
			{
				GetUserData();
			}
			else
			{
				InvokeLoginCallback();
			}
		}
		
		void OnFacebookLogin( ILoginResult result )
		{			
			if ( IsLoginSuccessful( result ) )
			{
				GetUserData();
			}
			else
			{
				// Dropping the partial session means the callback then sees IsLoggedIn false.
				FB.LogOut();
				InvokeLoginCallback();
			}
		}
		
		/// <summary>
		/// Success needs no error text and a non-empty user_id in the result dictionary.
		/// </summary>
		bool IsLoginSuccessful( ILoginResult result )
		{
			if ( !string.IsNullOrEmpty( result.Error ) )
			{
				return false;
			}

			var dict = result.ResultDictionary;
			object o;
			bool success = dict.TryGetValue( "user_id", out o ) && !string.IsNullOrEmpty( (string)o );
			
			Tracer.Log( "facebook login success:" + success, TagType.SERVER );

			return success;
		}
		
		void GetUserData()
		{
			// One request brings permissions, a 64x64 picture and the name together.
			FB.API( "me?fields=permissions,picture.width(64).height(64),name", HttpMethod.GET, UserDataReceived );
		}
		
		void GetUserFriends()
		{
			// Reset before the first page because ParseFriends appends each page to this list.
			FriendsData = new List<SocialUserData>();
			FB.API( "me/friends?fields=name,id,picture.width(64).height(64)", HttpMethod.GET, FriendsDataRecived );
		}
		
		void FriendsDataRecived( IResult result )
		{
			ParseFriendsResponse( result.RawResult );
		}
		
		/// <summary>
		/// Follows paging until no next URL is left, then fires _onFriendsLoaded once; for three
		/// pages it parses page one, loads and parses page two, then page three, which has no next,
		/// so the callback runs.
		/// </summary>
		void ParseFriendsResponse( string response )
		{
			string next = ParseFriends( response );
			if ( next == null )
			{
				if ( _onFriendsLoaded != null )
				{
					_onFriendsLoaded();		
				}
			}
			else
			{
				// The next URL is complete, so it is loaded through the web request layer rather
				// than FB.API.
				WebRequestBase request = WebRequestFactory.Instance.CreateWebRequest( next );
				RawLoader loader = new RawLoader( "facebook paging", false );
				loader.Complete += OnPagingRequestComplete;
				loader.Load( request );
			}
		}
		
		void OnPagingRequestComplete( RequestLoader requestLoader )
		{
			ParseFriendsResponse( requestLoader.RawData );
		}
		
		/// <summary>
		/// Returns the paging next URL or null. A page's friends are appended only after the whole
		/// page parsed; on an exception they are discarded and null ends paging, so the callback
		/// still runs with earlier pages.
		/// </summary>
		string ParseFriends( string response )
		{
			string next = null;
			try
			{
				var friends = new List< SocialUserData >();
				var dict = Json.Deserialize( response ) as Dictionary< string, object >;
				object o;
				if ( dict.TryGetValue( "data", out o ) )
				{
					var items = o as List< object >;
					foreach( var item in items )
					{
						friends.Add( GetProfile( item as Dictionary< string, object > ) );
					}
				}
				if ( dict.TryGetValue( "paging", out o ) )
				{
					var paging = o as Dictionary< string, object >;
					if ( paging.TryGetValue( "next", out o ) )
					{
						next = (string)o;
					}
				}
				( FriendsData as List< SocialUserData > ).AddRange( friends );
			}
			catch ( Exception )
			{
				next = null;
				Tracer.LogError( "Error parsing FB friends request response", TagType.SERVER );
			}
			
			return next;
		}
		
		/// <summary>
		/// Every branch ends in InvokeLoginCallback, whether parsing, the request or the data
		/// failed.
		/// </summary>
		void UserDataReceived( IResult result )
		{
			Tracer.Log("UserDataReceived:" + result.RawResult, TagType.SERVER);
			Dictionary< string, object > data;
			try
			{
				data = JsonFx.Json.JsonReader.Deserialize< Dictionary< string, object > >( result.RawResult );
			}
			catch ( Exception )
			{
				InvokeLoginCallback();
				return;
			}
			
			if( string.IsNullOrEmpty( result.Error ) )
			{
				if ( data == null )
				{
					InvokeLoginCallback();
				}
				else
				{
					if ( data.ContainsKey( "permissions" ) )
					{
						// The permissions node has the same shape as a me/permissions response, a
						// data array of permission and status entries.
						var perms = data[ "permissions" ] as Dictionary< string, object >;
						if ( perms != null )
						{
							UpdatePermissions( perms );
						}
					}

					SocialUserData user = GetProfile( data );
					if ( user != null )
					{
						UserName = user.Name;
						UserPicture = user.PictureUrl;
					}
					else
					{
						Tracer.Log( "Couldn't fetch FB user data", TagType.SERVER );
					}
					InvokeLoginCallback();
				}
			}
			else
			{
				InvokeLoginCallback();
			}
		}
		
		/// <summary>
		/// Merges instead of replacing, so permissions absent from this response keep their cached
		/// value.
		/// </summary>
		void UpdatePermissions( Dictionary< string, object > dict )
		{
			Dictionary< string, bool > perms = ParsePermissions( dict );
			foreach ( KeyValuePair<string, bool> pair in perms )
			{
				_permissions[pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Expects a data array of objects with permission and status strings; status granted gives
		/// true, any other status false. Entries missing either key are skipped, and a data node
		/// that isn't an object array yields an empty result.
		/// </summary>
		static Dictionary< string, bool > ParsePermissions( Dictionary< string, object > dict )
		{
			var permissions = new Dictionary<string, bool>();
				
			if ( dict == null || !dict.ContainsKey( "data" ) )
			{
				return permissions;
			}
			
			var permsList = dict[ "data" ] as Dictionary< string, object >[];
			if ( permsList == null )
			{
				return permissions;
			}
			
			foreach ( var perm in permsList )
			{
				if ( perm == null || !perm.ContainsKey( "permission" ) || !perm.ContainsKey( "status" ) )
				{
					continue;
				}
				
				var permission = perm[ "permission" ] as string;
				var status = perm[ "status" ] as string;
				if ( permission == null || status == null )
				{
					continue;
				}
				
				permissions.Add( permission, status == "granted" );
			}
			
			return permissions;
		}
		
		/// <summary>
		/// Reads id, name and picture.data.url; when is_silhouette is true the URL is cleared, so a
		/// default avatar gives a null picture.
		/// </summary>
		private SocialUserData GetProfile(Dictionary<string, object> responseObject)
		{
			if ( responseObject == null )
			{
				return null;
			}
			
			object o;
			string userId = responseObject.TryGetValue( "id", out o ) ? (string)o : null;
			string userName = responseObject.TryGetValue( "name", out o ) ? (string)o : null;
			
			string pictureUrl = null;
			if ( responseObject.TryGetValue( "picture", out o )
			     && (o as Dictionary< string, object > ).TryGetValue( "data", out o ) )
			{
				object temp;
				if ( (o as Dictionary< string, object > ).TryGetValue( "url", out temp ) )
				{
					pictureUrl = (string)temp;
				}
				if ( (o as Dictionary< string, object > ).TryGetValue( "is_silhouette", out o ) && (bool)o )
				{
					pictureUrl = null;
				}
			}
			
			return new SocialUserData( SocialPlatform.Facebook, userId, userName, pictureUrl );
		}
		
		/// <summary>
		/// Reports the connected event only when a session exists, then fires and clears the
		/// pending login callback.
		/// </summary>
		private void InvokeLoginCallback()
		{
			if (FB.IsInitialized && FB.IsLoggedIn)
			{
				StatisticSystem.FBConnectedEvent(UserLinkId);
			}

			if (_onLogin != null) {
				_onLogin();
			}
			
			_onLogin = null;
		}

		/// <summary>
		/// Clears the static permission cache and all callbacks; _userAchievements and
		/// _isInitializing are not touched.
		/// </summary>
		public void Uninit()
		{
			_permissions.Clear();
			_onInitialized = null;
			_onLogin = null;
			_onFriendsLoaded = null;
			_onInvited = null;
		}

		/// <summary>
		/// Static list shared by both task classes: Init resets it to empty, Logout sets it to
		/// null, and a successful fetch replaces it.
		/// </summary>
		private static List<string> _userAchievements = new List<string>();

		/// <summary>
		/// Fetches up to 200 earned achievement ids, replaces the shared list and calls Complete;
		/// on a request error it calls Error and leaves the list as it was.
		/// </summary>
		private class GetUserAchivementsTask : IFacebookTask {

			public GetUserAchivementsTask () {
				
			}

			public Action<IFacebookTask> Complete { get; set; }

			public Action<IFacebookTask> Error { get; set; }

			public void Start()
			{
				// The fields filter nests each achievement id inside the data of each item.
				FB.API("/me/achievements", HttpMethod.GET, OnFbRequestComplete,
					new Dictionary<string, string> {{"fields", "data{achievement{id}}"}, {"limit", "200"}});
			}

			public void Stop() {

			}

			void OnFbRequestComplete(IResult result) {
				if (!string.IsNullOrEmpty(result.Error)) {
					Tracer.LogWarning("Error getting achievements", TagType.SERVER);
					if (Error != null) {
						Error(this);
					}
				} else {
					_userAchievements = new List<string>();
					var data = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(result.RawResult);
					var items = data["data"] as Dictionary<string, object>[];
					if (items != null) {
						foreach(var item in items) {
							var o = item["data"] as Dictionary<string, object>;
							var ach = o["achievement"] as Dictionary<string, object>;
							var id = ach["id"] as string;
							_userAchievements.Add(id);
						}
					}
					
					if (Complete != null) {
						Complete(this);
					}
				}
			}
		}
		
		/// <summary>
		/// Posts one achievement unless the shared list already has it; in that case Error is
		/// called without a request, so Error does not only mean a failed request.
		/// </summary>
		private class PostUserAchivementTask : IFacebookTask {
			readonly string _id;
			
			public PostUserAchivementTask(string id) {
				_id = id;
			}

			public Action<IFacebookTask> Complete { get; set; }

			public Action<IFacebookTask> Error { get; set; }

			public void Start() {
				if (_userAchievements.Contains(_id)) {
					if (Error != null) {
						Error(this);
					}
					return;
				}

				var locale = Locale.Locale.Current.FacebookLocale;
				// An empty locale falls back to en_us; others are lowercased.
				locale = string.IsNullOrEmpty(locale) ? "en_us" : locale.ToLower();

				FB.API("/me/achievements", HttpMethod.POST, OnFbRequestComplete,
					new Dictionary<string, string> { {"locale", locale}, {"achievement", _id} });
			}

			public void Stop() {

			}
			
			void OnFbRequestComplete(IResult result) {
				if (!string.IsNullOrEmpty(result.Error)) {
					Tracer.LogWarning("Error posting achievement " + result.RawResult, TagType.SERVER);
					if (Error != null) {
						Error(this);
					}
				} else {
					Tracer.Log(String.Format("Successfully posted FB achivement {0}", _id), TagType.SERVER);
					// Checked so a repeated post never adds the id twice.
					if (!_userAchievements.Contains(_id)) {
						_userAchievements.Add(_id);
					}
					
					if (Complete != null) {
						Complete(this);
					}
				}
			}
		}
	}
}
