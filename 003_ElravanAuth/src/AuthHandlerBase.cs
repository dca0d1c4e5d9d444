/*
 * Shared machinery for per-platform auth handlers that run as queued tasks. A subclass implements
 * Start and finishes through one of the shared outcomes: resaving the current link, switching to
 * another existing user, registering a new user, or reporting an error. Steps that contact the
 * server keep their Linker or Registrator in _request so Stop can dispose it, and they end by
 * raising Complete or Error for the queue owner. Switching users or registering a new one reloads
 * the app once linking finishes.
 */
using System;

using UnityEngine;

using Elravan.Common;
using Elravan.Log;
using Elravan.Server;
using Elravan.Server.Result;
using Elravan.Social;

namespace Elravan.Auth
{
    internal abstract class AuthHandlerBase : ITask<AuthHandlerBase>
    {
        public Action<AuthHandlerBase> Complete { get; set; }

        public Action<AuthHandlerBase> Error { get; set; }

        public Action<LinkData> AccountLinked { get; set; }

        public int Priority { get; private set; }

        protected readonly AuthConfig _authConfig;
        protected readonly ISocialManager _socialManager;
        protected readonly IOdinProvider _odinProvider;
        protected readonly LinkKeyProvider _keyProvider;
        protected readonly ILinkConflictResolverFactory _uiFactory;
        protected readonly IAppReloader _appReloader;
        protected readonly AuthDataStorage _storage;
        protected readonly LinkData _linkData;
        protected readonly bool _isTester;
        private Action<string, string> _registerCallback;

        /// <summary>
        /// Only the latest server operation is kept; starting another one overwrites it.
        /// </summary>
        protected IDisposable _request;
        /// <summary>
        /// Not assigned in this class, but ResaveLink and ShowSelectUi read it, so it must be set
        /// before they run.
        /// </summary>
        protected AuthData _authData;

        protected AuthHandlerBase(AuthConfig authConfig, ISocialManager socialManager, IOdinProvider odinProvider, ILinkConflictResolverFactory uiFactory, IAppReloader appReloader, AuthDataStorage storage, LinkData linkData, bool isTester, Action<string, string> registerCallback)
        {
            _registerCallback = registerCallback;
            _authConfig = authConfig;
            _socialManager = socialManager;
            _odinProvider = odinProvider;
            _keyProvider = new LinkKeyProvider(_socialManager);
            _uiFactory = uiFactory;
            _appReloader = appReloader;
            _storage = storage;
            _linkData = linkData;
            _isTester = isTester;
        }

        public abstract void Start();

        public void Stop()
        {
            if (_request != null)
            {
                _request.Dispose();
            }

            _request = null;
        }

        protected void CallComplete()
        {
            if (Complete != null) Complete(this);
        }

        protected void CallError()
        {
            if (Error != null) Error(this);
        }

        /// <summary>
        /// Detaches first so that one Linker reports an error to the owner at most once.
        /// </summary>
        protected void OnLinkerError(Linker linker)
        {
            linker.Error -= OnLinkerError;
            CallError();
        }

        protected void OnAccountLinked(LinkData linkData)
        {
            if (AccountLinked != null) AccountLinked(linkData);
        }

        /// <summary>
        /// Links this handler's platform to the given user and, unlike the other two link helpers,
        /// forwards successful links through AccountLinked.
        /// </summary>
        protected void LinkThis(AuthData linkTo, Action onComplete)
        {
            var linker = new Linker(linkTo, _storage, _keyProvider);
            linker.Linked += OnAccountLinked;
            linker.Error += OnLinkerError;
            SetupThis(linker);
            _request = linker;
            linker.Start(onComplete);
        }

        private void LinkSecondary(AuthData linkTo, Action onComplete)
        {
            var linker = new Linker(linkTo, _storage, _keyProvider);
            linker.Error += OnLinkerError;
            SetupSecondary(linker);
            _request = linker;
            linker.Start(onComplete);
        }

        /// <summary>
        /// Gives a newly registered user this platform's link, each linkable secondary platform
        /// that is logged in, and the ODIN link.
        /// </summary>
        private void LinkAll(AuthData linkTo, Action onComplete)
        {
            var linker = new Linker(linkTo, _storage, _keyProvider);
            linker.Error += OnLinkerError;
            SetupThis(linker);
            SetupSecondary(linker);
            _request = linker;
            linker.Start(onComplete);
        }

        private void SetupThis(Linker linker)
        {
            linker.Add(_linkData);
        }

        /// <summary>
        /// Secondary ids come from the social manager, so only logged-in platforms can be added;
        /// the ODIN link is added unconditionally.
        /// </summary>
        private void SetupSecondary(Linker linker)
        {
            foreach (var platform in _authConfig.SecondaryPlatforms)
            {
                if (_authConfig.IsLinkable(platform) && _socialManager.IsLoggedIn(platform))
                {
                    linker.Add(platform, _socialManager.GetId(platform));
                }
            }

            linker.Add(SocialPlatform.ODIN, _odinProvider.GetOdin());
        }

        protected void ShowSelectUi(AuthData current, AuthData other, Func<ILinkConflictResolver> uiCreator, Action<AuthData> onResolved, Action onCancel = null)
        {
            var ui = uiCreator();
            ui.Show(_authData, other, onResolved, onCancel);
        }

        /// <summary>
        /// Adopts another existing user. That user is saved first, and every secondary platform is
        /// logged out. LinkSecondary then links the ODIN link, plus any secondary platform still
        /// reported as logged in, to that user before the app reloads.
        /// </summary>
        protected void SelectOtherId(AuthData other)
        {
            var loadingUi = _uiFactory.CreateLoadingUi();
            loadingUi.Show();

            _storage.Save(other);

            foreach (var platform in _authConfig.SecondaryPlatforms)
            {
                _socialManager.Logout(platform, false);
            }

            LinkSecondary(other, () =>
            {
                loadingUi.Close();

                _appReloader.ReloadApp();

                CallComplete();
            });
        }

        /// <summary>
        /// Keeps the current user without any server call: this platform's link is added to
        /// _authData and stored.
        /// </summary>
        protected void ResaveLink()
        {
            _authData.SetLink(_linkData);
            _storage.Save(_authData);

            CallComplete();
        }

        protected void CreateNewId(LinkData linkData)
        {
            var loadingUi = _uiFactory.CreateLoadingUi();
            loadingUi.Show();

            // Registers a fresh user for this device; the callback reports a PlatformLogin event
            // with this link's code string.
            var request = new Registrator(SystemInfo.deviceUniqueIdentifier, _isTester, () =>
            {
                _registerCallback("PlatformLogin", linkData.LinkCodeStr);
            });
            _request = request;

            request.Start(newAuthData =>
            {
                // Saved before linking, so storage already points at the new user even if linking
                // then fails.
                _storage.Save(newAuthData);

                LinkAll(newAuthData, () =>
                {
                    loadingUi.Close();

                    _appReloader.ReloadApp();

                    CallComplete();
                });
            }
            , CallError);
        }

        protected void OnAuthError(ServerError error, string message)
        {
            // Only this exact code and message counts as success, which completes the handler
            // without linking; any other error fails the task.
            if (error == ServerError.LinkValidationError && message == "link validation error")
            {
                Tracer.LogWarning("Error validating link!", TagType.Auth);
                CallComplete();
            }
            else
            {
                CallError();
            }
        }
    }
}
