using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Elravan.Server;
using Elravan.SharedLogic;
using Elravan.Social;
using Elravan.Utils;
using GameServer;
using JsonFx.Json;
using UnityEngine;
using Xunit;

namespace Rambo.Tests
{
	/// <summary>
	/// The framework parts' jobs: the language list, the AppsFlyer data, the first authorization, the
	/// processing queue and the batch storage. Server jobs talk to the game-server stand-in on
	/// 127.0.0.1 through the engine's web requests, with the engine's frames running.
	/// </summary>
	[Collection("Engine")]
	public class FrameworkTests : IDisposable
	{
		// A stand-in of its own for each test, so each test sees only its own requests.
		private readonly GameServerHost _host = new GameServerHost();

		public FrameworkTests()
		{
			PlayerPrefs.DeleteKey("authData");
			PlayerPrefs.DeleteKey("batch");
			PlayerPrefs.DeleteKey("sessionId");

			// What InitNetworkTask and the Config do when the client starts.
			if (!WebRequestFactory.IsInitialized)
				WebRequestFactory.Init("Elravan.Network.WebRequestBridge.Unity.WebRequestFactory", new CacheProvider(), null);
			HttpRequest.SetHelper(new ServerAddress(_host.BaseUrl));
		}

		public void Dispose()
		{
			HttpRequest.SetCommonHandler(null);
			_host.Dispose();
		}

		[Fact]
		public void LanguageListParsesIntoLocaleInfoKeepingTheNamedLanguages()
		{
			const string json = "[" +
				"{\"name\":\"English\",\"shortcut\":\"en\",\"culture\":\"en-US\",\"native\":\"English\",\"inputRanges\":\"0020-007E\"}," +
				"{\"name\":\"Arabic\",\"shortcut\":\"ar\",\"culture\":\"ar-SA\",\"native\":\"Arabiya\",\"inputRanges\":\"0600-06FF\",\"rtl\":\"true\",\"fbLocale\":\"ar_AR\"}," +
				"{\"name\":\"French\",\"shortcut\":\"fr\",\"culture\":\"fr-FR\",\"native\":\"Francais\",\"inputRanges\":\"0020-00FF\",\"rtl\":\"false\"}]";

			Assert.Equal(new[] { "en", "ar", "fr" }, JsonLanguageInfoParser.Parse(json, (string)null).Select(l => l.Shortcut));

			// A language is kept when its shortcut or its name is listed, in any case.
			var kept = JsonLanguageInfoParser.Parse(json, "EN,arabic");
			Assert.Equal(new[] { "English", "Arabic" }, kept.Select(l => l.Name));
			Assert.False(kept[0].RTL);
			Assert.Null(kept[0].FacebookLocale);
			Assert.True(kept[1].RTL);
			Assert.Equal("ar_AR", kept[1].FacebookLocale);
			Assert.Equal("ar-SA", kept[1].Culture);
		}

		[Fact]
		public void AppsflyerConversionDataReadsCampaignAndSourceAndRejectsEmptyText()
		{
			var data = AppsflyerConversionData.Parse("{\"campaign\":\"spring\",\"media_source\":\"video_net\",\"af_dp\":\"app://reward\"}");

			Assert.Equal("spring", data.Campaign);
			Assert.Equal("video_net", data.Source);
			Assert.False(data.IsEmpty);
			Assert.True(data.RewardUsed);
			Assert.True(AppsflyerConversionData.Parse("{\"is_first_launch\":true}").IsEmpty);
			Assert.Null(AppsflyerConversionData.Parse(""));
			Assert.Null(AppsflyerConversionData.Parse(null));
		}

