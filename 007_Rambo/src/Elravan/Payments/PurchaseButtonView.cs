/*
 * Runs a Unity purchase button that is bound to a PurchaseProcessor view model. The button shows
 * the price and passes clicks to the processor's Purchase. It reacts to status changes with a
 * blocking overlay, a UI lock, alerts and the PurchaseCompleted callback. Both properties here are
 * driven by bindings, so when the view model's Status or Price changes, the matching setter runs.
 * Started shows the overlay and locks the UI. Failed and Completed hide the overlay, report the
 * result and unlock. Dispose also hides and unlocks, so a view torn down mid-purchase does not
 * leave the screen locked.
 */
namespace Elravan.Payments
{
    using Locale;
    using global::Rambo.Common;
    using global::Rambo.Services.ViewServices;
    using UnityEngine;
    using UnityEngine.UI;
    using System;

    internal class PurchaseButtonView : GuiView<PurchaseProcessor>
    {
        /// <summary>
        /// Starts as a no-op delegate so FinishPurchase can invoke it without a null check.
        /// </summary>
        public Action<bool> PurchaseCompleted = (a) => { return; };

        [SerializeField]
        Text _priceText;
        [SerializeField]
        Button _purchaseButton;
        [SerializeField]
        GameObject _priceThrobber;

        private const string FailedLocaleKey = "purchasing_item_error";
        private const string SuccessLocaleKey = "purchasing_item_success";
        private const string ProcessLocaleKey = "blocking_overlay_purchase";
        
        public string Price
        {
            // A null or empty price, which the processor returns until prices are loaded, shows
            // the throbber in place of a label.
            set { _priceText.text = value ?? string.Empty; _priceThrobber.SetActive( string.IsNullOrEmpty( value ) ); }
            get { return _priceText.text; }
        }

        public PurchaseProcessor.PurchaseStatus PurchaseStatus
        {
            set { ApplyPurchaseStatus(value); }
            get { return ViewModel.Status; }
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            // The processor's Status flows into the PurchaseStatus setter, which is what runs
            // ApplyPurchaseStatus.
            Bind(() => PurchaseStatus, vm => vm.Status);
            Bind(() => Price, vm => vm.Price);
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _purchaseButton.onClick.AddListener(Purchase);
        }

        private void Purchase()
        {
            ViewModel.Purchase();
        }

        private void ApplyPurchaseStatus(PurchaseProcessor.PurchaseStatus status)
        {
            // NotStarted has no case, so that status changes nothing on screen.
            switch (status)
            {
                case PurchaseProcessor.PurchaseStatus.Started:
                    StartPurchase();
                    break;
                case PurchaseProcessor.PurchaseStatus.Failed:
                    FinishPurchase(false);
                    GuiManager.ShowAlert(FailedLocaleKey.Localize());
                    break;
                case PurchaseProcessor.PurchaseStatus.Completed:
                    FinishPurchase(true);
                    GuiManager.ShowWarning(SuccessLocaleKey.Localize(), -1f);
                    break;
            }
        }

        private void FinishPurchase(bool success)
        {
            BlockingOverlay.Hide(GuiManager, force: false);
            // Subscribers are told the result after the overlay is hidden but before the UI lock
            // is released.
            PurchaseCompleted(success);
            UiLockController.Lock(this, false);
        }

        private void StartPurchase()
        {
            BlockingOverlay.Show(Use<IGuiManager>(), ProcessLocaleKey.Localize());
            UiLockController.Lock(this, true);
        }

        protected override void OnDispose()
        {
            BlockingOverlay.Hide(GuiManager, force: false);
            UiLockController.Lock(this, false);
            base.OnDispose();
        }
    }
}
