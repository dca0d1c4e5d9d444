/*
 * Drives the look and clickability of the soft instant hire button from an InstantSoftHireState,
 * and can attach a promo tooltip to it. ApplyState hides the whole object when the state is
 * unavailable. Otherwise it reads the sibling InstantSoftHireButtonLinks component, switches
 * between the ads and VIP skins, and disables the button when the action is None. SetupTooltip
 * must run before ShowTooltip, which does nothing until a TooltipButton has been fetched.
 */
using Rambo.Gui.Tooltips;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.StrengthenSquadsDialog
{
    public class InstantSoftHireButton : SpecialButton
    {
        private TooltipButton _tooltipButton;

        public void ApplyState(InstantSoftHireState state)
        {
            gameObject.SetActive(state.Available);

            if (!state.Available)
                return;

            var hasAction = state.Action != InstantSoftHireState.ActionType.None;

            var links = GetComponent<InstantSoftHireButtonLinks>();

            // Only Ads gets the ads skin; Vip, Transition and None all fall through to the VIP
            // skin.
            if (state.Action == InstantSoftHireState.ActionType.Ads)
                ApplyAdsSkin(links);
            else
                ApplyVipSkin(state, links);

            interactable = hasAction;

            Desaturate(!hasAction, this);
        }

        private void ApplyAdsSkin(InstantSoftHireButtonLinks links)
        {
            links.Button.sprite = links.AdsBg;
            links.AdsLabel.SetActive(true);
            links.VipLabel.SetActive(false);
            links.PriceLabel.color = links.AdsLabelColor;
        }

        private void ApplyVipSkin(InstantSoftHireState state, InstantSoftHireButtonLinks links)
        {
            links.Button.sprite = links.VipBg;
            links.AdsLabel.SetActive(false);
            links.VipLabel.SetActive(true);
            links.PriceLabel.color = links.VipLabelColor;
        }

        public void SetupTooltip(System.Func<Elravan.Common.IViewModel> viewModelFactory)
        {
            _tooltipButton = GetComponent<TooltipButton>();
            _tooltipButton.Setup<SubscriptionHireTooltipContent>(viewModelFactory);
        }

        public void ShowTooltip()
        {
            if (_tooltipButton != null)
                _tooltipButton.Show();
        }
    }
}
