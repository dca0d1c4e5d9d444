/*
 * Unity view for the purchase-button area of the subscription window. It builds its buttons from
 * the view model's PurchaseProcessors list and keeps a parallel purchaseButtons list whose order
 * follows the indexes reported on each add and remove. After every change it reorders the children
 * under buttonsParent to match that list. Info text, the visibility of the two navigation buttons
 * and the top-tier caption flow one way from the view model into UI components through write-only
 * properties. The top-tier button opens or reuses the subscription window dialog and selects the
 * top tier there, while the settings button hands off to the view model.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Elravan.Locale;
using Elravan.Gui;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Services.ModelServices;


namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionButtons")]
    public class SubscriptionButtonsView : GuiView<SubscriptionButtonsViewModel>
    {
        [SerializeField]
        private Transform buttonsParent;
        [SerializeField]
        private Button gotoTopTierButton;
        [SerializeField]
        private Button gotoSubscriptionSettingsButton;
        [SerializeField]
        private Text gotoTopTierButtonText;
        [SerializeField]
        private Text infoText;
        [SerializeField]
        private GameObject infoTextObject;
        /// <summary>
        /// Mirrors PurchaseProcessors index for index; the add and remove handlers depend on this
        /// to find the button at a given list position.
        /// </summary>
        private List<SubscriptionPurchaseButtonView> purchaseButtons = 
            new List<SubscriptionPurchaseButtonView>();

        #region Life-cycle

        public override void OnCreate()
        {
            base.OnCreate();
            // Both handlers read the current ViewModel at click time, so they follow whichever
            // view model is bound.
            gotoTopTierButton.onClick.AddListener(GotoTopTier);
            gotoSubscriptionSettingsButton.onClick.AddListener(GotoSubscriptionSettings);
        }
        
        #endregion

        #region GuiView<VM>


        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            // The add and remove callbacks receive the list index of the changed processor, and
            // the sort callback receives a function that gives each processor's position.
            BindList<SubscriptionPurchaseProcessor>(vm => vm.PurchaseProcessors, AddSubscriptionButton, RemoveSubscriptionButton, SortSubscriptionsButtons);
            
            Bind<LocalizedString>(() => InfoText, vm => vm.InfoText);
            Bind<bool>(() => CanShowGotoTopTierButton, vm => vm.CanShowGotoTopTierButton);
            Bind<bool>(() => CanShowGotoSubscriptionSettingsButton, vm => vm.CanShowGotoSubscriptionSettingsButton);
            Bind<LocalizedString>(() => TopTierButtonText, vm => vm.GotoTopTierButtonText);
        }

        #endregion

        #region Bindings

        /// <summary>
        /// Setting null or empty text deactivates the whole info text object, not just the label.
        /// </summary>
        private LocalizedString InfoText
        {
            get { throw new NotSupportedException(); }
            set
            {
                infoText.text = value;
                infoTextObject.SetActive(LocalizedString.IsNullOrEmpty(value) == false);
            }
        }

        private bool CanShowGotoTopTierButton
        {
            get { throw new NotSupportedException(); }
            set
            {
                gotoTopTierButton.gameObject.SetActive(value);
            }
        }

        private bool CanShowGotoSubscriptionSettingsButton
        {
            get { throw new NotSupportedException(); }
            set
            {
                gotoSubscriptionSettingsButton.gameObject.SetActive(value);
            }
        }

        private LocalizedString TopTierButtonText
        {
            get { throw new NotFiniteNumberException(); }
            set
            {
                gotoTopTierButtonText.text = value;
            }
        }


        /// <summary>
        /// Creates the button through the GUI manager under buttonsParent with the processor as its
        /// view model. It inserts the button at the same index the processor has in the view-model
        /// list and then resyncs the sibling order.
        /// </summary>
        private void AddSubscriptionButton(int index, SubscriptionPurchaseProcessor purchaseProcessor)
        {
            SubscriptionPurchaseButtonView button = GuiManager.ShowComponent<SubscriptionPurchaseButtonView>(
                buttonsParent, purchaseProcessor);
            purchaseButtons.Insert(index, button);
            this.SetSiblingIndexes(purchaseButtons);
        }

        /// <summary>
        /// The button is taken out of the list and closed, and the remaining siblings are
        /// renumbered so the order still matches the view-model list.
        /// </summary>
        private void RemoveSubscriptionButton(int index, SubscriptionPurchaseProcessor purchaseProcessor)
        {
            SubscriptionPurchaseButtonView button = purchaseButtons[index];
            purchaseButtons.RemoveAt(index);
            button.Close();
            this.SetSiblingIndexes(purchaseButtons);
        }

        /// <summary>
        /// Orders buttons by the position that indexFunc gives their view models; for example,
        /// positions 2 and 0 give a difference of 2, so the first button sorts after the second.
        /// </summary>
        private void SortSubscriptionsButtons(Func<SubscriptionPurchaseProcessor, int> indexFunc)
        {
            purchaseButtons.Sort((x, y) => indexFunc(x.ViewModel) - indexFunc(y.ViewModel));
            this.SetSiblingIndexes(purchaseButtons);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the existing subscription window dialog or creates one in front, then selects the
        /// top tier on that window's view model rather than this one.
        /// </summary>
        private void GotoTopTier()
        {
            SubscriptionWindowView dialog = GuiManager.TryGetOrCreate<SubscriptionWindowView>(DisplayMode.DialogAddFront);
            dialog.ViewModel.SelectTier(ViewModel.TopTier);
        }

        private void GotoSubscriptionSettings()
        {
            ViewModel.GotoSubscriptionSettings();
        }

        #endregion
    }
}
