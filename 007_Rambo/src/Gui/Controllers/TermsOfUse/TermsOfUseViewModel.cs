/*
 * Holds the terms dialog state: localized texts, agreement flags kept as a bit set, and the
 * accepted and current terms versions. Setting either version recomputes the flags once both are
 * known. An empty accepted version clears all flags. Otherwise cookies are granted, and terms and
 * privacy are granted only where their ids match the current ones. Proceeding needs all three
 * flags, and Accept raises Accepted only in that case.
 */
using System;
using Elravan.Common;
using Rambo.Extension;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo.Gui.Controllers.TermsOfUse
{
	public class TermsOfUseViewModel : ViewModelBase
	{
		private const string TitleLocaleKey = "terms_of_use_title";
        private const string ToUlocaleKey = "ToU_1";
		private const string AcceptToggleLocaleKey = "ToU_2";
        private const string AcceptLocaleKey = "accept";
        private const string UpdatedLocaleKey = "updated";

		/// <summary>
		/// PlayerPrefs keys of earlier acceptance records; either one being nonzero marks the
		/// dialog as an update.
		/// </summary>
		private const string OldTextAcceptedKey1 = "AcceptedTermsOfUse";
        private const string OldTextAcceptedKey2 = "IsTermsOfUseAccepted";

		private readonly TermsOfUseLocales _locales;
        private Agreement _agreement;
        private bool _wasAcceptedPreviously;
        private bool _termsUpdated;
        private bool _privacyUpdated;

        private TermsVersion _accptedVersion;
        private TermsVersion _currentVersion;

        public TermsOfUseViewModel(IViewModelFactory factory) : base(factory)
        {
			_locales = new TermsOfUseLocales();
        }

        /// <summary>
        /// True when an earlier acceptance exists, either in the old pref keys or as a non-empty
        /// accepted version; the view uses it to show the "updated" marker.
        /// </summary>
        public bool IsUpdated => PlayerPrefs.GetInt(OldTextAcceptedKey1) != 0 || PlayerPrefs.GetInt(OldTextAcceptedKey2) != 0 || !AcceptedVersion.IsEmpty;
        public string TitleText => _locales.Get(TitleLocaleKey).ToUpper();
        public string TermsText => _locales.Get(ToUlocaleKey);
        public string AcceptText => _locales.Get(AcceptLocaleKey);
        public string UpdatedText => _locales.Get(UpdatedLocaleKey);
        public string AcceptToogleText => _locales.Get(AcceptToggleLocaleKey);

        /// <summary>
        /// HasFlag(All) needs every bit: Cookies|Terms (3) fails, while 7 passes.
        /// </summary>
        public bool CanProceed => _agreement.HasFlag(Agreement.All);

        public TermsVersion AcceptedVersion
        {
            get { return _accptedVersion; }
            set
            {
                _accptedVersion = value; 
                UpdateFlagsByVersions();
            }
        }

        public TermsVersion CurrentVersion
        {
            get { return _currentVersion; }
            set
            {
                _currentVersion = value; 
                UpdateFlagsByVersions();
            }
        }

        /// <summary>
        /// Sets or clears only the given bits, then notifies the view so the proceed button relocks
        /// or unlocks.
        /// </summary>
        public void ChangeFlag(Agreement agreement, bool isChecked)
        {
            if (isChecked)
            {
                _agreement |= agreement;
            }
            else
            {
                _agreement &= ~agreement;
            }
            PropertyChanged(() => CanProceed);
        }
        
        public void OpenPrivacy()
        {
            OpenUrl(Config.Instance.PrivacyUrl);
        }

        public void OpenCookies()
        {
            OpenUrl(Config.Instance.CookiesUrl);
        }

        public void OpenTerms()
        {
            OpenUrl(Config.Instance.TermsUrl);
        }

        /// <summary>
        /// The empty default delegate lets Accepted be invoked without a null check.
        /// </summary>
        public event Action Accepted = delegate { };

        public void Accept()
        {
            if (!CanProceed)
            {
                return;
            }

            Accepted();
        }

        private void OpenUrl(string url)
        {
            Application.OpenURL(url);
        }

        private void UpdateFlagsByVersions()
        {
            // Flags are recomputed only after both versions are set, so the two setters may run in
            // either order.
            if (AcceptedVersion == null || CurrentVersion == null)
            {
                return;
            }

            // Flags are reset first so that earlier bits never survive a version change.
            _agreement = Agreement.None;
            if (AcceptedVersion.IsEmpty)
            {
                return;
            }

            _agreement |= Agreement.Cookies;
            // Accepted (terms 3, privacy 2) against current (4, 2) gives Cookies|Privacy = 5, so
            // the user must tick the toggle again.
            if (AcceptedVersion.PrivacyId == CurrentVersion.PrivacyId)
            {
                _agreement |= Agreement.Privacy;
            }

            if (AcceptedVersion.TermsId == CurrentVersion.TermsId)
            {
                _agreement |= Agreement.Terms;
            }
        }
        
        /// <summary>
        /// Each value is a distinct power of two, so All equals 7.
        /// </summary>
        [Flags]
        public enum Agreement
        {
            None = 0,
            Cookies = 1,
            Terms = 2,
            Privacy = 4,
            All = Cookies | Terms | Privacy
        }
    }
}
