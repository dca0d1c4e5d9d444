/*
 * Implements the clan headhunting info dialog as three tabs, the hunting board, the competition
 * info and the clan top, switched by three top buttons. Each click handler marks only its own
 * button selected, hides the other two panels and shows its own. OnCreate wires the buttons, opens
 * the board tab and places a timer view, while bindings toggle the timer container with the event
 * state and show a calculating indicator.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;
using Rambo.Gui.MvvmTimer;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    [Resource("Gui/ClanHeadhunting/ClanHeadhuntingInfoDialog")]
    public class ClanHeadhuntingInfoView : GuiView<ClanHeadhantingViewModel>
    {
        [SerializeField] private ClanHeadhantingBoardView _clanHuntingBoardContent;
        [SerializeField] private ClanHeadhantingTopView _topContent;
        [SerializeField] private HeadhuntingCompetitionInfoView _competiotionContent;

        [SerializeField] private TopButton _huntingBoardBtn;
        [SerializeField] private TopButton _competitionBtn;
        [SerializeField] private TopButton _clanTopBtn;

        [SerializeField] private GameObject _calculatingIndicator;

        [SerializeField] private Transform _timerContainer;

        public override void OnCreate()
        {
            base.OnCreate();

            _clanHuntingBoardContent.Show();

            // Click listeners go on the SpecialButton component attached to each TopButton.
            _huntingBoardBtn.GetComponent<Tutorial.SpecialButton>().onClick.AddListener(OnHuntingBoardBtnClicked);
            _clanTopBtn.GetComponent<Tutorial.SpecialButton>().onClick.AddListener(OnClanTopBtnClicked);
            _competitionBtn.GetComponent<Tutorial.SpecialButton>().onClick.AddListener(OnCompetitionBtnClicked);
            
            // Applies the board tab's selection state so its button is highlighted when the dialog
            // opens.
            OnHuntingBoardBtnClicked();
            
            // The timer's view model comes from the dialog view model; its container is hidden
            // through EventEnabled while the event is disabled.
            GuiManager.ShowComponent<TimerView>(_timerContainer, ViewModel.GetTimerViewModel());
        }

        private bool IsResultCalculating
        {
            get => throw new NotSupportedException();
            set => _calculatingIndicator.SetActive(value);
        }

        private void OnHuntingBoardBtnClicked()
        {
            _huntingBoardBtn.Selected = true;
            _clanTopBtn.Selected = false;
            _competitionBtn.Selected = false;
            _topContent.Hide();
            _competiotionContent.Hide();
            _clanHuntingBoardContent.Show();
        }

        private void OnCompetitionBtnClicked()
        {
            _huntingBoardBtn.Selected = false;
            _clanTopBtn.Selected = false;
            _competitionBtn.Selected = true;
            _competiotionContent.Show();
            _clanHuntingBoardContent.Hide();
            _topContent.Hide();
        }

        private void OnClanTopBtnClicked()
        {
            _huntingBoardBtn.Selected = false;
            _clanTopBtn.Selected = true;
            _competitionBtn.Selected = false;

            _topContent.Show();
            _clanHuntingBoardContent.Hide();
            _competiotionContent.Hide();
        }

        protected override void PrepareBindings()
        {
            Bind(() => EventEnabled, vm => vm.EventEnabled);
            // Both targets are write-only; the view model values toggle the timer container and
            // the calculating indicator.
            Bind(() => IsResultCalculating, vm => vm.IsResultCalculating);
        }

        public bool EventEnabled
        {
            get => throw new NotSupportedException();
            set => _timerContainer.gameObject.SetActive(value);
        }
    }
}
