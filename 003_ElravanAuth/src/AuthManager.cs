/*
 * Service that owns the auth flow. InitialAuth uses the stored session, or runs InitialAuthorizer
 * to find or register a user id from the device's ODIN link. Auth then optionally refreshes the
 * user's links from the server and asks the social manager to log into the primary and secondary
 * platforms. Each resulting LoggedIn event becomes a primary or secondary handler on _queue, and
 * the handlers' outcomes are forwarded as AuthComplete, AccountLinked or NetworkError. Init must
 * run before any other call, and Reset detaches everything.
 */
using System;
using System.Collections.Generic;

using Elravan.Common;
using Elravan.Log;
using Elravan.Network;
using Elravan.Social;

namespace Elravan.Auth
{
    public sealed class AuthManager : ServiceBase, IAuthManager
    {
        public event Action<AuthData> InitialAuthComplete;
        public event Action<AuthData> AuthComplete;
        public event Action<LinkData> AccountLinked;
        public event Action AuthDataSaved;
        public event Action Error;
        public event Action<LoaderErrorCode> NetworkError;
        public event Action<string, string> Register;

        /// <summary>
        /// Set by InitialAuth; Auth dereferences it, so Auth must follow a successful InitialAuth.
        /// </summary>
        public AuthData AuthData { get; private set; }

        private AuthDataStorage _storage;

        private ISocialManager _socialManager;
        private IOdinProvider _odinProvider;
        private ILinkConflictResolverFactory _linkConflictResolverFactory;
        private IAppReloader _appReloader;
        private bool _isTester;
        private InitialAuthorizer _initialAuthorizer;
        private LinkGetter _linkGetter;

        /// <summary>
        /// Handlers run one at a time. A platform whose handler is already queued is not queued
        /// again, so repeated login events in one run are ignored.
        /// </summary>
        private readonly TaskQueue<AuthHandlerBase> _queue = new TaskQueue<AuthHandlerBase>();
        /// <summary>
        /// Platforms that already have a handler in the current queue run; the list is emptied when
        /// the queue raises Complete.
        /// </summary>
        private readonly List<SocialPlatform> _queuedPlatforms = new List<SocialPlatform>();
        private AuthConfig _authConfig;

        public bool IsLinkable(SocialPlatform platform)
        {
            return _authConfig.IsLinkable(platform);
        }

        public void Init(ISocialManager socialManager, IOdinProvider odinProvider, ILinkConflictResolverFactory linkConflictResolverFactory, IAuthFactory authFactory, IAppReloader appReloader, bool isTester)
        {
            _storage = new AuthDataStorage();
            _storage.AuthDataSaved += OnAuthDataSaved;

            _authConfig = authFactory.CreateAuthConfig();

            _socialManager = socialManager;
            _odinProvider = odinProvider;
            _linkConflictResolverFactory = linkConflictResolverFactory;
            _appReloader = appReloader;
            _isTester = isTester;

            _socialManager.LoggedIn += OnLogin;

            // Clearing the list here lets the same platform be handled again on a later login.
            _queue.Complete += t => _queuedPlatforms.Clear();
        }

        private void OnAuthDataSaved()
        {
            if (AuthDataSaved != null) AuthDataSaved();
        }

        public void InitialAuth()
        {
            AuthData authData = _storage.GetLastSession();

            // A session without a user id is treated like no session at all.
            if (authData == null || String.IsNullOrEmpty(authData.UserId))
            {
                Tracer.Log("No cached auth data. Requesting new one", TagType.Auth);

                _initialAuthorizer = new InitialAuthorizer();
                _initialAuthorizer.Complete += OnInitialAuthComplete;
                _initialAuthorizer.Error += OnAuthError;
                // A fresh key provider is built for this step; each handler builds its own.
                _initialAuthorizer.Authorize(_odinProvider, new LinkKeyProvider(_socialManager), _storage, _isTester, OnRegistered);
            }
            else
            {
                Tracer.Log("Loaded cached auth data", TagType.Auth);

                // The cached session is used without contacting the server.
                AuthData = authData;

                if (InitialAuthComplete != null)
                    InitialAuthComplete(AuthData);
            }
        }

        private void OnRegistered(string eventName, string arg)
        {
            if (Register != null) Register(eventName, arg);
        }

        public void Auth(bool requestAuthLinks = true)
        {
            // Passing false skips the server round trip and logs straight into the platforms,
            // using the links already stored.
            if (requestAuthLinks == true)
            {
                _linkGetter = new LinkGetter(AuthData.UserId, AuthData.AuthKey);

                _linkGetter.Start((IEnumerable<LinkData> links) =>
                {
                    // Server links replace the local ones entirely, so a link removed on the
                    // server disappears locally, and a null list leaves no links.
                    AuthData.ClearLinks();

                    if (links != null)
                    {
                        foreach (var link in links)
                        {
                            AuthData.SetLink(link);
                        }
                    }

                    _storage.Save(AuthData);

                    LoginAuthPlatforms();
                },
                (LoaderErrorCode error) =>
                {
                    // After a network failure the platform logins are not attempted.
                    if (NetworkError != null) NetworkError(error);
                });
            }
            else
            {
                LoginAuthPlatforms();
            }
        }

