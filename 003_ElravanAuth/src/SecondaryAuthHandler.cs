/*
 * Handles connecting a secondary social platform against the last saved session. If the stored
 * link for the platform already matches, it completes at once. Otherwise Auther reports which
 * account owns the connected link. The handler then links it to the current user, resaves it, or
 * asks through a secondary conflict dialog whether to keep the current user or move elsewhere.
 * Unlike the primary handler, it has no separate branch for an empty stored link.
 */
using System;
using Elravan.Log;
using Elravan.Server;
using Elravan.Social;

namespace Elravan.Auth
{
    internal class SecondaryAuthHandler: AuthHandlerBase
    {
        public SecondaryAuthHandler(
            AuthConfig authConfig,
            ISocialManager socialManager,
            IOdinProvider odinProvider,
            ILinkConflictResolverFactory uiFactory,
            IAppReloader appReloader,
            AuthDataStorage storage, LinkData linkData,
            bool isTester,
			Action<string, string> registerCallback
        )
			: base(authConfig, socialManager, odinProvider, uiFactory, appReloader, storage, linkData, isTester, registerCallback)
        {
            Tracer.Log("-------- lib.SecondaryAuthHandler.ctor ---  " + linkData, TagType.Auth);
        }

        public override void Start()
        {
            Tracer.Log(string.Format("AuthHandler: (secondary) linkData = {0} connected", _linkData));

            _authData = _storage.GetLastSession();

            string currentLink = _authData.GetLink(_linkData.LinkCode);

            // This covers both a missing link (null) and a different stored id; the null case is
            // told apart inside the callback.
            if (currentLink != _linkData.LinkId)
            {
				var auther = new Auther(_linkData, _keyProvider);
                _request = auther;
                auther.Start(authData =>
                {
                    if (authData == null)
                    {
                        // When no account is returned and nothing is stored yet, the platform is
                        // linked to the current user without a dialog.
                        if (currentLink == null)
                        {
                            LinkThis(_authData, CallComplete);
                        }
                        else
                        {
                            ShowSelectUi(
                                _authData,
                                null,
                                _uiFactory.CreateSecondarySelector,
                                selected =>
                                {
                                    // A null choice logs out of the primary platform and creates a
                                    // new id for the connected link; any other choice links the
                                    // platform to the current user.
                                    if (selected == null)
                                    {
                                        _socialManager.Logout(_authConfig.PrimaryPlatform);
                        				CreateNewId(_linkData);
                                    }
                                    else
                                    {
                                        LinkThis(_authData, CallComplete);
                                    }
                                });
                        }
                    }
                    else if (_authData.UserId == authData.UserId)
                    {
                        ResaveLink();
                    }
                    else
                    {
                        ShowSelectUi(
                            _authData,
                            authData,
                            _uiFactory.CreateSecondaryRelink,
                            selected =>
                            {
                                // Choosing another user logs out of the primary platform before
                                // SelectOtherId switches to that account.
                                if (selected.UserId == _authData.UserId)
                                {
                                    LinkThis(_authData, CallComplete);
                                }
                                else
                                {
                                    _socialManager.Logout(_authConfig.PrimaryPlatform);
                                    SelectOtherId(selected);
                                }
                            });
                    }
                }, OnAuthError);
            }
            else
            {
                Tracer.Log("Link is already in storage");
                CallComplete();
            }
        }
    }
}