		[Fact]
		public void InitialAuthRegistersANewDeviceLinksItAndLaterReusesTheStoredAccount()
		{
			var first = StartAuthManager();
			AuthData registered = null;
			first.InitialAuthComplete += d => registered = d;

			first.InitialAuth();
			RunFramesUntil(() => registered != null);

			// Nothing is linked to the device yet, so it registers and links the device id to the new account.
			Assert.Equal(new[] { "checkLink", "register", "createLink" }, _host.Server.Received.Select(r => r.Name));
			var link = _host.Server.Received[2].Fields;
			Assert.Equal(registered.UserId, link["userId"]);
			Assert.Equal(registered.AuthKey, link["authKey"]);
			Assert.Equal("ODIN", link["linkCode"]);
			Assert.Equal(Odin, link["linkId"]);
			Assert.Equal(Odin, registered.GetLink(SocialPlatform.ODIN));

			// The next start finds the account saved and asks the server nothing.
			var second = StartAuthManager();
			AuthData restored = null;
			second.InitialAuthComplete += d => restored = d;
			second.InitialAuth();

			Assert.Equal(registered.UserId, restored.UserId);
			Assert.Equal(registered.AuthKey, restored.AuthKey);
			Assert.Equal(Odin, restored.GetLink(SocialPlatform.ODIN));
			Assert.Equal(3, _host.Server.Received.Count);
		}

		[Fact]
		public void ProcessingQueueSendsCommandBatchesAndResendsAHashMismatchWithChangesDescription()
		{
			var register = new RegisterRequest("device-1", Md5.GetHash("device-1"));
			register.Start();
			RunFramesUntil(() => register.Result != null);

			var queue = new ProcessingQueue(10, register.Result.UserId, register.Result.AuthKey);
			IProcessingTask completed = null, failed = null;
			queue.BatchTaskComplete += t => completed = t;
			queue.ProcessingTaskError += t => failed = t;

			var init = queue.SendInit(false, "build", new SessionHandler(queue));
			var initDone = false;
			init.Complete += t => initDone = true;
			RunFramesUntil(() => initDone);
			Assert.False(string.IsNullOrEmpty(queue.SessionId));

			queue.AddBatchItem(new BatchItem(1, 1000, "collect", "[\"mine\"]", 11, "gold: 0 -> 5"));
			queue.AddBatchItem(new BatchItem(2, 2000, "upgrade", "[\"mine\",2]", 12, "gold: 5 -> 1"));
			queue.SendBatch();
			RunFramesUntil(() => completed != null);

			var sent = Batches(queue.SessionId);
			Assert.Single(sent);
			Assert.Equal(queue.SessionId, sent[0].Fields["sessionId"]);
			Assert.Equal(new[] { "collect", "upgrade" }, Items(sent[0]).Select(i => (string)i["name"]));
			Assert.All(Items(sent[0]), i => Assert.False(i.ContainsKey("changesDescription")));

			// The server finds the state hashes differ: the same items go again, now with what each changed.
			_host.Server.ReplyOnce("batch", "{\"error\":\"hashMismatch\",\"message\":\"gold differs\"}");
			queue.AddBatchItem(new BatchItem(3, 3000, "train", "[\"tank\"]", 13, "gold: 1 -> 0"));
			queue.SendBatch();
			RunFramesUntil(() => failed != null);

			sent = Batches(queue.SessionId);
			Assert.Equal(3, sent.Count);
			Assert.Equal(new[] { "train" }, Items(sent[1]).Select(i => (string)i["name"]));
			Assert.False(Items(sent[1])[0].ContainsKey("changesDescription"));
			Assert.Equal(new[] { "train" }, Items(sent[2]).Select(i => (string)i["name"]));
			Assert.Equal("gold: 1 -> 0", Items(sent[2])[0]["changesDescription"]);
			Assert.Equal(ServerError.HashMismatch, failed.Result.Error);

			// A duplicated command id fails the batch as well; it is not left unfinished.
			failed = null;
			_host.Server.ReplyOnce("batch", "{\"error\":\"duplicatedCommandId\"}");
			queue.AddBatchItem(new BatchItem(4, 4000, "collect", "[\"mine\"]", 14, "gold: 0 -> 5"));
			queue.SendBatch();
			RunFramesUntil(() => failed != null);
			Assert.Equal(ServerError.DuplicatedCommandId, failed.Result.Error);
			queue.Dispose();
		}

