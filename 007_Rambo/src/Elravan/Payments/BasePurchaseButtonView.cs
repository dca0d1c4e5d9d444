/*
 * Base Unity view for a purchase button bound to a view model that also processes purchases.
 * Bindings push the view model's Status, Price and ButtonText into the view. A click passes the
 * view model's Purchase action through ConfirmPurchase, which subclasses may override to ask for
 * consent first. Each Status change drives the overlay and the UI lock: Started shows a blocking
 * overlay and locks the UI. Failed and Completed hide the overlay, report through
 * PurchaseCompleted, unlock, and show a localized alert or warning.
 */
using System;
using Rambo.Common;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;

namespace Elravan.Payments
{
	abstract partial class BasePurchaseButtonView<T> : GuiView<T> where T : ViewModelBase, IPurchaseProcessor
    {
		const string FailedLocaleKey = "purchasing_item_error";
		const string SuccessLocaleKey = "purchasing_item_success";
		const string ProcessLocaleKey = "blocking_overlay_purchase";

		#region Inspector fields
        [SerializeField]
        Text _buttonText;
        [SerializeField]
        Text _priceText;
        [SerializeField]
        Button _purchaseButton;
        [SerializeField]
        GameObject _priceThrobber;
        #endregion

		PurchaseStatus _purchaseStatus;

		/// <summary>
		/// Starts as an empty delegate so FinishPurchase can invoke it without a null check.
		/// </summary>
		public Action<bool> PurchaseCompleted = delegate {
		};

		#region Complex properties

		public string ButtonText {
			get { return _buttonText.text; }
			set {
				_buttonText.text = value;
			}
		}

		public string Price {
			get { return _priceText.text; }
			set {
				_priceText.text = value ?? string.Empty;
				// A null or empty price shows the throbber; any non-empty text hides it.
				_priceThrobber.SetActive (string.IsNullOrEmpty (value));
			}
		}

		public PurchaseStatus PurchaseStatus {
			get { return _purchaseStatus; }
			set {
				_purchaseStatus = value;
				ApplyPurchaseStatus (value);
			}
		}
		#endregion

		protected override void PrepareBindings ()
		{
			base.PrepareBindings ();

			Bind (
				() => PurchaseStatus,
				vm => vm.Status
            );

            Bind(
                () => Price,
                vm => vm.Price
            );

            Bind(
                () => ButtonText,
                vm => vm.ButtonText
            );
        }

		protected void SetTextColor(UnityEngine.Color color)
		{
			_buttonText.color = color;
			_priceText.color = color;
		}

		#region BindableView implementation

		public override void OnCreate()
        {
			base.OnCreate ();

			_purchaseButton.onClick.AddListener (Purchase);
		}

		#endregion

		/// <summary>
		/// The view model's purchase starts once ConfirmPurchase gives consent.
		/// </summary>
		protected virtual void Purchase ()
		{
			ConfirmPurchase (ViewModel.Purchase);
		}

		/// <summary>
		/// The base version consents at once; overrides can call success later or not at all.
		/// </summary>
		protected virtual void ConfirmPurchase (Action success)
		{
			success ();
		}

		void ApplyPurchaseStatus (PurchaseStatus status)
		{
			// Any other status value leaves the overlay and lock untouched.
			switch (status) {
			case Payments.PurchaseStatus.Started:
                    StartPurchase();
				break;
			case Payments.PurchaseStatus.Failed:
				FinishPurchase (false);
					GuiManager.ShowAlert(FailedLocaleKey.Localize());
				break;
			case Payments.PurchaseStatus.Completed:
				FinishPurchase (true);
					GuiManager.ShowWarning(SuccessLocaleKey.Localize(), -1);
				break;
			}
		}

		void FinishPurchase (bool success)
		{
			BlockingOverlay.Hide (GuiManager, false);
			PurchaseCompleted(success);
			UiLockController.Lock (this, false);
		}

		void StartPurchase ()
		{
			BlockingOverlay.Show (this.Use<IGuiManager> (), ProcessLocaleKey.Localize());
			UiLockController.Lock (this);
		}

		protected override void OnDispose ()
		{
			// Disposal undoes the overlay and the lock in case the view goes away mid-purchase.
			BlockingOverlay.Hide (GuiManager, false);
			UiLockController.Lock (this, false);

			base.OnDispose ();
		}
    }
}
