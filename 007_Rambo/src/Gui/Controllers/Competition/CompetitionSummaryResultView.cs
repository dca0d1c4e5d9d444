/*
 * Shows the competition result as a place label and a reward button. The place container hides
 * when the text is empty, and the button is visible only while rewards are available. Clicking the
 * button asks the view model to collect the rewards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Competition
{
    [Resource("Gui/Competition/SummaryResult")]
    public class CompetitionSummaryResultView : GuiView<CompetitionSummaryResultViewModel>
    {
        [SerializeField]
        private GameObject _place;

        [SerializeField]
        private Text _placeText;

        [SerializeField]
        private Button _rewardButton;

        private string PlaceText
        {
            get => null;
            set
            {
                // An empty text, which is what a qualified player gets before results are
                // calculated, hides the whole place object rather than leaving a blank label.
                _place.SetActive(!string.IsNullOrEmpty(value));
                _placeText.text = value;
            }
        }

        private bool IsRewardAvailable { get => false; set => _rewardButton.gameObject.SetActive(value); }

        private void OnRewardButtonClicked()
        {
            ViewModel.CollectRewards();
        }

        protected override void Start()
        {
            base.Start();

            // The listener is added in Start, so clicks reach CollectRewards only after the view
            // has started.
            _rewardButton.onClick.AddListener(OnRewardButtonClicked);
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => PlaceText, vm => vm.PlaceText);
            Bind(() => IsRewardAvailable, vm => vm.IsRewardAvailable);
        }
    }
}
