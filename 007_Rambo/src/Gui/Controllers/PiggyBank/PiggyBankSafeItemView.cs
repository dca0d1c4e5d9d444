/*
 * Displays one resource's progress bar inside the safe and flashes its fill image once filling
 * finishes. The bound CurrentValue pushes values to the bar, and the bar's listener callbacks
 * refresh the max indicator on progress and try a highlight on completion. A highlight runs only
 * when the view model isn't disposed and is highlightable, and when the capped or untaken check
 * passes with its switch enabled. OnCreate sets capacity, icon and this listener, so the bar
 * reports here only after it runs.
 */
using System.Collections;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.PiggyBank
{
    [Resource("Gui/PiggyBank/PiggyBankSafeItemView")]
    public class PiggyBankSafeItemView : GuiView<PiggyBankSafeItemViewModel>, ResourceProgresBar.IListener
    {
        private bool _cappedHighlightEnabled;
        private bool _untakenHighlightEnabled;

        [SerializeField] private ResourceProgresBar _progressBar;
        [SerializeField] private Image _progressImage;
        [SerializeField] private GameObject _maxIndicator;
        [SerializeField] private SpritesMap _rewardSprites;

        [Header("Highlight settings")]
        [SerializeField] private float _highlightDuration = 2f;
        [SerializeField] private float _highlightSpeed = 2f;
        [SerializeField] private Color _highlightColor = Color.red;

        private IEnumerator _progressHighlighting;

        void ResourceProgresBar.IListener.ProgressChanged(float progress)
        {
            UpdateMaxIndicator();
        }

        void ResourceProgresBar.IListener.Completed()
        {
            TryStartHighlight();
        }

        private int CurrentValue
        {
            get => default(int);
            set
            {
                _progressBar.SetValue(value, false);
                // When the bar isn't animating after the set, the highlight is tried here rather
                // than waiting for Completed.
                if (_progressBar.InProgress == false)
                    TryStartHighlight();
            }
        }

        private IEnumerator ProgressHighlighting()
        {
            float startTime = Time.unscaledTime;
            while (true)
            {
                yield return null;
                // Progress runs from 0 to 1 over _highlightDuration seconds of unscaled time, so
                // Time.timeScale doesn't slow the flash.
                var progress = Mathf.Min(Time.unscaledTime - startTime, _highlightDuration) / _highlightDuration;
                // The sine argument reaches PI*duration*speed at the end, giving duration*speed
                // half-waves; with the defaults 2 and 2 that makes 4 pulses to the highlight
                // colour, ending on white.
                var lerpValue = Mathf.Abs(Mathf.Sin(progress * Mathf.PI * _highlightDuration * _highlightSpeed));

                _progressImage.color = Color.Lerp(Color.white, _highlightColor, lerpValue);
                // Checked after the colour is applied so the final frame uses progress 1.
                if (progress >= 1f)
                    break;
            }
        }

        private void TryStartHighlight()
        {
            if (ViewModel.IsDisposed) return;
            // Both checks can pass; a capped, non-empty item calls HighlightProgress twice, and
            // the second call restarts the flash.
            if (ViewModel.IsCapped)
                TryStartCappedHighlight();
            if (!ViewModel.IsEmpty)
                TryStartUntakenHighlight();
        }

        private void TryStartCappedHighlight()
        {
            if (_cappedHighlightEnabled == false) return;
            HighlightProgress();
        }

        private void HighlightProgress()
        {
            if (!ViewModel.IsHighlightable) return;
            // Stopping the previous enumerator keeps at most one flash running per item.
            if (_progressHighlighting != null)
                StopCoroutine(_progressHighlighting);
            _progressHighlighting = ProgressHighlighting();
            StartCoroutine(_progressHighlighting);
        }

        private void TryStartUntakenHighlight()
        {
            if (_untakenHighlightEnabled == false) return;
            HighlightProgress();
        }

        private void UpdateMaxIndicator()
        {
            _maxIndicator.SetActive(_progressBar.CurrentProgres >= 1);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => CurrentValue, vm => vm.CurrentValue);
        }

        protected override void Start()
        {
            base.Start();
            // Seeds the bar once at start, passing true where later binding updates pass false.
            _progressBar.SetValue(ViewModel.CurrentValue, true);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Detaching the listener stops bar callbacks from reaching this view after disposal.
            _progressBar.SetListener(null);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _progressBar.SetCapacity(ViewModel.Capacity);
            _progressBar.SetIcon(_rewardSprites.GetSprite(ViewModel.ResourceType));
            _progressBar.SetListener(this);
        }

        public void SetFillDuration(float duration)
        {
            _progressBar.SetFillDuration(duration);
        }

        public void EnableCappedHighlight(bool value)
        {
            _cappedHighlightEnabled = value;
        }

        public void EnableUntakenHighlight(bool value)
        {
            _untakenHighlightEnabled = value;
        }
    }
}