        /// <summary>
        /// Login results arrive through the LoggedIn event, which OnLogin handles, not through this
        /// method.
        /// </summary>
        private void LoginAuthPlatforms()
        {
            _socialManager.Login(_authConfig.PrimaryPlatform, false);

            foreach (var platform in _authConfig.SecondaryPlatforms)
            {
                _socialManager.Login(platform, false);
            }
        }

        public void Clear()
        {
            AuthData = null;
            _storage.Clear();
        }

        /// <summary>
        /// Ignores logins for platforms that are not linkable or not actually logged in. Otherwise
        /// it builds a LinkData from the platform id and queues a handler, unless one for that
        /// platform is already queued.
        /// </summary>
        private void OnLogin(SocialPlatform platform)
        {
            Tracer.Log("-------- lib.AuthManager.OnLogin: " + platform, TagType.Error);

            if (!_authConfig.IsLinkable(platform))
            {
                Tracer.Log("====== lib.AuthManager.OnLogin. Platform is not linkable: " + platform, TagType.Error);

                return;
            }

            if (!_socialManager.IsLoggedIn(platform))
            {
                Tracer.Log("====== lib.AuthManager.OnLogin. Platform is not logged in: " + platform, TagType.Error);

                return;
            }

            Tracer.Log("-------- lib.AuthManager.OnLogin: going on", TagType.Error);

            var linkData = new LinkData(platform, _socialManager.GetId(platform));

            if (!_queuedPlatforms.Contains(platform))
            {
                AuthHandlerBase handler;

                if (_authConfig.IsPrimaryPlatform(platform))
                {
                    handler = new PrimaryAuthHandler(_authConfig, _socialManager, _odinProvider,
                        _linkConflictResolverFactory, _appReloader, _storage, linkData, _isTester, OnRegistered);
                }
                else if (_authConfig.IsSecondaryPlatform(platform))
                {
                    handler = new SecondaryAuthHandler(_authConfig, _socialManager, _odinProvider,
                        _linkConflictResolverFactory, _appReloader, _storage, linkData, _isTester, OnRegistered);
                }
                else
                {
                    // Reached only for a linkable platform that the config lists in neither role.
                    throw new Exception("Platform is not specified as primary or secondary: " + platform);
                }

                handler.AccountLinked += OnAccountLinked;
                handler.Complete += OnComplete;
                handler.Error += OnError;
                // The platform is recorded before queuing, so a LoggedIn event for it raised while
                // this handler runs is skipped.
                _queuedPlatforms.Add(platform);

                Tracer.Log("-------- lib.AuthManager.OnLogin: adding handler to queue: "+ handler + ", " + _queue.IsRunning + ", "+ _queue.TaskCount, TagType.Error);

                _queue.Add(handler);
                _queue.Start();
            }
        }

        private void OnAccountLinked(LinkData linkData)
        {
            if (AccountLinked != null) AccountLinked(linkData);
        }

        private void OnComplete(AuthHandlerBase authHandlerBase)
        {
            // Reports the manager's AuthData rather than anything the handler produced; handlers
            // write their results to storage.
            if (AuthComplete != null) AuthComplete(AuthData);
        }

        private void OnError(AuthHandlerBase authHandlerBase)
        {
            // Only the error subscription is detached; Complete and AccountLinked stay subscribed.
            authHandlerBase.Error -= OnError;
            if (NetworkError != null) NetworkError(LoaderErrorCode.LoadError);
        }

        /// <summary>
        /// Detaches and drops the authorizer, then publishes its result as the current AuthData.
        /// </summary>
        private void OnInitialAuthComplete(AuthData authData)
        {
            _initialAuthorizer.Complete -= OnInitialAuthComplete;
            _initialAuthorizer.Error -= OnAuthError;
            _initialAuthorizer = null;

            AuthData = authData;

            if (InitialAuthComplete != null) InitialAuthComplete(AuthData);
        }

        /// <summary>
        /// Error path of InitialAuthorizer; AuthData is left unchanged.
        /// </summary>
        private void OnAuthError()
        {
            _initialAuthorizer.Complete -= OnInitialAuthComplete;
            _initialAuthorizer.Error -= OnAuthError;
            _initialAuthorizer = null;

            Tracer.Log("Error during auth", TagType.Auth);

            if (Error != null) Error();
        }

        /// <summary>
        /// Clears every subscriber, unhooks from the social manager and storage, cancels any
        /// initial auth or link fetch in progress, and empties the queue. Init must run again
        /// before the manager is used.
        /// </summary>
        public void Reset()
        {
            InitialAuthComplete = null;
            AuthComplete = null;
            AccountLinked = null;
            AuthDataSaved = null;
            Error = null;
            NetworkError = null;
            Register = null;

            if (_socialManager != null) _socialManager.LoggedIn -= OnLogin;

            _socialManager = null;

            if (_initialAuthorizer != null)
            {
                _initialAuthorizer.Dispose();
            }

            _initialAuthorizer = null;

            if (_linkGetter != null)
            {
                _linkGetter.Dispose();
            }

            _linkGetter = null;

            if (_storage != null) _storage.AuthDataSaved -= OnAuthDataSaved;

            _storage = null;

            // StopImmediately runs before Clear, and the platform list is emptied so that later
            // logins are queued again.
            _queue.StopImmediately();
            _queue.Clear();
            _queuedPlatforms.Clear();
        }
    }
}