		[Fact]
		public void TheCommonHandlerFinishesEachRequestBeforeItsCompleteFires()
		{
			var handler = new HeldHandler();
			HttpRequest.SetCommonHandler(handler);
			var first = new RegisterRequest("device-1", Md5.GetHash("device-1"));
			var second = new RegisterRequest("device-2", Md5.GetHash("device-2"));
			var completed = new List<HttpRequest>();
			first.Complete += completed.Add;
			second.Complete += completed.Add;
			first.Start();
			second.Start();
			RunFramesUntil(() => first.ResponseBody != null && second.ResponseBody != null);

			// The handler is still busy with the response that came first, as a server dialog keeps it.
			var handledFirst = handler.Handled[0];
			handler.Finish();
			Assert.Equal(new[] { handledFirst }, completed);

			handler.Finish();
			Assert.Equal(2, handler.Handled.Count);
			Assert.Equal(2, completed.Count);
		}

		[Fact]
		public void AResponseTheCommonHandlerStopsLeavesTheNextOneToComplete()
		{
			var handler = new HeldHandler();
			HttpRequest.SetCommonHandler(handler);
			var stopped = new RegisterRequest("device-1", Md5.GetHash("device-1"));
			var stoppedDone = false;
			stopped.Complete += r => stoppedDone = true;
			stopped.Start();
			RunFramesUntil(() => handler.Handled.Count == 1);
			// As a server dialog whose button stops the processing of its response.
			handler.Finish(false);

			var next = new RegisterRequest("device-2", Md5.GetHash("device-2"));
			var nextDone = false;
			next.Complete += r => nextDone = true;
			next.Start();
			RunFramesUntil(() => handler.Handled.Count == 2);
			handler.Finish();

			Assert.False(stoppedDone);
			Assert.True(nextDone);
		}

		[Fact]
		public void BatchStorageKeepsUnsentItemsAcrossARestart()
		{
			var storage = new BatchStorage();
			storage.Store(new BatchItem(1, 1000, "collect", "[\"mine\"]", 11, "gold: 0 -> 5"));
			var sending = storage.Consume();
			storage.Store(new BatchItem(2, 2000, "upgrade", "[\"mine\",2]", 12, "gold: 5 -> 1"));
			storage.ClearConsumed();
			storage.Dispose();

			// Only the item stored after the batch was taken is left, and a new storage reads it back.
			var restarted = new BatchStorage();
			Assert.Single(sending);
			Assert.Equal(1, restarted.Count);
			var item = restarted.Consume()[0];
			Assert.Equal(2, item.CommandId);
			Assert.Equal(2000, item.CommandTime);
			Assert.Equal("upgrade", item.CommandName);
			Assert.Equal("[\"mine\",2]", item.CommandParams);
			Assert.Equal(12, item.Hash);
			Assert.Equal("gold: 5 -> 1", item.ChangesDescription);
		}

		private const string Odin = "odin-device-7";

		private static AuthManager StartAuthManager()
		{
			var manager = new AuthManager();
			manager.Init(new SignedOut(), new Device(), null, new Platforms(), null, false);
			return manager;
		}

		// This queue's batches only: the game an earlier test started may still send to this stand-in.
		private List<ReceivedRequest> Batches(string sessionId)
		{
			return _host.Server.Received.Where(r => r.Name == "batch" && r.Fields["sessionId"] == sessionId).ToList();
		}

		private static Dictionary<string, object>[] Items(ReceivedRequest batch)
		{
			return JsonReader.Deserialize<Dictionary<string, object>[]>(batch.Fields["batch"]);
		}

		/// <summary>
		/// Runs the engine's frames until done holds, for at most 20 seconds.
		/// </summary>
		private static void RunFramesUntil(Func<bool> done)
		{
			Assert.True(HeadlessPlayer.RunUntil(done, TimeSpan.FromSeconds(20)), "timed out");
		}

		/// <summary>
		/// The client's Config in this role: every URL on the stand-in, retries as the client's config sets them.
		/// </summary>
		private sealed class ServerAddress : IHttpRequestHelper
		{
			private static readonly Dictionary<UrlType, string> Routes = new Dictionary<UrlType, string>
			{
				{ UrlType.Batch, "batch" }, { UrlType.Init, "init" }, { UrlType.Register, "register" },
				{ UrlType.CheckLink, "checkLink" }, { UrlType.CreateLink, "createLink" }, { UrlType.GetLinks, "getLinks" },
				{ UrlType.ServerCommand, "execute" }, { UrlType.SwitchRoom, "switch" },
			};

