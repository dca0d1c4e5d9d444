/*
 * Contract for the auth service: it runs initial and later authentication, links social accounts,
 * and reports completions, links, saves, errors and registrations through events.
 */
using System;
using Elravan.Common;
using Elravan.Network;
using Elravan.Social;

namespace Elravan.Auth
{
    public interface IAuthManager: IDisposable, IModelService, IContainerDependent, IServiceBase, IResettable
    {
        event Action<AuthData> InitialAuthComplete;
        event Action<AuthData> AuthComplete;
        event Action<LinkData> AccountLinked;
        event Action AuthDataSaved;
        event Action Error;
        event Action<LoaderErrorCode> NetworkError;
        /// <summary>
        /// Register carries two strings, the same shape as the Action&lt;string, string&gt;
        /// registration callback the auth handlers receive.
        /// </summary>
        event Action<string, string> Register;
        
        AuthData AuthData { get; }
        void InitialAuth();
        void Auth(bool requestAuthLinks = true);
        void Clear();
        bool IsLinkable(SocialPlatform platform);
        void Init(
            ISocialManager socialManager,
            IOdinProvider odinProvider,
            ILinkConflictResolverFactory linkConflictResolverFactory,
            IAuthFactory authFactory,
            IAppReloader appReloader,
            bool isTester);
    }
}
