/*
 * Gives the game one lazily created social manager that routes login, friends, permissions, tokens
 * and achievements to a per-platform provider built by the auth factory. Most calls look the
 * platform up in the provider map, and an unknown platform makes them do nothing or return false
 * or null. A login that leaves the provider logged in loads friends, whose ids are sent in batches
 * of HTTP link requests by a sequential task queue; the merged id map is stored per platform
 * before FriendsLoaded fires. Init raises Initialized after every provider reports its own init
 * done, and Uninit tears providers down and drops all subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Server;
using RSG;
using Rambo;

namespace Elravan.Social
{
    public class SocialManager
    {
        private SocialManager()
        {
        }
        /// <summary>
        /// Each read calls the factory creator again and asks it for the platform set; nothing is
        /// cached here.
        /// </summary>
        public static HashSet<SocialPlatform> CurrentSocialPlatforms { get { return AuthFactoryCreator.Create().CreateSocialPlatforms(); } }
        /// <summary>
        /// Created on first access from the auth factory's providers and reused afterwards.
        /// </summary>
        public static ISocialManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SocialManagerBase(AuthFactoryCreator.Create());
                }

                if (_instance == null)
                {
                    throw new Exception("No social manager specified for build type");
                }

                return _instance;
            }
        }

        private static ISocialManager _instance;

        private sealed class SocialManagerBase : ISocialManager
        {
            public SocialManagerBase(IAuthFactory authFactory)
            {
                _providers = authFactory.CreateSocialProviders();
            }

            public event Action Initialized;
            public event Action<SocialPlatform> LoggedIn;
            public event Action<SocialPlatform> LoggedOut;
            public event Action<SocialPlatform> FriendsLoaded;
            public event Action<SocialPlatform, object> FriendsInvited;

            public Dictionary<SocialPlatform, Dictionary<string, string>> FriendsIdMap
            {
                get { return _friendsIdMap; }
            }

            /// <summary>
            /// Every provider starts as not initialized; each provider's callback marks its own
            /// entry and checks whether all entries are now true. With two providers, the first
            /// callback finds one entry still false and does nothing, and the second raises
            /// Initialized. With no providers no callback runs and Initialized is not raised.
            /// </summary>
            public void Init()
            {
                var initStatus = new Dictionary<ISocialProvider, bool>();
                foreach (var p in _providers.Providers)
                {
                    initStatus.Add(p.Value, false);
                }

                foreach (var p in _providers.Providers)
                {
                    // Copies the loop variable so each callback captures its own provider; in
                    // older C# compilers a foreach variable was shared across iterations, and
                    // every callback would then mark the last provider.
                    var plCopy = p;
                    p.Value.Init(() =>
                    {
                        initStatus[plCopy.Value] = true;
                        if (initStatus.All(kvp => kvp.Value))
                        {
                            if (Initialized != null) Initialized();
                        }
                    });
                }
            }

            /// <summary>
            /// Providers are uninitialized first, then every subscriber is dropped, so a later Init
            /// reaches only handlers added after this call.
            /// </summary>
            public void Uninit()
            {
                foreach (var provider in _providers.Providers.Values)
                {
                    provider.Uninit();
                }
                Initialized = null;
                LoggedIn = null;
                LoggedOut = null;
                FriendsLoaded = null;
                FriendsInvited = null;
            }

            /// <summary>
            /// Does nothing for platforms without a provider.
            /// </summary>
            public void SetAutoLoginCancelled(SocialPlatform platform, bool value)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.SetAutoLoginCancelled(value);
                }
            }

            public void Login(SocialPlatform platform, bool allowUiLogin)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    // The provider calls back when its login flow ends; OnLogin then loads friends
                    // if the provider reports being logged in and raises LoggedIn either way.
                    provider.Login(() => OnLogin(platform), allowUiLogin);
                }
            }

            public void Logout(SocialPlatform platform, bool allowUiLogout)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.Logout(() => OnLogout(platform), allowUiLogout);
                }
            }

            public void LoadFriends(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.LoadFriends(() => { OnFriendsLoaded(platform); });
                }
            }

            public void InviteFriends(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.InviteFriends(
                            (o) =>
                            {
                                // The provider's result object is passed on unchanged to
                                // FriendsInvited subscribers.
                                if (FriendsInvited != null) FriendsInvited(platform, o);
                            }
                        );
                }
            }

            /// <summary>
            /// False when the platform has no provider, otherwise the provider's own state.
            /// </summary>
            public bool IsLoggedIn(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null && provider.IsLoggedIn;
            }

            public string GetId(SocialPlatform platform)
            {
                return GetProviderProperty(platform, p => p.UserLinkId);
            }

            public string GetUserName(SocialPlatform platform)
            {
                return GetProviderProperty(platform, p => p.UserName);
            }

            public string GetUserEmail(SocialPlatform platform)
            {
                return GetProviderProperty(platform, p => p.UserEmail);
            }

            public string GetUserPicture(SocialPlatform platform)
            {
                return GetProviderProperty(platform, p => p.UserPicture);
            }

            /// <summary>
            /// Shared lookup for the user fields: null when the platform has no provider, otherwise
            /// whatever the extractor reads from it.
            /// </summary>
            private string GetProviderProperty(SocialPlatform platform, Func<ISocialProvider, string> extractor)
            {
                var provider = TryGetProvider(platform);
                return provider != null
                    ? extractor(provider)
                    : null;
            }

            /// <summary>
            /// Without a provider the caller still gets an answer: onComplete is called with false
            /// right away, if given.
            /// </summary>
            public void RequestPermission(SocialPlatform platform, string permissionId, Action<bool> onComplete)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.RequestPermission(permissionId, onComplete);
                }
                else if (onComplete != null)
                {
                    onComplete(false);
                }
            }

            public bool CheckPermission(SocialPlatform platform, string permissionId)
            {
                var provider = TryGetProvider(platform);
                return provider != null && provider.CheckPermission(permissionId);
            }

            public void GetAccessToken(SocialPlatform platform, Action<object> onComplete)
            {
                var provider = TryGetProvider(platform);
				provider.GetAccessToken(onComplete);
            }

            /// <summary>
            /// Returns the provider's friend list, or null when the platform has no provider.
            /// </summary>
            public IEnumerable<SocialUserData> GetFriendsData(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null ? provider.FriendsData : null;
            }

            /// <summary>
            /// Returns null for platforms the factory created no provider for; callers treat null
            /// as a no-op or a false or null result.
            /// </summary>
            private ISocialProvider TryGetProvider(SocialPlatform platform)
            {
                if (_providers.Providers.ContainsKey(platform))
                {
                    return _providers.Providers[platform];
                }

                return null;
            }

            private void OnLogin(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider.IsLoggedIn)
                {
                    LoadFriends(platform);
                }

                if (LoggedIn != null) LoggedIn(platform);
            }

            private void OnLogout(SocialPlatform platform)
            {
                if (LoggedOut != null) LoggedOut(platform);
            }

            /// <summary>
            /// Collects the provider's friend ids for this platform, clears the stored map for it,
            /// then links the ids through a queue that runs one task at a time.
            /// </summary>
            private void OnFriendsLoaded(SocialPlatform platform)
            {
                ISocialProvider provider = TryGetProvider(platform);

                var users = new Dictionary<SocialPlatform, List<string>>
                    {
                        {platform, new List<string>()}
                    };
                foreach (SocialUserData data in provider.FriendsData)
                {
                    users[platform].Add(data.Id);
                }

                // Reset before the queue runs, so until it completes, readers of FriendsIdMap see
                // an empty map for this platform rather than the previous one.
                _friendsIdMap[platform] = new Dictionary<string, string>();

                var queue = new LinkUsersQueue(1, TaskQueueMode.Sequential);
                queue.Setup(users);
                // The stored map is replaced only if some task produced results for this platform;
                // otherwise it keeps the empty map set above.
                queue.Complete += delegate
                {
                    if (queue.IdMap.ContainsKey(platform))
                    {
                        _friendsIdMap[platform] = queue.IdMap[platform];
                    }

                    if (FriendsLoaded != null) FriendsLoaded(platform);
                };
                // Any failed link task opens the reload dialog with a link error, adding the
                // request's own error code when the task had created a request.
                queue.Error += (request) =>
                    {
                        if (request.LinkRequest != null)
                        {
                            GameStateManager.ReloadAppDialog(new global::Rambo.Utils.ComplexErrorCode(global::Rambo.Utils.GameErrorCode.LinkError, request.LinkRequest.ErrorCode), true);
                        }
                        else
                        {
                            GameStateManager.ReloadAppDialog(new global::Rambo.Utils.ComplexErrorCode(global::Rambo.Utils.GameErrorCode.LinkError), true);
                        }
                        
                    };
                queue.Start();
            }

            /// <summary>
            /// One HTTP link request for a batch of user ids; it turns the platform keys into link
            /// code strings for the request and back into platforms for IdMap.
            /// </summary>
            private class LinkUsersTask : ITask<LinkUsersTask>
            {
                private readonly Dictionary<SocialPlatform, List<string>> _users;

                public LinkUsersTask(Dictionary<SocialPlatform, List<string>> users)
                {
                    _users = users;
                }

                public Action<LinkUsersTask> Complete { get; set; }

                public Action<LinkUsersTask> Error { get; set; }
                private readonly Dictionary<SocialPlatform, Dictionary<string, string>> _idMap = new Dictionary<SocialPlatform, Dictionary<string, string>>();

                public Dictionary<SocialPlatform, Dictionary<string, string>> IdMap
                {
                    get { return _idMap; }
                }

                private LinkUsersRequest _linkRequest;

                public LinkUsersRequest LinkRequest { get { return _linkRequest; } }

                public void Start()
                {
                    // Request keys are the link code string of each platform, built from LinkData
                    // with no user id attached; values are the id lists.
                    _linkRequest = new LinkUsersRequest(_users.ToDictionary(p => new LinkData(p.Key, null).LinkCodeStr, p => p.Value));

                    _linkRequest.Complete += OnRequestComplete;
                    _linkRequest.Error += OnRequestError;

                    _linkRequest.Start();
                }

                public void Stop()
                {
                    if (_linkRequest != null)
                    {
                        _linkRequest.Stop();
                    }
                }

                private void OnRequestComplete(HttpRequest request)
                {
                    var linkRequest = request as LinkUsersRequest;

                    // The response is keyed by link code string; LinkData.Create parses each one
                    // back so results land under the platform key.
                    foreach (var linkCodeStr in linkRequest.PlayerInfos.Keys)
                    {
                        var linkCode = LinkData.Create(linkCodeStr, null);
                        var playerInfo = linkRequest.PlayerInfos[linkCodeStr];
                        _idMap[linkCode.LinkCode] = playerInfo;
                    }

                    if (Complete != null) Complete(this);
                }

                /// <summary>
                /// Error carries the task itself, so handlers can read LinkRequest for the server's
                /// error code.
                /// </summary>
                private void OnRequestError(HttpRequest request)
                {
                    if (Error != null) Error(this);
                }
            }

            private class LinkUsersQueue : TaskQueue<LinkUsersTask>
            {
                private readonly Dictionary<SocialPlatform, Dictionary<string, string>> _idMap = new Dictionary<SocialPlatform, Dictionary<string, string>>();

                public LinkUsersQueue(int maxThreads, TaskQueueMode mode)
                    : base(maxThreads, mode)
                {
                }

                public Dictionary<SocialPlatform, Dictionary<string, string>> IdMap
                {
                    get { return _idMap; }
                }

                /// <summary>
                /// Splits each platform's ids into batches of at most LinkUsersIdCount and adds one
                /// task per batch; platforms with no ids add no task.
                /// </summary>
                public void Setup(Dictionary<SocialPlatform, List<string>> users)
                {
                    foreach (var kvp in users)
                    {
                        var ids = kvp.Value;
                        if (ids.Count == 0)
                        {
                            continue;
                        }

                        // Count divided by the batch size, plus one: 250 ids with size 100 gives 3
                        // batches of 100, 100 and 50; 200 ids also gives 3, and the third finds 0
                        // ids left and ends the loop.
                        var totalBatches = ids.Count / global::Rambo.Configuration.Config.Instance.LinkUsersIdCount + 1;
                        for (var i = 0; i < totalBatches; ++i)
                        {
                            var startPosition = i * global::Rambo.Configuration.Config.Instance.LinkUsersIdCount;
                            var idRamainingCount = ids.Count - startPosition;

                            // Caps the last batch at the ids actually left, so GetRange never
                            // reads past the end of the list.
                            if (idRamainingCount > global::Rambo.Configuration.Config.Instance.LinkUsersIdCount)
                            {
                                idRamainingCount = global::Rambo.Configuration.Config.Instance.LinkUsersIdCount;
                            }

                            if (idRamainingCount == 0)
                            {
                                break;
                            }

                            var idBatch = ids.GetRange(startPosition, idRamainingCount);
                            var linkTask = new LinkUsersTask(
                                new Dictionary<SocialPlatform, List<string>>
                                    {
                                        {kvp.Key, idBatch}
                                    });

                            // Each task's results are merged into the queue's map as it completes,
                            // so the queue's IdMap is whole only after every task has finished.
                            linkTask.Complete += OnTaskCompleteMethod;

                            Add(linkTask);
                        }
                    }
                }

                /// <summary>
                /// Merges a task's map into the shared one per platform, creating the inner map on
                /// first use; a key seen in a later batch overwrites the earlier value.
                /// </summary>
                private void OnTaskCompleteMethod(LinkUsersTask linkTask)
                {
                    var idMaps = linkTask.IdMap;
                    foreach (var socialPlatform in idMaps.Keys)
                    {
                        if (!_idMap.ContainsKey(socialPlatform))
                        {
                            _idMap[socialPlatform] = new Dictionary<string, string>();
                        }

                        var map = idMaps[socialPlatform];
                        foreach (var kvp in map)
                        {
                            _idMap[socialPlatform][kvp.Key] = kvp.Value;
                        }
                    }
                }
            }

            /// <summary>
            /// Sends the achievement to every registered platform.
            /// </summary>
            public void ReportAchievement(string id, uint level, float progress)
            {
                foreach (var provider in _providers.Providers.Keys)
                {
                    ReportAchievement(provider, id, level, progress);
                }
            }

            public void ReportAchievement(SocialPlatform platform, string id, uint level, float progress)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.ReportAchievement(id, level, progress);
                }
            }

            public void ShowAchievementsUi(SocialPlatform platform, Action cb)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.ShowAchievementsUi(cb);
                }
            }

            public void ResetAchievements(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.ResetAchievements();
                }
            }

            /// <summary>
            /// Resets the four named platforms; those with no provider are skipped by the lookup.
            /// </summary>
            public void ResetAchievements()
            {
                ResetAchievements(SocialPlatform.GameCenter);
                ResetAchievements(SocialPlatform.Facebook);
                ResetAchievements(SocialPlatform.Google);
                ResetAchievements(SocialPlatform.Test);
            }

            public void SendRequest(SocialPlatform platform, params object[] data)
            {
            }

            private readonly ISocialProviders _providers;

            /// <summary>
            /// Per platform, friend social ids mapped to the player info strings the link request
            /// returned; filled by OnFriendsLoaded and exposed through FriendsIdMap.
            /// </summary>
            private readonly Dictionary<SocialPlatform, Dictionary<string, string>> _friendsIdMap = new Dictionary<SocialPlatform, Dictionary<string, string>>();
        }
    }
}
