/*
 * Shows one tier tab of the subscription window. It binds an icon name, which is loaded into every
 * icon image, and a flag that shows or hides every best-offer marker. Its reading properties are
 * write-only binding targets, and selecting the tab again while it is already selected is turned
 * off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionTierTab")]
    public class SubscriptionTierTabView : Elements.Tab<SubscriptionTierTabViewModel>
    {
        [SerializeField] private Image[] icons;
        [SerializeField] private GameObject[] bestOfferIcons;
        public override bool IsReselectable => false;

        private string IconName
        {
            get => throw new NotSupportedException();
            // The same loadable sprite is applied to all images, so each variant of the tab shows
            // the one icon.
            set => icons.ForEach(image => image.SetLoadableSprite(value));
        }

        private bool CanShowBestOfferIcon
        {
            get { throw new NotSupportedException(); }
            set => bestOfferIcons.ForEach(icon => icon.SetActive(value));
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => IconName, vm => vm.IconName);
            Bind(() => CanShowBestOfferIcon, vm => vm.CanShowBestOfferIcon);
        }
    }
}
