/*
 * Hosts the competition summary page: a carousel of top players with one overview panel pinned at
 * its top, a restriction message that replaces the main content, and a status bar. The bound
 * Overview value picks which panel is shown. ChangeOverview closes any previous panel, creates the
 * new one with a child view model taken from the summary view model, and pins it to the carousel.
 * The carousel is created in OnContainerSet, and the Overview and Opponents setters both use it.
 * Scroll-to-user messages for this competition scroll the carousel to the matching opponent.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Rambo.Gui.Controllers;
using Assets.Scripts.Rambo.Social;
using Rambo.Gui.Carousel;
using Rambo.Services.ModelServices.Events;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Competition
{
    [Resource("Gui/Competition/SummaryContent")]
    public class CompetitionSummaryView : GuiView<CompetitionSummaryViewModel>, ICarouselFactory<TopPlayerGameData>
    {
        [SerializeField]
        private CarouselScroller _scroller;

        [SerializeField]
        private Text _restrictionText;

        [SerializeField]
        private Transform _mainContentContainer;

        [SerializeField]
        private GameObject _statusBar;

        private Carousel<TopPlayerGameData> _carousel;
        private IGuiView _overview;

        /// <summary>
        /// The carousel calls this to create each item frame under the given parent RectTransform.
        /// </summary>
        ICarouselItem<TopPlayerGameData> ICarouselFactory<TopPlayerGameData>.Create(RectTransform parent)
        {
            return Use<IGuiManager>().ShowComponent<TopPlayerFrame>(parent);
        }

        #region Properties

        private CompetitionSummaryViewModel.OverviewType Overview
        {
            get => CompetitionSummaryViewModel.OverviewType.None;
            // Each panel type is paired with its own view model type, which is created from the
            // summary view model. None and any other value close the current panel.
            set
            {
                switch (value)
                {
                    case CompetitionSummaryViewModel.OverviewType.Qualification:
                        ChangeOverview<CompetitionSummaryQualificationView, CompetitionSummaryQualificationViewModel>(
                            ViewModel.CreateCompetitionDependentVm<CompetitionSummaryQualificationViewModel>());
                        break;

                    case CompetitionSummaryViewModel.OverviewType.RewardCalculating:
                        ChangeOverview<CompetitionRewardCalculatingView, ViewModelBase>(
                            ViewModel.CreateChildViewModel<ViewModelBase>());
                        break;

                    case CompetitionSummaryViewModel.OverviewType.Result:
                        ChangeOverview<CompetitionSummaryResultView, CompetitionSummaryResultViewModel>(
                            ViewModel.CreateCompetitionDependentVm<CompetitionSummaryResultViewModel>());
                        break;

                    case CompetitionSummaryViewModel.OverviewType.Progress:
                        ChangeOverview<CompetitionSummaryProgressView, CompetitionSummaryProgressViewModel>(
                            ViewModel.CreateCompetitionDependentVm<CompetitionSummaryProgressViewModel>());
                        break;
                    default:
                        CloseOverview();
                        break;
                }
            }
        }

        private IList<TopPlayerGameData> Opponents
        {
            get => null;
            // The update is deferred to the next frame. The carousel is cleared first on every
            // call, so a null list, as given while the content is restricted, leaves it empty.
            set => this.WaitNextFrame(() =>
            {
                _carousel.ClearItems();

                if (value == null)
                    return;

                _carousel.Init(value);
                _carousel.ResetScroller();
            });
        }

        private string RestrictionText
        {
            get => null;
            set
            {
                _restrictionText.text = value;
                // The main content is shown only when there is no restriction text, so a non-empty
                // low-level message hides it.
                _mainContentContainer.gameObject.SetActive(string.IsNullOrEmpty(value));
            }
        }

        private bool StatusBarVisible { get => false; set => _statusBar.SetActive(value); }

        #endregion

        private void CloseOverview()
        {
            // When no panel is shown there is nothing to close. The pinned entry is cleared only
            // together with a panel.
            if (_overview == null)
                return;

            _carousel.ClearPinned();
            _overview.Close();
            _overview = null;
        }

        private void ChangeOverview<TView, TViewModel>(TViewModel viewModel) where TView : GuiView<TViewModel>
                                                                             where TViewModel : ViewModelBase
        {
            // If a panel of the same view type is already shown it is kept, so binding updates
            // that leave Overview on the same value do not recreate the panel.
            if (_overview != null && _overview.GetType() == typeof(TView))
                return;

            CloseOverview();

            // The panel is created without a parent and then handed to the carousel through
            // PinToTop. The cast requires every overview view to be a MonoBehaviour.
            _overview = Use<IGuiManager>().ShowComponent<TView>(null, viewModel);
            _carousel.PinToTop(((MonoBehaviour)_overview).gameObject);
        }

        #region Messages
        private void OnScrollToUser(CompetitionScrollToUser parameters)
        {
            if (ViewModel.CompetitionId != parameters.CompetitionId)
                return;

            // Opponents is null while the content is restricted. The lookup matches by user id and
            // stops quietly when no player matches.
            var opponent = ViewModel.Opponents?.FirstOrDefault(data => data.PlayerData.UserId == parameters.UserId);
            if (opponent == null)
                return;

            _carousel.ScrollTo(opponent);
        }
        #endregion

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Overview, vm => vm.Overview);
            Bind(() => Opponents, vm => vm.Opponents);
            Bind(() => RestrictionText, vm => vm.RestrictionText);
            Bind(() => StatusBarVisible, vm => vm.StatusBarVisible);
        }

        #region GUI Behaviour

        public override void OnContainerSet()
        {
            base.OnContainerSet();

            // The carousel needs the serialized scroller, and it uses this view as its item
            // factory.
            _carousel = new Carousel<TopPlayerGameData>(_scroller, this);
            Use<IEventDispatcher>().Subscribe<CompetitionScrollToUser>(this, OnScrollToUser);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            Use<IEventDispatcher>().Release(this);
        }
        #endregion
    }
}
