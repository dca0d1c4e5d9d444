/*
 * Tooltip for a competition reward that binds its text, availability and button caption to
 * RewardTooltipContentViewModel. When the reward is not available, a button is shown; it opens the
 * subscription window at the tier the view model finds nearest and closes the tooltip.
 */
using Elravan.Locale;
using Rambo.Gui.Controllers.SubscriptionWindow;
using Rambo.Gui.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    [Resource("Gui/Competition/RewardTooltip")]
    public class RewardTooltipContent : TooltipContentBase<RewardTooltipContentViewModel>
    {
        [SerializeField] private Text text;
        [SerializeField] private Button activateRewardButton;
        [SerializeField] private Text activateRewardButtonText;
        
        private LocalizedString Text
        {
            get { return text.text.AsLocalized(); }
            set { text.text = value; }
        }

        /// <summary>
        /// Inverted: an available reward hides the activate button, so the getter reads the
        /// button's active state back.
        /// </summary>
        private bool IsAvailable
        {
            get { return !activateRewardButton.gameObject.activeSelf; }
            set { activateRewardButton.gameObject.SetActive(!value); }
        }

        private LocalizedString ActivateRewardButtonText
        {
            get { return activateRewardButtonText.text.AsLocalized(); }
            set { activateRewardButtonText.text = value; }
        }

        private void ActivateReward()
        {
            var tierLevel = ViewModel.FindNearestSubscriptionTierLevel();
            var subscriptionWindow = GuiManager.ShowDialog<SubscriptionWindowView>();
            subscriptionWindow.ViewModel.SelectTier(tierLevel);
            Close();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Text, vm => vm.TooltipText);
            Bind(() => IsAvailable, vm => vm.IsAvailable);
            Bind(() => ActivateRewardButtonText, vm => vm.ActivateRewardButtonText);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            // The listener is added once, on creation.
            activateRewardButton.onClick.AddListener(ActivateReward);
        }
    }
}
