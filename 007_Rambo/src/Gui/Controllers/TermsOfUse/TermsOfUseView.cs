/*
 * Unity view for the terms dialog, loaded from the "Gui/TermsDialog" resource. The link buttons
 * forward to the view model's URL openers. The proceed button runs Accept and then closes the
 * dialog. The single accept toggle sets or clears all three agreement flags at once. The string
 * and bool properties are write-only sinks for bindings, which push view-model values into the UI
 * widgets.
 */
using System;
using Rambo.Locales;
using Rambo.Tutorial;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.TermsOfUse
{
	[ResourceAttribute("Gui/TermsDialog")]
    public class TermsOfUseView : GuiView<TermsOfUseViewModel>
    {
        [SerializeField] private Button _termsButton = null;
        [SerializeField] private Button _privacyButton = null;
        [SerializeField] private Button _cookiesButton = null;

	    [SerializeField] private Toggle _acceptToggle = null;
		[SerializeField] private SpecialButton _proceedButton = null;

        [SerializeField] private Text _titleText = null;
	    [SerializeField] private BidirectionalTextWithEvents _termsText = null;
	    [SerializeField] private Text _acceptToggleText = null;
	    [SerializeField] private Text _acceptText = null;
	    [SerializeField] private Text _updatedText = null;
        [SerializeField] private GameObject _updatedObject = null;

        /// <summary>
        /// False locks the proceed button and desaturates it, passing this view as the owner of
        /// both effects.
        /// </summary>
        private bool CanProceed
        {
            // Getters throw because bindings only write these properties.
            get { throw new NotSupportedException(); }
            set
            {
                _proceedButton.Lock(!value, this);
                GuiEffect.DesaturateEnable(!value, _proceedButton.gameObject, this);
            }
        }

        public bool IsUpdated
        {
            get { throw new NotSupportedException(); }
            set { _updatedObject.SetActive(value); }
        }

        public string TitleText
        {
            get { throw new NotSupportedException(); }
            set { _titleText.text = value; }
        }

        public string TermsText
        {
            get { throw new NotSupportedException(); }
            set { _termsText.text = value; }
        }

		public string AcceptToggleText
        {
            get { throw new NotSupportedException(); }
            set { _acceptToggleText.text = value; }
        }
        
        public string AcceptText
        {
            get { throw new NotSupportedException(); }
            set { _acceptText.text = value; }
        }

        public string UpdatedText
        {
            get { throw new NotSupportedException(); }
            set { _updatedText.text = value; }
        }

        private void Awake()
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _termsButton.onClick.AddListener(ViewModel.OpenTerms);
            _privacyButton.onClick.AddListener(ViewModel.OpenPrivacy);
            _cookiesButton.onClick.AddListener(ViewModel.OpenCookies);
            // Listeners run in registration order, so the view model handles Accept before Close
            // runs on the same click.
            _proceedButton.onClick.AddListener(ViewModel.Accept);
            _proceedButton.onClick.AddListener(Close);

            _acceptToggle.onValueChanged.AddListener(AcceptToggleChanged);
        }

        private void AcceptToggleChanged(bool value)
        {
            // The toggle maps to Agreement.All, so unchecking it also clears flags that were
            // granted from matching versions.
            ViewModel.ChangeFlag(TermsOfUseViewModel.Agreement.All, value);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => IsUpdated, vm => vm.IsUpdated);
            // CanProceed is pushed again whenever ChangeFlag raises PropertyChanged for it.
            Bind(() => CanProceed, vm => vm.CanProceed);
            Bind(() => TitleText, vm => vm.TitleText);
            Bind(() => TermsText, vm => vm.TermsText);
            Bind(() => AcceptText, vm => vm.AcceptText);
            Bind(() => UpdatedText, vm => vm.UpdatedText);
            Bind(() => AcceptToggleText, vm => vm.AcceptToogleText);
        }
    }
}
