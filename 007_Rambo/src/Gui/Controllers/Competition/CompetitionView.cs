/*
 * Frames a competition as a tabbed screen. It registers the text tab and the announce, mini-game,
 * summary and rewards bodies. It also binds the title, the description tooltip, the countdown
 * timer and the matchmaking indicator. The title is shown in upper case. Each new timer view model
 * closes the current timer view and, when it is not null, opens a new one in the timer container.
 */
using Rambo.Gui.MvvmTimer;
using Rambo.Gui.Tabs;
using Rambo.Services.ViewServices;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Competition
{
    [Resource("Gui/Competition/CompetitionView")]
    class CompetitionView : TabsManagerView<CompetitionViewModel>
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private Transform _timerContainer;
        
        [SerializeField]
        private GameObject _matchmakingState;

        [SerializeField]
        private ButtonInfoDialog _descriptionTooltip;

        private IView _timer;

        private Elravan.Locale.LocalizedString Title
        {
            get => default(Elravan.Locale.LocalizedString);
            // The localized title is shown in upper case.
            set => _title.text = value.ToUpper();
        }

        private Elravan.Locale.LocalizedString Description
        {
            get => default(Elravan.Locale.LocalizedString);
            set => _descriptionTooltip.SetContent(value);
        }

        private ITimerViewModel TimerViewModel
        {
            get => null;
            set => TryCreateTimer(value);
        }

        private void TryCreateTimer(ITimerViewModel timerViewModel)
        {
            // The old timer is always closed first, so a null view model simply removes the timer.
            if (_timer != null)
            {
                _timer.Close();
                _timer = null;
            }

            if (timerViewModel != null)
            {
                // The timer view is parented to the serialized container and kept, so the next
                // change can close it.
                _timer = GuiManager.ShowComponent<TimerView>(_timerContainer, timerViewModel);
            }
        }

        private bool IsMatchmaking
        {
            get => false;
            // The matchmaking object is shown or hidden directly by the bound flag.
            set => _matchmakingState.SetActive(value);
        }

        protected override void RegisterTabs()
        {
            RegisterTabView<TextTab>();
            RegisterBodyView<CompetitionAnnounceView>();
            RegisterBodyView<CompetitionMiniGameView>();
            RegisterBodyView<CompetitionSummaryView>();
            RegisterBodyView<CompetitionRewardsView>();
        }

        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            Bind(() => Title, vm => vm.Title);
            Bind(() => Description, vm => vm.Description);
            Bind(() => TimerViewModel, vm => vm.TimerViewModel);
            Bind(() => IsMatchmaking, vm => vm.IsMatchmaking);
        }
    }
}
