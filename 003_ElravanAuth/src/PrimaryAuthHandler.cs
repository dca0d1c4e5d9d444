/*
 * Handles connecting the primary social platform against the last saved session. It compares the
 * session's stored link id for that platform with the connected one and takes one of three paths:
 * no stored link, a different stored link, or the same link. The first two paths ask Auther which
 * account the connected link belongs to. The handler then keeps the current user, links the
 * platform to it, or opens a conflict dialog whose choice may switch to another account or create
 * a new one.
 */
using System;
using Elravan.Log;
using Elravan.Server;
using Elravan.Social;

namespace Elravan.Auth
{
	internal class PrimaryAuthHandler: AuthHandlerBase
    {
		public PrimaryAuthHandler(
			AuthConfig authConfig,
			ISocialManager socialManager,
			IOdinProvider odinProvider,
			ILinkConflictResolverFactory uiFactory,
			IAppReloader appReloader,
			AuthDataStorage storage,
			LinkData linkData, bool isTester,
			Action<string, string> registerCallback
		)
			: base(authConfig, socialManager, odinProvider, uiFactory, appReloader, storage, linkData, isTester, registerCallback)
        {
        }

        public override void Start()
        {
            Tracer.Log(string.Format("AuthHandler: (primary) id = {0} connected", _linkData));

            _authData = _storage.GetLastSession();

			// Null means this session has no link for the platform yet.
			string currentLink = _authData.GetLink(_linkData.LinkCode);

			if (currentLink == null)
			{
				var auther = new Auther(_linkData, _keyProvider);
                _request = auther;
                auther.Start(foreignAuthData =>
                {
                    // A null result leads straight to linking the platform to the current user,
                    // without a dialog.
                    if (foreignAuthData == null)
                    {
                        LinkThis(_authData, CallComplete);
                    } else if (foreignAuthData.UserId == _authData.UserId)
                    {
                        ResaveLink();
                    }
                    else
                    {
                        ShowSelectUi(_authData, foreignAuthData, _uiFactory.CreatePrimaryRelink,
                            selected =>
                            {
                                if (selected.UserId == _authData.UserId)
                                {
                                    LinkThis(_authData, CallComplete);
                                }
                                else
                                {
                                    SelectOtherId(selected);
                                }
                            },
                            () =>
                            {
                                _socialManager.Logout(_authConfig.PrimaryPlatform);
                                CallComplete();
                            });
                    }
                }, OnAuthError);
            }
			else if (currentLink != _linkData.LinkId)
            {
				var auther = new Auther(_linkData, _keyProvider);
                _request = auther;
                auther.Start(authData =>
                {
                    // Example: the stored id is A, the connected id is B, and B's account is this
                    // same user; ResaveLink then runs and no dialog appears.
                    if (authData != null && _authData.UserId == authData.UserId)
                    {
                        ResaveLink();
                    }
                    else
                    {
                        ShowSelectUi(
                            _authData,
                            authData,
                            _uiFactory.CreatePrimarySelector,
                            selected =>
                            {
                                // Here a null choice means creating a new id for the connected
                                // link. Choosing the current user instead logs out of the primary
                                // platform and keeps the session.
                                if (selected == null)
                                {
                        			CreateNewId(_linkData);
                                }
                                else if (selected.UserId == _authData.UserId)
                                {
                                    _socialManager.Logout(_authConfig.PrimaryPlatform);
                                    CallComplete();
                                }
                                else
                                {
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
