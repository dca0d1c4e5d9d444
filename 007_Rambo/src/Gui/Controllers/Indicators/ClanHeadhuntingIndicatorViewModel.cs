/*
 * Computes the state, icon, end time and visibility of the headhunting indicator. While the event
 * is active for the player's clan the state is Active; afterwards an available reward chooses
 * between StatueAvailable and MilestoneAvailable, and otherwise it is Hidden. Clan, game state,
 * location and several headhunting model events all lead to UpdateProperties, which refreshes the
 * end time and re-announces the derived properties.
 */
using System.Linq;
using System.Linq.Expressions;
using Rambo.Gui.Controllers.Clans.Headhunting;
using Rambo.Gui.Controllers.Clans.Headhunting.CompetitionInfo;
using Rambo.Models;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Indicators
{
    public class ClanHeadhuntingIndicatorViewModel : PrimaryLocationOnlyIconViewModel
    {
        #region Definition

        /// <summary>
        /// The reward icon is used after the event while a reward can be taken; the regular one in
        /// every other case.
        /// </summary>
        private const string REWARD_ICON_NAME = "rewardIcon";
        private const string REGULAR_ICON_NAME = "regularIcon";
        
        public enum HeadhuntingIndicationState
        {
            Hidden,
            Active,
            StatueAvailable,
            MilestoneAvailable
        }

#endregion

        public ClanHeadhuntingIndicatorViewModel(IViewModelFactory factory) :
            base(factory)
        {
        }

#region Properties

        /// <summary>
        /// Once RewardAvailable holds, this flag decides between the statue and milestone states.
        /// </summary>
        private bool StatueAvailable => DataCenter.HeadhuntingModel.CanUserTakeReward();
        private bool RewardAvailable => DataCenter.HeadhuntingModel.CanUserTakeAnyReward();
        private bool IsActive => DataCenter.HeadhuntingModel.IsActive(Logic.Clan);

        public override string IconName => !IsActive && RewardAvailable ? REWARD_ICON_NAME : REGULAR_ICON_NAME;

        /// <summary>
        /// Adds the headhunting condition on top of the base visibility, so the Hidden state always
        /// hides the indicator.
        /// </summary>
        public override bool Visible => base.Visible && State != HeadhuntingIndicationState.Hidden;
        
        public HeadhuntingIndicationState State
        {
            get
            {
                if (IsActive)
                {
                    return HeadhuntingIndicationState.Active;
                }

                // For example, event over with a reward available but no statue takeable gives
                // MilestoneAvailable; event over with no reward gives Hidden.
                return RewardAvailable ? StatueAvailable ? HeadhuntingIndicationState.StatueAvailable : 
                                            HeadhuntingIndicationState.MilestoneAvailable : HeadhuntingIndicationState.Hidden;
            }
        }

        public override int Weight => WeightConstants.HEAD_HUNTING;
        #endregion
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            Logic.ClanChanged += ClanChanged;
            DataCenter.HeadhuntingModel.EventPeriodChanged += UpdateProperties;
            DataCenter.HeadhuntingModel.RewardsAvailableChanged += UpdateProperties;
            DataCenter.HeadhuntingModel.FinalRewardCollectedChanged += UpdateProperties;
            DataCenter.HeadhuntingModel.ResultChanged += ResultChanged;
            DataCenter.MapModel.LocationChanged += LocationChanged;
            // Sets the initial end time right away; later changes arrive through UpdateProperties.
            SetEndTime();
        }
        
        private void ClanChanged(ClanData data)
        {
            UpdateProperties();
        }

        protected override void OnGameStateChanged(GameState obj)
        {
            base.OnGameStateChanged(obj);
            UpdateProperties();
        }

        private void LocationChanged(MapLocationInfo arg1, bool arg2)
        {
            UpdateProperties();
        }

        private void ResultChanged(ClanHeadhuntingResult result)
        {
            UpdateProperties();
        }

        protected override void OnDispose()
        {
            Logic.ClanChanged -= ClanChanged;
            DataCenter.HeadhuntingModel.EventPeriodChanged -= UpdateProperties;
            DataCenter.HeadhuntingModel.RewardsAvailableChanged -= UpdateProperties;
            DataCenter.HeadhuntingModel.FinalRewardCollectedChanged -= UpdateProperties;
            DataCenter.HeadhuntingModel.ResultChanged -= ResultChanged;
            DataCenter.MapModel.LocationChanged -= LocationChanged;
            base.OnDispose();
        }

        private void SetEndTime()
        {
            // After the event, while a reward is pending, the countdown targets the reward expiry;
            // otherwise it targets the clan's event end.
            EndTime = !IsActive && RewardAvailable ? DataCenter.HeadhuntingModel.GetRewardExpireTime() :
                                                   DataCenter.HeadhuntingModel.GetEventEndTime(Logic.Clan);
        }
        
        /// <summary>
        /// IconName, State and Visible are computed on each read and hold no state, so they are
        /// re-announced here, while EndTime is assigned directly.
        /// </summary>
        private void UpdateProperties()
        {
            SetEndTime();
            PropertyChanged(() => IconName);
            PropertyChanged(() => State);
            PropertyChanged(() => Visible);
        }

        public MilestoneInfoViewModel GetAvailableMilestoneInfo()
        {
            var milestoneInfo = CreateChildViewModel<MilestoneInfoViewModel>();
            // Uses the first available chest; when none is available, ChestIndex gets the element
            // type's default value.
            milestoneInfo.ChestIndex = DataCenter.HeadhuntingModel.AvailableChestsRewards.FirstOrDefault();

            return milestoneInfo;
        }
    }
}
