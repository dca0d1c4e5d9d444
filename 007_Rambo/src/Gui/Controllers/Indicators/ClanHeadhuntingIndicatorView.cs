/*
 * Opens the dialog matching the headhunting indicator's current state when the indicator is
 * clicked.
 */
using System;
using System.Linq.Expressions;
using Rambo.Gui.Controllers.Clans;
using Rambo.Services.ViewServices;
using lanvetor.rambo.clanData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    [Resource("Gui/Indicators/HeadHuntingIndicator")]
    public class ClanHeadhuntingIndicatorView : BaseIndicatorView<ClanHeadhuntingIndicatorViewModel>
    {
        protected override void ButtonClicked()
        {
            // Active opens the clan info dialog, StatueAvailable the final reward dialog and
            // MilestoneAvailable the milestone info. Hidden, or any other value, throws
            // NotImplementedException.
            switch (ViewModel.State)
            {
                case ClanHeadhuntingIndicatorViewModel.HeadhuntingIndicationState.Active: 
                    ShowInfoDialog();
                    break;
                
                case ClanHeadhuntingIndicatorViewModel.HeadhuntingIndicationState.StatueAvailable: 
                    ShowFinalReward();
                    break;
                
                case ClanHeadhuntingIndicatorViewModel.HeadhuntingIndicationState.MilestoneAvailable:
                    ShowMilestoneReward();
                    break;
                
                default:
                    throw new NotImplementedException($"Not implemented click action for state : {ViewModel.State}");
            }
        }

        private void ShowInfoDialog()
        {
            GuiManager.ShowDialog<ClanInfoDialog>().Init();
        }
        
        private void ShowFinalReward()
        {
            GuiManager.ShowDialog<Clans.Headhunting.ClanHeadhuntingFinalRewardView>();
        }

        private void ShowMilestoneReward()
        {
            // The milestone view model is created as a child of the indicator view model and
            // handed to the dialog directly.
            var milestoneInfo = ViewModel.GetAvailableMilestoneInfo();
            Use<IGuiManager>().ShowDialog<Clans.Headhunting.MilestoneInfoView>(viewModel: milestoneInfo);
        }
    }
}
