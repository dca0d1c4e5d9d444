/*
 * Draws a subscription purchase button on top of the shared purchase button behaviour, using
 * SubscriptionPurchaseProcessor as its view model. Two bindings drive it. The top-tier flag
 * switches between two serialized visual states and shows or hides the extra decorations. The
 * disabled flag desaturates the whole object. Before buying, the button can show an alert or a
 * confirmation dialog.
 */
using System;
using Elravan.Locale;
using Elravan.Payments;
using Elravan.Resources;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionPurchaseButton")]
    class SubscriptionPurchaseButtonView : BasePurchaseButtonView<SubscriptionPurchaseProcessor>
    {
        /// <summary>
        /// Pairs a background sprite with a text colour so the inspector can set one look for
        /// ordinary tiers and one for the top tier.
        /// </summary>
        [Serializable]
        private class ButtonState
        {
            [SerializeField] private Sprite backgroundSprite;
            [SerializeField] private Color textColor;

            public Sprite BackgroundSprite => backgroundSprite;

            public Color TextColor => textColor;
        }

        [SerializeField] private Image background;
        [SerializeField] private GameObject[] topTierDecorations;
        
        [Header("States")]
        [SerializeField] private ButtonState commonState;
        [SerializeField] private ButtonState topState;

        /// <summary>
        /// Exists only as a binding target: the binding writes to the setter, and reading the
        /// getter throws.
        /// </summary>
        private bool IsTopTier
        {
            get { throw new NotSupportedException(); }
            set => UpdateVisuals(value);
        }

        /// <summary>
        /// Also write-only for binding. The value is passed straight to the desaturation effect on
        /// this button's game object.
        /// </summary>
        private bool IsDisabled
        {
            get { throw new NotSupportedException(); }
            set => GuiEffect.DesaturateEnable(value, gameObject, this);
        }
        
        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => IsTopTier, vm => vm.IsTopTier);
            Bind(() => IsDisabled, vm => vm.IsDisabled);
        }

        private void ApplyState(ButtonState state)
        {
            background.sprite = state.BackgroundSprite;
            SetTextColor(state.TextColor);
        }

        private void UpdateVisuals(bool isTopTier)
        {
            // The top state and every decoration follow one flag, so the decorations appear only
            // with the top-tier look.
            ApplyState(isTopTier ? topState : commonState);
            foreach(GameObject decoration in topTierDecorations)
                decoration.SetActive(isTopTier);
        }
        
        /// <summary>
        /// With no subscription on another platform, success runs at once. Otherwise success is
        /// only added to the dialog's yes callback, so choosing no leaves the purchase unstarted.
        /// </summary>
        protected override void ConfirmPurchase(Action success)
        {
            if (!ViewModel.HasOtherPlatformSubscription)
            {
                success();
                return;
            }

            var dialog = GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog("confirm_purchase_other_platform_subscription_title".Localize(),
                "confirm_purchase_other_platform_subscription_text".Localize(),
                "yes_button".Localize(), "no_button".Localize());
            dialog.OnYesCallback += success;
        }
        
        protected override void Purchase()
        {
            // A disabled button still reacts to a tap: it shows the reason from the view model and
            // skips the base purchase flow.
            if(ViewModel.IsDisabled)
            {
                GuiManager.ShowAlert(ViewModel.DisabledReason);
                return;
            }
            base.Purchase();
        }
    }
}
