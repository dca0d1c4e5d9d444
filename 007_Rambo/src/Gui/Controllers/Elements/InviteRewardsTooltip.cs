/*
 * Shows the invite tooltip, which holds an invite button, and docks its tail to a target. Show
 * activates it while invisible, then at the end of the frame repositions its first child and makes
 * it visible. Hide moves it far to the right and deactivates it. Init must run before Show, since
 * it sets up the button and the repositioner.
 */
using System;
using System.Collections;
using Elravan.Auth;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Social.SocialButtonClickHandlers;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class InviteRewardsTooltip : MonoBehaviour, IDisposable
    {
        #region Serialized fields

        [SerializeField] private RectTransform _tail;

        [SerializeField] private FacebookButton _button;

        [SerializeField] private CanvasGroup _canvasGroup;

        #endregion

        private readonly TooltipRepositioner _repositioner = new TooltipRepositioner();

        public void Init(ISharedLogic logic, IAuthManager authManager, IGuiManager guiManager)
        {
            _button.InitInvite(logic, new FacebookInviteHandler(logic, authManager, guiManager));
            _repositioner.Init(_tail);
        }

        public void Dispose()
        {
            _button.Dispose();
        }

        public void Show(Transform dockTo)
        {
            var rt = transform as RectTransform;
            // Resetting x to 0 undoes the offset that Hide applies.
            rt.anchoredPosition = new Vector2(0f, rt.anchoredPosition.y);

            gameObject.SetActive(true);

            // Kept invisible so it is not seen at a stale spot before it is repositioned.
            _canvasGroup.alpha = 0f; 

            StartCoroutine(Reposition(dockTo as RectTransform));
        }

        private IEnumerator Reposition(RectTransform tailTarget)
        {
            // Waiting until the end of the frame lets the repositioning measure positions after
            // this frame's layout.
            yield return new WaitForEndOfFrame();
            
            _repositioner.Reposition(transform.GetChild(0), tailTarget);

            _canvasGroup.alpha = 1f;
        }

        public void Hide()
        {
            var rt = transform as RectTransform;
            // x is moved to 10000 before the object is deactivated.
            rt.anchoredPosition = new Vector2(10000f, rt.anchoredPosition.y);

            gameObject.SetActive(false);
        }
    }
}
