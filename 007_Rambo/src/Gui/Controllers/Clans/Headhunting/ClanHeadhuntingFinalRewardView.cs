/*
 * Shows the final headhunting reward dialog: a status line with an optional spinner, and one item
 * view per reward option placed in _rewardsContainer when the view is created. The status text and
 * spinner are write-only binding targets fed by ClanHeadhuntingFinalRewardViewModel.
 */
using System;
using Elravan.Locale;
using Rambo.Services;
using Rambo.Services.ViewServices;
using Rambo.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans.Headhunting
{
    [Resource("Gui/ClanHeadhunting/FinalRewardDialog")]
    public class ClanHeadhuntingFinalRewardView : GuiView<ClanHeadhuntingFinalRewardViewModel>
    {
        [SerializeField]
        private Transform _rewardsContainer;

        [SerializeField]
        private Text _stateText;

        [SerializeField] 
        private GameObject _stateSpinner;
        
        [SerializeField]
        private SpecialButton _closeButton;

        [SerializeField]
        private SpecialButton _backButton;

        private string StateMessage
        {
            get => throw new NotSupportedException();
            set => _stateText.text = value;
        }
        
        private bool ShowStateSpinner
        {
            get => throw new NotSupportedException();
            set => _stateSpinner.SetActive(value);
        }

        private void OnCloseClicked()
        {
            // Close dismisses every open dialog, while Back closes only this one.
            Use<IGuiManager>().CloseAllDialogs();
        }

        private void OnBackClicked()
        {
            Close();
        }

        private void CreateRewards()
        {
            // RewardViewModels creates new child view models on each enumeration, so it is
            // enumerated once here and each result goes straight into an item view.
            foreach (var rewardModel in ViewModel.RewardViewModels)
            {
                Use<IGuiManager>().ShowComponent<ClanHeadhuntingFinalRewardItemView>(_rewardsContainer, rewardModel);
            }    
        }
        
        protected override void PrepareBindings()
        {
            base.PrepareBindings();
            
            Bind(() => StateMessage, vm => vm.StateMessage);
            Bind(() => ShowStateSpinner, vm => vm.ShowStateSpinner);
        }

        protected override void Start()
        {
            base.Start();
            
            _backButton.onClick.AddListener(OnBackClicked);
            _closeButton.onClick.AddListener(OnCloseClicked);
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Item views are built once at creation, before Start wires the buttons.
            CreateRewards();
        }
    }
}
