/*
 * Unity dialog that promotes the subscription, showing a character image, title, caption, button
 * text and a list of features from its view model. For each feature view model, the GUI manager
 * creates a feature view under featuresContainer. Pressing the subscription button closes this
 * window and then opens the subscription window as a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Elravan.Locale;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionPromotionWindow")]
    public class SubscriptionPromotionWindow : GuiView<SubscriptionPromotionWindowViewModel>
    {
        [SerializeField]
        private Image characterImage;
        [SerializeField]
        private Text titleText;
        [SerializeField]
        private Text captionText;
        [SerializeField]
        private Button subscriptionButton;
        [SerializeField]
        private Text subscriptionButtonText;
        [SerializeField]
        private Transform featuresContainer;

        #region Life-cycle

        public override void OnCreate()
        {
            base.OnCreate();
            // The listener is attached once at creation, and the button always leads to
            // ShowSubscriptionWindow.
            subscriptionButton.onClick.AddListener(ShowSubscriptionWindow);
        }

        #endregion

        #region GuiView

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => CharacterSprite, vm => vm.CharacterSprite);
            Bind(() => Title, vm => vm.Title);
            Bind(() => Caption, vm => vm.Caption);
            Bind(() => SubscriptionButtonText, vm => vm.SubscriptionButtonText);
            Bind(() => Features, vm => vm.Features);
        }

        #endregion

        #region Bindings

        private string CharacterSprite
        {
            get { throw new NotSupportedException(); }
            set { characterImage.SetLoadableSprite(value); }
        }

        private LocalizedString Title
        {
            get { throw new NotSupportedException(); }
            // The localized strings are cast to string before being written to the labels.
            set { titleText.text = (string) value; }
        }

        private LocalizedString Caption
        {
            get { throw new NotSupportedException(); }
            set { captionText.text = (string) value; }
        }

        private LocalizedString SubscriptionButtonText
        {
            get { throw new NotSupportedException(); }
            set { subscriptionButtonText.text = (string) value; }
        }

        private IEnumerable<SubscriptionPromotionFeatureViewModel> Features
        {
            get { throw new NotSupportedException(); }
            // Each assignment adds one view per feature under featuresContainer, in sequence
            // order.
            set { value.ForEach(CreateFeatureView); }
        }
        private void CreateFeatureView(SubscriptionPromotionFeatureViewModel viewModel)
        {
            GuiManager.ShowComponent<SubscriptionPromotionFeatureView>(featuresContainer, viewModel);
        }

        #endregion

        #region Commands

        private void ShowSubscriptionWindow()
        {
            // This window is closed first, and the subscription window is then shown with the same
            // dialog arguments used when it is reopened from the hero screen.
            Close();
            GuiManager.ShowDialog<SubscriptionWindowView>(true, false);
        }

        #endregion
    }
}
