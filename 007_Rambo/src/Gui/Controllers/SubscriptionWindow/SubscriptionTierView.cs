/*
 * Renders the body of one subscription tier. Bindings push the header, info text, banner, feature
 * list, highlighted rewards and a buttons sub-view from SubscriptionTierViewModel. Each bound
 * property is write-only, and setting it rebuilds the matching child views. The rewards run in an
 * auto-scrolling animated list that must be disposed with the view. On creation the view hooks up
 * the terms and privacy buttons and sends a statistics event for opening the window.
 */
using System;
using System.Collections.Generic;
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Common.Memento;
using Rambo.Configuration;
using Rambo.Scrollers;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using Rambo.Statistic;
using Rambo.Statistic.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.SubscriptionWindow
{
    [Resource("Gui/Subscription/SubscriptionTier")]
    class SubscriptionTierView : GuiView<SubscriptionTierViewModel>
    {
        private const string WindowName = "SubscriptionWindow";
        
        /// <summary>
        /// The container, the animator and the item views together make up the animated rewards
        /// scroller built in CreateHighlightedRewards.
        /// </summary>
        [SerializeField] private MonoBehaviourItemsContainer _scrollerItemsContainer;
        [SerializeField] private Animator _scrollerAnimator;
        [SerializeField] private SubscriptionHighlightedRewardView[] _scrollerItems;
        /// <summary>
        /// This delay is passed to AutoScroller as the interval between automatic scroll steps.
        /// </summary>
        [SerializeField] private float _autoScrollerDelay;
        /// <summary>
        /// Feature views are spread over these rows in turn. The array needs at least one row,
        /// since it is also used as a modulus.
        /// </summary>
        [SerializeField] private Transform[] _featuresRows;
        [SerializeField] private Transform _buttonsParent;
        [SerializeField] private Text _headerText;
        [SerializeField] private Text _infoText;
        [SerializeField] private Button _termsButton;
        [SerializeField] private Button _privacyButton;
        [SerializeField] private Image _bannerImage;
        
        /// <summary>
        /// This field holds the outermost scroller, so disposing it in OnDispose or on a rebind
        /// releases the auto-scroll wrapper.
        /// </summary>
        private IScroller _highlightedRewardsScroller;
        private SubscriptionButtonsView _buttonsView;

        private List<SubscriptionFeatureView> _currentFeaturesViews = new List<SubscriptionFeatureView>();
        
        private IEnumerable<SubscriptionFeatureViewModel> FeaturesViewModels
        {
            get { throw new NotSupportedException(); }
            set => CreateFeaturesViews(value);
        }

        private LocalizedString HeaderText
        {
            get { throw new NotSupportedException(); }
            set => _headerText.text = value;
        }
        
        private LocalizedString InfoText
        {
            get { throw new NotSupportedException(); }
            set => _infoText.text = value;
        }
        
        private string BannerSprite
        {
            get { throw new NotSupportedException(); }
            set
            {
                // A null or empty name hides the image and skips the sprite load.
                _bannerImage.enabled = !string.IsNullOrEmpty(value);
                if (!_bannerImage.enabled)
                    return;
                _bannerImage.SetLoadableSprite(value);
            }
        }
        
        private HighlightedReward[] HighlightedRewards
        {
            get { throw new NotSupportedException(); }
            set => CreateHighlightedRewards(value);
        }

        private SubscriptionButtonsViewModel ButtonsViewModel
        {
            get { throw new NotSupportedException(); }
            set => CreateButtonsView(value);
        }

        public override void OnCreate()
        {
            base.OnCreate();

            _termsButton.onClick.AddListener(ViewModel.OpenTerms);
            _privacyButton.onClick.AddListener(ViewModel.OpenPrivacy);

            // The event is sent once per created view, with the window name as its reason type.
            SendOpenWindowEvent();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => HeaderText, vm => vm.HeaderText);
            Bind(() => FeaturesViewModels, vm => vm.FeaturesViewModels);
            Bind(() => InfoText, vm => vm.InfoText);
            Bind(() => BannerSprite, vm => vm.BannerSprite);
            Bind(() => HighlightedRewards, vm => vm.HightlightedRewards);
            Bind(() => ButtonsViewModel, vm => vm.ButtonsViewModel);
        }
        
        protected override void OnDispose()
        {
            _highlightedRewardsScroller?.Dispose();
            base.OnDispose();
        }

        private void CreateFeaturesViews(IEnumerable<SubscriptionFeatureViewModel> features)
        {
            // Existing feature views are closed before new ones are built, so each binding update
            // replaces the whole list.
            for (int i = _currentFeaturesViews.Count - 1; i >= 0; i--)
            {
                _currentFeaturesViews[i].Close();
            }
            _currentFeaturesViews.Clear();

            if (features == null)
                return;
            
            int featureIndex = 0;
            // Features go round-robin across the rows. With 2 rows and 5 features the row indexes
            // are 0, 1, 0, 1, 0, so the first row gets three and the second gets two.
            foreach(SubscriptionFeatureViewModel featureViewModel in features)
            {
                _currentFeaturesViews.Add(
                    GuiManager.ShowComponent<SubscriptionFeatureView>(_featuresRows[featureIndex],
                        featureViewModel));
                featureIndex++;
                featureIndex %= _featuresRows.Length;
            }

            // A row left without any child is hidden, so unused rows take up no space.
            foreach (Transform row in _featuresRows)
            {
                row.gameObject.SetActive(row.childCount > 0);
            }
        }

        private void CreateHighlightedRewards(HighlightedReward[] rewards)
        {
            // Any earlier scroller is disposed first, so a new binding never leaves two
            // auto-scrollers ticking.
            _highlightedRewardsScroller?.Dispose();

            if (rewards == null)
                return;

            // The list scroller starts at index 0 and cycles the given rewards through the fixed
            // set of item views.
            _highlightedRewardsScroller =
                new ListAnimatorScroller<HighlightedReward, SubscriptionHighlightedRewardView>(
                    rewards, _scrollerAnimator, _scrollerItems, 0);
            // The auto-scroller wraps the list scroller and runs on the global ticking service.
            // Scrolling starts at once, and the container is then given the wrapper, not the inner
            // scroller.
            var autoScroller =
                new AutoScroller(_highlightedRewardsScroller, _autoScrollerDelay, Use<ITickingService>().Global);
            autoScroller.StartAutoScroll();
            _highlightedRewardsScroller = autoScroller;
            _scrollerItemsContainer.SetScroller(_highlightedRewardsScroller);
        }

        private void SendOpenWindowEvent()
        {
            OpenWindowEvent evt;
            if (StatisticSystem.TryCreateEvent(out evt))
            {
                evt.ReasonType = WindowName;
                StatisticSystem.SendEvent(evt);
            }
        }

        private void CreateButtonsView(SubscriptionButtonsViewModel buttonsViewModel)
        {
            // Only one buttons view is kept. The previous one is closed before a new one is shown
            // for the new view model.
            if (_buttonsView != null)
                _buttonsView.Close();
            
            _buttonsView = GuiManager.ShowComponent<SubscriptionButtonsView>(_buttonsParent, buttonsViewModel);
        }
    }
}
