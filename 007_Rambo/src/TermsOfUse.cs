/*
 * Holds back acceptance until the player agrees to the current terms and privacy versions. Awake
 * creates a ConfigLoader and requests the current versions, then compares them with the pair
 * stored in PlayerPrefs. A match sets IsAccepted at once; otherwise a terms view is shown on the
 * static canvas, and accepting stores the version. On a load error the view uses the stored
 * version, or a failed-loading marker when none is stored. A later successful load over a stored
 * failed-loading marker is accepted without asking.
 */
using System;
using UnityEngine;
using TermsVersion = Rambo.Gui.Controllers.TermsOfUse.TermsVersion;

namespace Rambo {
    public class TermsOfUse : MonoBehaviour {
        public const string TermsOfUseAcceptedKey = "TermsAccepted";
        public const string PrivacyAcceptedKey = "PrivacyAccepted";

        /// <summary>
        /// Stored as two ints under separate keys. Missing keys read as 0 through
        /// PlayerPrefs.GetInt.
        /// </summary>
        private TermsVersion AcceptedVersion {
            get => new TermsVersion(PlayerPrefs.GetInt(TermsOfUseAcceptedKey), PlayerPrefs.GetInt(PrivacyAcceptedKey));
            set {
                PlayerPrefs.SetInt(TermsOfUseAcceptedKey, value.TermsId);
                PlayerPrefs.SetInt(PrivacyAcceptedKey, value.PrivacyId);
            }
        }

        public bool IsAccepted { get; private set; }
        /// <summary>
        /// Compares against the stored pair first, so an already accepted version never opens the
        /// view.
        /// </summary>
        private void Show(TermsVersion version) {
            var tos = AcceptedVersion;
            if (tos.Equals(version)) {
                OnAccepted(version);
                return;
            }
            
            var factory = new Gui.ViewFactory();
            var model = new Gui.Controllers.TermsOfUse.TermsOfUseViewModel(null) { AcceptedVersion = tos, CurrentVersion = version};
            var view = factory.CreateView<Gui.Controllers.TermsOfUse.TermsOfUseView>(model, null);
            
            var canvas = FindObjectOfType<Gui.Canvases.StaticCanvas>();
            // Position, scale and rotation are reset and offsets zeroed, so the view lines up with
            // the canvas instead of keeping its created transform.
            view.transform.SetParent(canvas.transform);
            var viewRectTransform = view.RectTransform();
            viewRectTransform.localPosition = Vector3.zero;
            viewRectTransform.localScale = Vector3.one;
            viewRectTransform.offsetMax = Vector2.zero;
            viewRectTransform.offsetMin = Vector2.zero;
            viewRectTransform.localRotation = Quaternion.identity;
            
            view.ViewModel.Accepted += () => OnAccepted(version);
        }

        private void OnAccepted(TermsVersion version) {
            var loadedVersion = version;
            AcceptedVersion = loadedVersion;
            IsAccepted = true;
        }

        private void OnLoadingError(string errorMessage) {
            Debug.LogError($"Terms of Use loading error: {errorMessage}");
            var accepted = AcceptedVersion;
            // With nothing stored, a failed-loading marker is shown and later stored if accepted.
            var loadedVersion = accepted.IsEmpty ? TermsVersion.FromFailedLoading() : accepted;
            Show(loadedVersion);
        }

        private void OnLoaded(TermsVersion loadedVersion) {
            var accepted = AcceptedVersion;
            // A stored failed-loading marker is replaced by the real version without asking again.
            if (accepted.IsFailedLoading) {
                AcceptedVersion = loadedVersion;
                IsAccepted = true;
                return;
            }
            if (accepted.Equals(loadedVersion)) {
                IsAccepted = true;
                return;
            }
            Show(loadedVersion);
        }

        private void Awake() {
            new ConfigLoader();
            var request = new Gui.Controllers.TermsOfUse.TermsIdRequest();
            request.TermsLoaded += OnLoaded;
            request.Error += this.OnLoadingError;
            request.Load();
        }
    }
}