			private readonly string _baseUrl;

			public ServerAddress(string baseUrl)
			{
				_baseUrl = baseUrl;
			}

			public string GetUrl(UrlType urlType)
			{
				return _baseUrl + Routes[urlType];
			}

			public string Platform { get { return "develop"; } }
			public string Version { get { return "1"; } }
			public string Lang { get { return "en"; } }

			public int GetMaxRetries(RequestRetriesType requestRetriesType)
			{
				return 3;
			}

			public float GetRetryDelay(RequestRetriesType requestRetriesType, int retry)
			{
				return 0.5f;
			}

			public bool TryGetTime(out long time)
			{
				time = 0;
				return false;
			}

			public bool TryGetServerTime(out long time)
			{
				time = 0;
				return false;
			}
		}

		/// <summary>
		/// Takes the session from the init reply, as the client's init handler does.
		/// </summary>
		private sealed class SessionHandler : global::Server.ResponseHandler
		{
			private readonly ProcessingQueue _queue;

			public SessionHandler(ProcessingQueue queue)
			{
				_queue = queue;
			}

			protected override void ProcessAction(HttpRequest request)
			{
				_queue.SetSessionId((string)request.JsonBody["sessionId"]);
				ProcessDoneEvent(true);
			}
		}

		/// <summary>
		/// Keeps each response it handles until Finish, as a server dialog keeps it until it is closed.
		/// </summary>
		private sealed class HeldHandler : global::Server.ResponseHandler
		{
			public readonly List<HttpRequest> Handled = new List<HttpRequest>();

			protected override void ProcessAction(HttpRequest request)
			{
				Handled.Add(request);
			}

			public void Finish(bool keepProcessing = true)
			{
				ProcessDoneEvent(keepProcessing);
			}
		}

		private sealed class Device : IOdinProvider
		{
			public string GetOdin()
			{
				return Odin;
			}
		}

		/// <summary>
		/// No social platform is signed in.
		/// </summary>
		private sealed class SignedOut : ISocialManager
		{
			public event Action<SocialPlatform> LoggedIn;

			public void Login(SocialPlatform platform, bool interactive) { }
			public void Logout(SocialPlatform platform, bool allowUiLogout = true) { }
			public bool IsLoggedIn(SocialPlatform platform) { return false; }
			public string GetId(SocialPlatform platform) { return null; }
			public void GetAccessToken(SocialPlatform platform, Action<object> onComplete) { onComplete(null); }

			public event Action Initialized;
			public event Action<SocialPlatform> LoggedOut;
			public event Action<SocialPlatform> FriendsLoaded;
			public event Action<SocialPlatform, object> FriendsInvited;
			public Dictionary<SocialPlatform, Dictionary<string, string>> FriendsIdMap { get { return new Dictionary<SocialPlatform, Dictionary<string, string>>(); } }
			public void Init() { }
			public void Uninit() { }
			public void SetAutoLoginCancelled(SocialPlatform platform, bool value) { }
			public void LoadFriends(SocialPlatform platform) { }
			public void InviteFriends(SocialPlatform platform) { }
			public string GetUserName(SocialPlatform platform) { return null; }
			public string GetUserEmail(SocialPlatform platform) { return null; }
			public string GetUserPicture(SocialPlatform platform) { return null; }
			public IEnumerable<SocialUserData> GetFriendsData(SocialPlatform platform) { return null; }
			public void RequestPermission(SocialPlatform platform, string permissionId, Action<bool> onComplete) { onComplete(false); }
			public bool CheckPermission(SocialPlatform platform, string permissionId) { return false; }
			public void ReportAchievement(string id, uint level, float progress) { }
			public void ShowAchievementsUi(SocialPlatform platform, Action cb) { }
		}

		private sealed class Platforms : IAuthFactory
		{
			public AuthConfig CreateAuthConfig() { return new Config(); }
			public ISocialProviders CreateSocialProviders() { return null; }
			public HashSet<SocialPlatform> CreateSocialPlatforms() { return new HashSet<SocialPlatform>(); }

			private sealed class Config : AuthConfig
			{
				public override List<SocialPlatform> SecondaryPlatforms { get { return new List<SocialPlatform>(); } }
			}
		}
	}
}
