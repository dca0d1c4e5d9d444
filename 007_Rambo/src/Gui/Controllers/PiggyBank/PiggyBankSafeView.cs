/*
 * Builds the safe panel. Each item view model bound through Items becomes a PiggyBankSafeItemView
 * under the elements container, set up with this view's fill duration and highlight switches. On
 * Start it plays the optional show animation and waits for it to stop. It then shows the locks if
 * a locks container is assigned, and finally applies the held-back bonuses so the bars rise to
 * their full values. IsAvailable toggles the whole object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

namespace Rambo.Gui.Controllers.PiggyBank
{
    [Resource("Gui/PiggyBank/PiggyBankSafeView")]
    public class PiggyBankSafeView : GuiView<PiggyBankSafeViewModel>
    {
        [SerializeField] private Transform _elementsContainer;
        [SerializeField] private Transform _locksContainer;
        [SerializeField] private Animation _showAnimation;

        [FormerlySerializedAs("_highlightingEnabled")]
        [SerializeField] private bool _cappedHighlightEnabled;
        [SerializeField] private bool _untakenHighlightEnabled;

        [SerializeField] private float _progressFillDuration = 1f;

        private bool CanShowLocks => _locksContainer != null;

        private bool IsAvailable
        {
            get => default(bool);
            set => gameObject.SetActive(value);
        }

        private System.Collections.Generic.IEnumerable<PiggyBankSafeItemViewModel> Items
        {
            get => default(System.Collections.Generic.IEnumerable<PiggyBankSafeItemViewModel>);
            set
            {
                foreach (var viewModel in value)
                {
                    var item = GuiManager.ShowComponent<PiggyBankSafeItemView>(_elementsContainer, viewModel);
                    // Each item gets the same fill duration and highlight switches from this
                    // view's inspector fields.
                    item.SetFillDuration(_progressFillDuration);
                    item.EnableCappedHighlight(_cappedHighlightEnabled);
                    item.EnableUntakenHighlight(_untakenHighlightEnabled);
                }
            }
        }

        private IEnumerator Showing()
        {
            if (_showAnimation != null)
            {
                _showAnimation.Play();
                yield return new WaitWhile(() => _showAnimation.isPlaying);
            }

            TryShowLocks();
            // Bonuses are applied last, after the animation and the locks, so the withheld amounts
            // arrive while the panel is already visible.
            ViewModel.ApplyBonuses();
        }

        private void TryShowLocks()
        {
            if (!CanShowLocks) return;

            var lockViewModel = ViewModel.CreateLocksViewModel();
            GuiManager.ShowComponent<PiggyBankLocksView>(_locksContainer, lockViewModel);
            // Updating right after showing moves the locks from their initial flags to the updated
            // ones, and the locks view animates that change.
            lockViewModel.UpdateOpenedStates();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(() => IsAvailable, vm => vm.IsAvailable);
            Bind(() => Items, vm => vm.Items);
        }

        protected override void Start()
        {
            base.Start();

            StartCoroutine(Showing());
        }
    }
}
